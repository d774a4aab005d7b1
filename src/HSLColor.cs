/*
 * HSL and RGB color conversion with hue in degrees (scale 360) and saturation and lightness in
 * 0–1. HSLtoRGB and QqhToRgb build a WPF color. RGB2HSL and HSL2RGB convert between HSL values and
 * the nested ColorRGB struct, which converts to and from System.Drawing colors. The constructor
 * fills hue, saturation and luminosity from System.Drawing's own hue, saturation and brightness.
 */
using System;
using System.Drawing;
using System.Linq;

namespace Octopus
{
    internal class HSLColor
    {
        private const double scale = 360.0;

        internal double hue = 1.0;
        internal double luminosity = 1.0;
        internal double saturation = 1.0;

        internal double Hue
        {
            get
            {
                return hue;
            }
            set
            {
                hue = value;
            }
        }

        internal double Saturation
        {
            get { return saturation; }
            set
            {
                saturation = value;
            }
        }

        internal double Luminosity
        {
            get { return luminosity; }
            set
            {
                luminosity = value;
            }
        }

        private double CheckRange(double value)
        {
            if (value < 0.0)
                value = 0.0;
            else if (value > 1.0)
                value = 1.0;
            return value;
        }

        /// <summary>
        /// Color.FromArgb throws for any component outside 0–255. Hue is rounded to whole degrees,
        /// and saturation and luminosity to two decimals.
        /// </summary>
        internal HSLColor(int r, int g, int b)
        {
            Color c = Color.FromArgb(r, g, b);

            this.hue = Math.Round(c.GetHue(), 0);
            this.saturation = Math.Round(c.GetSaturation(), 2);
            this.luminosity = Math.Round(c.GetBrightness(), 2);
        }

        /// <summary>
        /// temp2 is the upper channel value and temp1 = 2l - temp2 the lower one. For h 0, s 1, l
        /// 0.5: temp2 = 1 and temp1 = 0, red gets QqhToRgb(0,1,120) = 1, green gets 0 and blue
        /// (-120, wrapped to 240) gets 0, so the result is 255,0,0.
        /// </summary>
        internal static System.Windows.Media.Color HSLtoRGB(double h, double s, double l)
        {
            double temp1, temp2;

            if (l <= 0.5)
            {
                temp2 = l * (1.0 + s);
            }
            else
            {
                temp2 = (l + s) - (l * s);
            }
            temp1 = (2.0 * l) - temp2;

            double temp_r, temp_g, temp_b;
            //saturation is zero
            if (s == 0.0)
            {
                temp_r = l;
                temp_g = l;
                temp_b = l;
            }
            else
            {
                temp_r = QqhToRgb(temp1, temp2, (h + 120.0));
                temp_g = QqhToRgb(temp1, temp2, h);
                temp_b = QqhToRgb(temp1, temp2, (h - 120.0));
            }


            // The byte cast truncates, so 0.5 * 255 = 127.5 gives 127.
            byte r = (byte)(temp_r * 255);
            byte g = (byte)(temp_g * 255);
            byte b = (byte)(temp_b * 255);
            System.Windows.Media.Color rgb = new System.Windows.Media.Color() {A = 255, R = r, G = g, B = b };
            return rgb;
        }

        /// <summary>
        /// Wraps the hue by one turn only, so inputs are expected within -360 to 720. The piecewise
        /// ramp rises over 0–60, holds q2 to 180, falls over 180–240 and holds q1 after.
        /// </summary>
        private static double QqhToRgb(double q1, double q2, double hue)
        {
            if (hue > 360)
                hue -= 360;
            else if (hue < 0)
                hue += 360;

            if (hue < 60)
                return q1 + (q2 - q1) * hue / 60;
            else if (hue < 180)
                return q2;
            else if (hue < 240)
                return q1 + (q2 - q1) * (240.0 - hue) / 60.0;
            else
                return q1;
        }

        /// <summary>
        /// Black (l = 0) returns at once with all three outputs zero, and greys (delta 0) keep hue
        /// and saturation at 0. Pure red 255,0,0 gives l 0.5, s 1 and h = (5 + 1)/6 * 360 = 360,
        /// not 0; pure green gives (1 + 1)/6 * 360 = 120.
        /// </summary>
        internal static void RGB2HSL(ColorRGB rgb, out double h, out double s, out double l)
        {
            double r = rgb.R / 255.0;
            double g = rgb.G / 255.0;
            double b = rgb.B / 255.0;
            h = 0;
            s = 0;
            l = 0;

            double maxC;
            double minC;
            double delta;

            maxC = Math.Max(r, g);
            maxC = Math.Max(maxC, b);
            minC = Math.Min(r, g);
            minC = Math.Min(minC, b);

            l = (minC + maxC) / 2.0;

            if (l <= 0)
                return;

            delta = maxC - minC;
            s = delta;

            if (s > 0)
            {
                // Saturation divides the range by max+min in the dark half and by 2-max-min in the
                // light half.
                s /= (l <= 0.5) ? (maxC + minC) : (2.0 - maxC - minC);

                double Redc = (maxC - r) / delta;
                double Greenc = (maxC - g) / delta;
                double Bluec = (maxC - b) / delta;

                if (r == maxC)
                    h = (g == minC) ? 5.0 + Bluec : 1.0 - Greenc;

                else if (g == maxC)
                    h = (b == minC) ? 1.0 + Redc : 3.0 - Bluec;

                else
                    h = (r == minC) ? 3.0 + Greenc : 5.0 - Redc;

                h /= 6.0;

                h *= scale;
            }
        }

        /// <summary>
        /// Hue is converted back to 0–1 and then to a sextant index from 0 to 6, where 6 (360
        /// degrees) is red like 0. Convert.ToByte
        /// rounds to the nearest value and throws outside 0–255.
        /// </summary>
        internal static ColorRGB HSL2RGB(double h, double sl, double l)
        {
            h /= scale;
            double p1, p2;
            double r = l;
            double g = l;
            double b = l;

            p2 = (l <= 0.5) ? (l * (1.0 + sl)) : (l + sl - (l * sl));

            // p2 is 0 only when l is 0, and then r, g and b stay at l, which gives black.
            if (p2 > 0)
            {
                p1 = l + l - p2;

                double myS = (p2 - p1) / p2;
                h *= 6.0;
                // For h 180, s 1, l 0.5: p2 = 1, p1 = 0, h becomes 3 with f 0, so t3 = 1 and case
                // 3 gives 0,255,255.
                int h_i = (int)h;
                double f = h - h_i;
                double tmp = p2 * myS * f;
                double t2 = p1 + tmp;
                double t3 = p2 - tmp;

                switch (h_i)
                {
                    case 0:
                    case 6:
                        r = p2;
                        g = t2;
                        b = p1;
                        break;
                    case 1:
                        r = t3;
                        g = p2;
                        b = p1;
                        break;
                    case 2:
                        r = p1;
                        g = p2;
                        b = t2;
                        break;
                    case 3:
                        r = p1;
                        g = t3;
                        b = p2;
                        break;
                    case 4:
                        r = t2;
                        g = p1;
                        b = p2;
                        break;
                    case 5:
                        r = p2;
                        g = p1;
                        b = t3;
                        break;
                    default:
                        break;
                }
            }
            ColorRGB rgb;
            rgb.R = Convert.ToByte(r * 255.0f);
            rgb.G = Convert.ToByte(g * 255.0f);
            rgb.B = Convert.ToByte(b * 255.0f);
            return rgb;
        }


        /// <summary>
        /// The implicit conversion to Color sets alpha to 255 through FromArgb, and the explicit
        /// conversion from Color drops alpha.
        /// </summary>
        internal struct ColorRGB
        {
            internal byte R;
            internal byte G;
            internal byte B;

            internal ColorRGB(Color value)
            {
                this.R = value.R;
                this.G = value.G;
                this.B = value.B;
            }

            public static implicit operator Color(ColorRGB rgb)
            {
                Color c = Color.FromArgb(rgb.R, rgb.G, rgb.B);
                return c;
            }

            public static explicit operator ColorRGB(Color c)
            {
                return new ColorRGB(c);
            }
        }
    }
}
