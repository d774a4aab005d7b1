using System;
using System.Globalization;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace Octopus
{
    // Interaction logic for HSLControl.xaml
    public partial class HSLControl : UserControl
    {
        // Using a DependencyProperty as the backing store for Hue.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty HProperty = DependencyProperty.Register("H", typeof(Double), typeof(HSLControl), new PropertyMetadata(0.0d));
        public Double H
        {
            get { return (Double)GetValue(HProperty); }
            set { SetValue(HProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Saturation.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SProperty = DependencyProperty.Register("S", typeof(Double), typeof(HSLControl), new PropertyMetadata(1.0d));
        public Double S
        {
            get { return (Double)GetValue(SProperty); }
            set { SetValue(SProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Lightness.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty LProperty = DependencyProperty.Register("L", typeof(Double), typeof(HSLControl), new PropertyMetadata(0.5d));
        public Double L
        {
            get { return (Double)GetValue(LProperty); }
            set { SetValue(LProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Alpha.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty AlphaProperty = DependencyProperty.Register("Alpha", typeof(Double), typeof(HSLControl), new PropertyMetadata(1.0d));
        public Double Alpha
        {
            get { return (Double)GetValue(AlphaProperty); }
            set { SetValue(AlphaProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Lmin.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty LminProperty = DependencyProperty.Register("Lmin", typeof(Double), typeof(HSLControl), new PropertyMetadata(0.0d));
        public Double Lmin
        {
            get { return (Double)GetValue(LminProperty); }
            set { SetValue(LminProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Lmax.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty LmaxProperty = DependencyProperty.Register("Lmax", typeof(Double), typeof(HSLControl), new PropertyMetadata(1.0d));
        public Double Lmax
        {
            get { return (Double)GetValue(LmaxProperty); }
            set { SetValue(LmaxProperty, value); }
        }

        // Using a DependencyProperty as the backing store for HueVisibility.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty HueVisibilityProperty = DependencyProperty.Register("HueVisibility", typeof(bool), typeof(HSLControl), new PropertyMetadata(true));
        public bool HueVisibility
        {
            get { return (bool)GetValue(HueVisibilityProperty); }
            set { SetValue(HueVisibilityProperty, value); }
        }

        // Using a DependencyProperty as the backing store for SaturationVisibilityProperty.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SaturationVisibilityProperty = DependencyProperty.Register("SaturationVisibility", typeof(bool), typeof(HSLControl), new PropertyMetadata(true));
        public bool SaturationVisibility
        {
            get { return (bool)GetValue(SaturationVisibilityProperty); }
            set { SetValue(SaturationVisibilityProperty, value); }
        }

        // Using a DependencyProperty as the backing store for ValueVisibility.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ValueVisibilityProperty = DependencyProperty.Register("ValueVisibility", typeof(bool), typeof(HSLControl), new PropertyMetadata(true));
        public bool ValueVisibility
        {
            get { return (bool)GetValue(ValueVisibilityProperty); }
            set { SetValue(ValueVisibilityProperty, value); }
        }

        // Using a DependencyProperty as the backing store for AlphaVisibility.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty AlphaVisibilityProperty = DependencyProperty.Register("AlphaVisibility", typeof(bool), typeof(HSLControl), new PropertyMetadata(false));
        public bool AlphaVisibility
        {
            get { return (bool)GetValue(AlphaVisibilityProperty); }
            set { SetValue(AlphaVisibilityProperty, value); }
        }

        public HSLControl()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Gives the fully saturated, full-value colour for a hue in degrees, used to tint the
    /// saturation slider; e.g. hue 90 gives sector 1, f 0.5, so RGB is about (128,255,0).
    /// </summary>
    public class HueToSat : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double hue = (double)value;

            double r = 0, g = 0, b = 0;

            double s = 1.0f;
            double v = 1.0f;

            // Splits the 0 to 360 hue wheel into six 60-degree sectors; i picks the sector and f
            // is the position within it.
            double hf = hue / 60.0f;

            int i = (int)Math.Floor(hf);
            double f = hf - i;

            // With s and v fixed at 1, p, the smallest channel, is always 0.
            double p = 0.0f;
            double q = v * (1 - s * f);
            double t = v * (1 - s * (1 - f));

            // Hue 360 gives i = 6, which is red like 0.
            switch (i)
            {
                case 0:
                case 6:
                    r = v; g = t; b = p;
                    break;
                case 1:
                    r = q; g = v; b = p;
                    break;
                case 2:
                    r = p; g = v; b = t;
                    break;
                case 3:
                    r = p; g = q; b = v;
                    break;
                case 4:
                    r = t; g = p; b = v;
                    break;
                case 5:
                    r = v; g = p; b = q;
                    break;
            }

            // Adding 0.5 before the byte cast rounds to the nearest value instead of truncating,
            // e.g. 0.5*255 = 127.5 becomes 128.
            byte[] colorRGB = { 255, (byte)(r * 255 + 0.5), (byte)(g * 255 + 0.5), (byte)(b * 255 + 0.5) };

            System.Windows.Media.Color startColor = System.Windows.Media.Color.FromArgb(colorRGB[0], colorRGB[1], colorRGB[2], colorRGB[3]);
            return startColor;


        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }


    /// <summary>
    /// Same HSV conversion as HueToSat but with a bound saturation and value fixed at 1, giving the
    /// colour at full brightness for the lightness slider.
    /// </summary>
    public class HueToVal : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            double hue = (double)values[0];
            double sat = (double)values[1];

            double r = 0, g = 0, b = 0;

            double v = 1.0f;

            // With zero saturation the hue has no effect and the result is white.
            if (sat == 0)
            {
                r = g = b = v;
            }
            else
            {
                double hf = hue / 60.0f;

                int i = (int)Math.Floor(hf);
                double f = hf - i;

                // p is the smallest channel: for sat 0.25 it is 0.75, so no channel falls below
                // 191.
                double p = v * (1 - sat);
                double q = v * (1 - sat * f);
                double t = v * (1 - sat * (1 - f));

                switch (i)
                {
                    case 0:
                    case 6:
                        r = v; g = t; b = p;
                        break;
                    case 1:
                        r = q; g = v; b = p;
                        break;
                    case 2:
                        r = p; g = v; b = t;
                        break;
                    case 3:
                        r = p; g = q; b = v;
                        break;
                    case 4:
                        r = t; g = p; b = v;
                        break;
                    case 5:
                        r = v; g = p; b = q;
                        break;
                }
            }

            byte[] colorRGB = { 255, (byte)(r * 255 + 0.5), (byte)(g * 255 + 0.5), (byte)(b * 255 + 0.5) };

            System.Windows.Media.Color startColor = System.Windows.Media.Color.FromArgb(colorRGB[0], colorRGB[1], colorRGB[2], colorRGB[3]);
            return startColor;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }
}
