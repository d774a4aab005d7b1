/*
 * Holds the button row list and three WPF converters used by its views: one picks a mouse icon
 * from which of four action slots are active, one maps an action type number to a list position
 * and back, and one loads an icon file, shifts its hue and scales its saturation pixel by pixel
 * before handing it on as a bitmap.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Data;
using Autodesk.Max;
using System.Windows.Media.Imaging;
using static Octopus.HSLColor;

namespace Octopus
{
    /// <summary>
    /// The manager's eight button rows; all eight exist from construction, so rows can be read
    /// and set by index at once.
    /// </summary>
    public class ButtonDataList : ObservableCollection<LocalButtonData>
    {
        /// <summary>
        /// The rows must exist before indexed assignment, as in the remap converter's initializer,
        /// or the indexer would throw.
        /// </summary>
        public ButtonDataList()
        {
            for (int i = 0; i < 8; i++)
            {
                Add(new LocalButtonData());
            }
        }
    }

    public class ActionIndicatorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Expects at most four entries; a fifth would index past activeMappings and throw.
            ObservableCollection<ActionData> actionAreas = (ObservableCollection<ActionData>)value;
            Dictionary<int, string> mapping = new Dictionary<int, string>();
            mapping.Add( 0, "[LC]");
            mapping.Add(1, "[LC]");
            mapping.Add(2, "[RC]");
            mapping.Add(3, "[RC]");

            List<bool> activeMappings = new List<bool>{false,false,false,false };
            int i = 0;
            foreach (ActionData action in actionAreas)
            {
                if (action.active == true)
                {
                    activeMappings[i] = true;
                }
                i++;
            }

            string img;
            // Two active slots from the pairs 0-1, 2-3, 0-3 or 1-2 select the both-buttons icon;
            // slots 0 and 2 alone form no such pair.
            if ((activeMappings[0] && activeMappings[1]) || (activeMappings[2] && activeMappings[3]) ||
                (activeMappings[0] && activeMappings[3]) || (activeMappings[1] && activeMappings[2]))
            {
                img = "Resources/mouse_icons/mouse_left_right.png";
            }
            else if(!activeMappings[0] && !activeMappings[2])
            {
                if(!activeMappings[1] && !activeMappings[3])
                {
                    img = "Resources/mouse_icons/mouse_none.png"; 
                } else
                {
                    img = "Resources/mouse_icons/mouse_right.png"; 

                }
            }
            else
            {  
                img = "Resources/mouse_icons/mouse_left.png";
            }

            return img ;
        }

        /// <summary>
        /// Passes the path string back unchanged.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (string)value;
        }
    }
   
    public class ActionTypeSelectionConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Type 0 maps to position 0 and type 2 to position 1; any other type gives -1.
            int valueParse = (int)value;
            if (valueParse == 0){ return 0;}
            else if (valueParse == 2) { return 1; }
            else {return -1;}

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Position 1 maps back to type 2, and anything else to 0, so type 1 becomes -1 one way
            // and 0 on the way back.
            int valueParse = (int)value;
            if (valueParse == 0) { return 0; }
            else if ( valueParse == 1) { return 2; }
            else {return 0;}

        }
    }

    public class ImageConverter : System.Windows.Data.IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            String icon = null;

            // The icon text "None" is treated the same as no icon.
            if (values.GetValue(0) != null)
            {
                icon = ((Octopus.Icon)(values[0])).Image;
                if (System.String.Equals(icon, "None")) { icon = null; };
            }

            if (icon != null)
            {

                // Both values must be boxed doubles, or the unboxing casts throw; hue is added to
                // each pixel's hue and saturation multiplies it.
                double hue = (double)values.GetValue(1);
                double saturation = (double)values.GetValue(2);

                // Converted to Bgra32, so every icon has four bytes per pixel in B, G, R, A order.
                WriteableBitmap interImage = new WriteableBitmap(new FormatConvertedBitmap(new BitmapImage(new Uri(icon)), System.Windows.Media.PixelFormats.Bgra32, null, 0));
                // The icon string is passed to new Uri, which needs an absolute URI, or the
                // constructor throws.
                int width = interImage.PixelWidth;
                int height = interImage.PixelHeight;

                int stride = interImage.BackBufferStride;
                // With Bgra32 this is (32 + 7) / 8 = 4 bytes per pixel.
                int pixelElementSize = (interImage.Format.BitsPerPixel + 7) / 8;


                // The back buffer may be written only between Lock and Unlock.
                interImage.Lock();
                unsafe
                {
                    byte* imgPtr = (byte*)interImage.BackBuffer;

                    // Rows advance by stride, which can exceed width times four, so each row start
                    // is tracked separately.
                    int lineIndex = 0;
                    int lineStart;

                    for (int i = 0; i < height; i++)
                    {
                        // Prevent using multiplication inside the loop
                        lineStart = lineIndex;

                        for (int j = 0; j < width; j++)
                        {
                            // Get current pixel
                            byte* pixel = imgPtr + lineStart;

                            ColorRGB colorRGB;

                            colorRGB.R = pixel[2];
                            colorRGB.G = pixel[1];
                            colorRGB.B = pixel[0];

                            RGB2HSL(colorRGB, out double iHue, out double iSaturation, out double iLuminance);
                            // A single subtraction wraps the sum: a pixel hue of 300 plus an
                            // offset of 100 gives 400, stored as 40.
                            iHue += hue;
                            if (iHue > 360)
                            {
                                iHue -= 360;
                            }


                            iSaturation *= saturation; // Scale it to max saturation

                            colorRGB = HSL2RGB(iHue, iSaturation, iLuminance);

                            // Byte 3, alpha, is left untouched, so transparency is kept.
                            pixel[0] = colorRGB.B;
                            pixel[1] = colorRGB.G;
                            pixel[2] = colorRGB.R;


                            // Increase index depending on bitdepth
                            lineStart += pixelElementSize;
                        }

                        // Prevent using multiplication inside the loop
                        lineIndex += stride;
                    }


                }
                interImage.Unlock();

                return Common.ToBitmapImage(interImage);
            }
            // With no icon an empty BitmapImage is returned.
            return new BitmapImage();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
