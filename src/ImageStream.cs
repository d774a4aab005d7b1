/*
 * Turns a bitmap into Base64 text of its PNG bytes and back; encode fills bitmapString and decode
 * fills bitmap, and neither reads the other field.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;

namespace Octopus
{
	internal class ImageStream
	{
		internal string bitmapString;
		internal System.Drawing.Image bitmap;

		internal void encode(System.Drawing.Bitmap image)
		{
			using (var ms = new MemoryStream())
			{
				image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
				byte[] imageBytes = ms.ToArray();
				// The inserted line breaks do not stop decode, since Convert.FromBase64String
				// skips whitespace.
				this.bitmapString = Convert.ToBase64String(imageBytes, Base64FormattingOptions.InsertLineBreaks);
			}
		}

		internal void decode(string pictureSourceString)
		{

			// Image.FromStream keeps reading from its stream, so the bitmap is copied before the
			// stream is disposed.
			using (MemoryStream ms =
				new MemoryStream(Convert.FromBase64String(pictureSourceString)))
			using (System.Drawing.Image streamed = System.Drawing.Image.FromStream(ms))
			{
				this.bitmap = new Bitmap(streamed);
			}

		}
	}
}
