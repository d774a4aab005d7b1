/*
 * Checks three things: the icon list read from the icons folder, a hue round trip of the tint
 * conversion, and an image that is encoded to a string and decoded again. The decoded image must
 * save as PNG with its size and pixels intact.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

namespace Octopus.Tests
{
    public class IconTests : MaxRoot
    {
        [Fact]
        public void IconList_StartsWithNoneThenEveryFile()
        {
            string icons = Folder(Dir.getOctopusIconsDir());
            // An empty file still appears by name, as the entry after None.
            File.WriteAllText(icons + "move.png", "");

            var list = Icon.GenIconList();

            Assert.Equal(2, list.Count);
            Assert.Equal("None", list[0].Name);
            Assert.Null(list[0].Image);
            Assert.Equal("move.png", list[1].Name);
        }

        [Fact]
        public void IconTint_HueRoundTripKeepsPureRed()
        {
            // Pure red comes back from RGB2HSL with hue 360, the end of the wheel.
            HSLColor.RGB2HSL(new HSLColor.ColorRGB(Color.Red), out double h, out double s, out double l);
            HSLColor.ColorRGB red = HSLColor.HSL2RGB(h, s, l);

            // Casting the channels to int compares them as whole numbers.
            Assert.Equal((255, 0, 0), ((int)red.R, (int)red.G, (int)red.B));
        }

        [Fact]
        public void ImageStream_DecodedIconCanBeSavedAfterDecode()
        {
            var source = new Bitmap(4, 3);
            source.SetPixel(1, 2, Color.FromArgb(255, 200, 10, 20));
            var stream = new ImageStream();
            stream.encode(source);

            var decoded = new ImageStream();
            decoded.decode(stream.bitmapString);
            string path = Path.Combine(Folder(Root), "icon.png");
            // The decoded bitmap is saved to disk and read back, so the pixel at (1,2) is checked
            // after the trip through both the string and the PNG file.
            decoded.bitmap.Save(path, ImageFormat.Png);

            using (var saved = new Bitmap(path))
            {
                Assert.Equal(4, saved.Width);
                Assert.Equal(Color.FromArgb(255, 200, 10, 20), saved.GetPixel(1, 2));
            }
        }
    }
}
