/*
 * Stores a button color scheme in twelve color groups, each kept both as red, green, blue and
 * alpha bytes and as hue, saturation and luminosity doubles, and writes the base colors onto a set
 * of action buttons and one exit button. A red, green or blue write rebuilds that group's HSL
 * values through HSLColor but does not itself call UpdateColors. An alpha, hue, saturation or
 * luminosity write updates the paired fields and then calls UpdateColors. Every change goes
 * through NotifyPropertyChanged, which can also set Common.DataChanged, and CopyToTarget moves all
 * byte channels into another instance through its setters.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Drawing;
using System.Drawing.Imaging;

namespace Octopus
{
    /// <summary>
    /// There are twelve groups: background top and bottom, border top and bottom, a highlight
    /// variant of each of those four, and text and shadow, each in a base and a highlight form.
    /// Each group has four byte properties and three double properties over private backing fields.
    /// The setters of one view write the other view's backing fields directly, never its setters. A
    /// byte change therefore does not start an HSL-to-RGB conversion, and an HSL change does not
    /// start an RGB-to-HSL one, so the two views cannot call each other in a loop. UpdateColors
    /// reads only the six base groups.
    /// </summary>
    public class ButtonColorData : ICopyPaste, INotifyPropertyChanged
    {
        //=========================================
        // Target Controls
        private System.Array _actionButtons = new actionButton[8];

        /// <summary>
        /// Typed as System.Array, so an array of any length can be assigned, and UpdateColors reads
        /// it through Length and GetValue. The setter keeps the caller's array object itself, so
        /// buttons the caller places into it later are picked up by the next UpdateColors. The
        /// default holds eight null slots, which UpdateColors skips, so nothing is colored until
        /// buttons are put in. Every non-null slot has to hold an actionButton for UpdateColors to
        /// use it.
        /// </summary>
        public System.Array actionButtons
        {
            get { return _actionButtons;}
            set { _actionButtons = value;}
        }

        private exitButton _exitBtn;

        /// <summary>
        /// An optional single extra target. UpdateColors checks it for null first. When it is set,
        /// it receives the background, border and shadow base colors but no text color.
        /// </summary>
        public exitButton exitBtn
        {
            get { return _exitBtn; }
            set { _exitBtn = value; }
        }
        
        //=========================================
        // Viewer Color Properties

        //=========================================
        // Background Gradient colors
        //

        private byte _ColorR_BG_Top = 51;
        /// <summary>
        /// The top background starts as gray 51,51,51 with alpha 170 and the bottom as 35,35,35
        /// with alpha 150, so both gradient stops are partly transparent. The hue, saturation and
        /// luminosity fields are not derived from these bytes at construction. They stay 0 until
        /// one of the group's red, green or blue setters runs.
        /// </summary>
        private byte _ColorG_BG_Top = 51;
        private byte _ColorB_BG_Top = 51;
        private byte _ColorA_BG_Top = 170;
        private double _Hue_BG_Top;
        private double _Saturation_BG_Top;
        private double _Luminosity_BG_Top;


        private byte _ColorR_BG_Bottom = 35;
        private byte _ColorG_BG_Bottom = 35;
        private byte _ColorB_BG_Bottom = 35;
        private byte _ColorA_BG_Bottom = 150;
        private double _Hue_BG_Bottom;
        private double _Saturation_BG_Bottom;
        private double _Luminosity_BG_Bottom;

        /// <summary>
        /// Both highlight stops start as the same gray 61,61,61 with alpha 210, so top and bottom
        /// highlight are equal until one is edited. Their HSL fields also start at 0.
        /// </summary>
        private byte _ColorR_BG_Top_Highlight = 61;
        private byte _ColorG_BG_Top_Highlight = 61;
        private byte _ColorB_BG_Top_Highlight = 61;
        private byte _ColorA_BG_Top_Highlight = 210;
        private double _Hue_BG_Top_Highlight;
        private double _Saturation_BG_Top_Highlight;
        private double _Luminosity_BG_Top_Highlight;


        private byte _ColorR_BG_Bottom_Highlight = 61;
        private byte _ColorG_BG_Bottom_Highlight = 61;
        private byte _ColorB_BG_Bottom_Highlight = 61;
        private byte _ColorA_BG_Bottom_Highlight = 210;
        private double _Hue_BG_Bottom_Highlight;
        private double _Saturation_BG_Bottom_Highlight;
        private double _Luminosity_BG_Bottom_Highlight;

        /// <summary>
        /// The red, green and blue setters share one sequence: store the byte, raise its own name,
        /// build an HSLColor from all three current bytes, copy its hue, saturation and luminosity
        /// into the backing fields, and raise those three names. No UpdateColors call follows. The
        /// buttons keep their previous colors until an alpha or HSL setter, or an outside caller,
        /// runs UpdateColors.
        /// </summary>
        public byte ColorR_BG_Top
        {
            get { return _ColorR_BG_Top;}
            // The own-name notification is raised before the HSL fields are refreshed. A handler
            // for ColorR_BG_Top that reads Hue_BG_Top at that moment still gets the previous hue.
            set { _ColorR_BG_Top = value;  NotifyPropertyChanged("ColorR_BG_Top");

                        // Example: with the defaults, setting red to 200 builds HSLColor(200, 51,
                        // 51) from the new red and the unchanged green and blue. The stored hue,
                        // saturation and luminosity now describe 200,51,51, while the buttons
                        // still show 51,51,51.
                        HSLColor BGTopRGBtoHSL = new HSLColor(this.ColorR_BG_Top, this.ColorG_BG_Top, this.ColorB_BG_Top);
                        _Hue_BG_Top = BGTopRGBtoHSL.Hue;
                        _Saturation_BG_Top = BGTopRGBtoHSL.Saturation;
                        _Luminosity_BG_Top = BGTopRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_BG_Top");
                        NotifyPropertyChanged("Saturation_BG_Top");
                        NotifyPropertyChanged("Luminosity_BG_Top");
                }
        }
        public byte ColorG_BG_Top
        {
            get { return _ColorG_BG_Top;}
            set { _ColorG_BG_Top = value;  NotifyPropertyChanged("ColorG_BG_Top");
                        // The three bytes are read through the getters, so the new green is
                        // combined with the current red and blue. Writing red, green and blue one
                        // after another leaves two intermediate HSL triples; only the one built
                        // after blue describes the final color.
                        HSLColor BGTopRGBtoHSL = new HSLColor(this.ColorR_BG_Top, this.ColorG_BG_Top, this.ColorB_BG_Top);
                        _Hue_BG_Top = BGTopRGBtoHSL.Hue;
                        _Saturation_BG_Top = BGTopRGBtoHSL.Saturation;
                        _Luminosity_BG_Top = BGTopRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_BG_Top");
                        NotifyPropertyChanged("Saturation_BG_Top");
                        NotifyPropertyChanged("Luminosity_BG_Top");
           }
        }
        public byte ColorB_BG_Top
        {
            get { return _ColorB_BG_Top;}
            // No setter compares the new value with the old one. Writing the same byte again still
            // rebuilds the HSL triple and raises all four notifications, and with a listener
            // attached it can set Common.DataChanged.
            set { _ColorB_BG_Top = value;  NotifyPropertyChanged("ColorB_BG_Top");
           HSLColor BGTopRGBtoHSL = new HSLColor(this.ColorR_BG_Top, this.ColorG_BG_Top, this.ColorB_BG_Top);
                        _Hue_BG_Top = BGTopRGBtoHSL.Hue;
                        _Saturation_BG_Top = BGTopRGBtoHSL.Saturation;
                        _Luminosity_BG_Top = BGTopRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_BG_Top");
                        NotifyPropertyChanged("Saturation_BG_Top");
                        NotifyPropertyChanged("Luminosity_BG_Top");
            }
        }
        public byte ColorA_BG_Top
        {
            get { return _ColorA_BG_Top;}
            // Alpha exists only in the byte view, so nothing is converted. It is the only byte
            // setter that calls UpdateColors, and that call pushes every base group to the
            // buttons, not just this alpha.
            set { _ColorA_BG_Top = value; NotifyPropertyChanged("ColorA_BG_Top"); UpdateColors();}
        }
        public double Hue_BG_Top
        {
            get { return _Hue_BG_Top; }
            // The hue, saturation and luminosity setters convert the other way: the new value and
            // the other two stored HSL values go to HSLColor.HSLtoRGB. The result's red, green and
            // blue are written into the backing fields rather than through the byte setters. Going
            // through the byte setters would rebuild the HSL triple from the converted bytes and
            // replace the value just set.
            set { _Hue_BG_Top = value;
                  // Written with the full namespace because both System.Drawing and
                  // System.Windows.Media are imported and each defines a Color type, so the short
                  // name would be ambiguous.
                  System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(value, this._Saturation_BG_Top, this._Luminosity_BG_Top);
                        _ColorR_BG_Top = HSLtoRGBConvert.R;
                        _ColorG_BG_Top = HSLtoRGBConvert.G;
                        _ColorB_BG_Top = HSLtoRGBConvert.B;
                  // All four notifications come after the three bytes are written, so handlers see
                  // the converted color. They are raised before UpdateColors, so a handler that
                  // throws stops this call from refreshing the buttons.
                  NotifyPropertyChanged("Hue_BG_Top");
                  NotifyPropertyChanged("ColorR_BG_Top");
                  NotifyPropertyChanged("ColorG_BG_Top");
                  NotifyPropertyChanged("ColorB_BG_Top");
                  UpdateColors();
            }
        }
        
        public double Saturation_BG_Top
        {
            get { return _Saturation_BG_Top; }
            // The stored saturation keeps exactly the value set, while the bytes hold whole
            // numbers from HSLtoRGB. An HSLColor built later from those bytes need not reproduce
            // the same saturation.
            set { _Saturation_BG_Top = value;
                  System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(this._Hue_BG_Top, value, this._Luminosity_BG_Top);
                        _ColorR_BG_Top = HSLtoRGBConvert.R;
                        _ColorG_BG_Top = HSLtoRGBConvert.G;
                        _ColorB_BG_Top = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Saturation_BG_Top");
                  NotifyPropertyChanged("ColorR_BG_Top");
                  NotifyPropertyChanged("ColorG_BG_Top");
                  NotifyPropertyChanged("ColorB_BG_Top");
                  UpdateColors();
            }
        }
        public double Luminosity_BG_Top
        {
            get { return _Luminosity_BG_Top; }
            set { _Luminosity_BG_Top = value;
                  // Example: on a fresh instance no byte setter has run, so hue and saturation are
                  // still 0. Setting Luminosity_BG_Top to any value then converts with hue 0 and
                  // saturation 0, not with values taken from the default 51,51,51 bytes.
                  System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(this._Hue_BG_Top, this._Saturation_BG_Top, value);
                        _ColorR_BG_Top = HSLtoRGBConvert.R;
                        _ColorG_BG_Top = HSLtoRGBConvert.G;
                        _ColorB_BG_Top = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Luminosity_BG_Top");
                  NotifyPropertyChanged("ColorR_BG_Top");
                  NotifyPropertyChanged("ColorG_BG_Top");
                  NotifyPropertyChanged("ColorB_BG_Top");
                  UpdateColors();
            }
        }
        /// <summary>
        /// The bottom background group repeats the top group's logic on its own fields only, so
        /// changing it never alters the top stop. Both stops reach the buttons together through
        /// UpdateColors, as TopColor and BottomColor.
        /// </summary>
        public byte ColorR_BG_Bottom
        {
            get { return _ColorR_BG_Bottom;}
            set { _ColorR_BG_Bottom = value;  NotifyPropertyChanged("ColorR_BG_Bottom");
                        HSLColor BGBottomRGBtoHSL = new HSLColor(this.ColorR_BG_Bottom, this.ColorG_BG_Bottom, this.ColorB_BG_Bottom);
                        _Hue_BG_Bottom = BGBottomRGBtoHSL.Hue;
                        _Saturation_BG_Bottom = BGBottomRGBtoHSL.Saturation;
                        _Luminosity_BG_Bottom = BGBottomRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_BG_Bottom");
                        NotifyPropertyChanged("Saturation_BG_Bottom");
                        NotifyPropertyChanged("Luminosity_BG_Bottom");
                }
        }
        public byte ColorG_BG_Bottom
        {
            get { return _ColorG_BG_Bottom;}
            set { _ColorG_BG_Bottom = value;  NotifyPropertyChanged("ColorG_BG_Bottom");
                        // As in the top group, only this group's HSL fields are refreshed here.
                        // The buttons' BottomColor stays untouched until UpdateColors runs.
                        HSLColor BGBottomRGBtoHSL = new HSLColor(this.ColorR_BG_Bottom, this.ColorG_BG_Bottom, this.ColorB_BG_Bottom);
                        _Hue_BG_Bottom = BGBottomRGBtoHSL.Hue;
                        _Saturation_BG_Bottom = BGBottomRGBtoHSL.Saturation;
                        _Luminosity_BG_Bottom = BGBottomRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_BG_Bottom");
                        NotifyPropertyChanged("Saturation_BG_Bottom");
                        NotifyPropertyChanged("Luminosity_BG_Bottom");
           }
        }
        public byte ColorB_BG_Bottom
        {
            get { return _ColorB_BG_Bottom;}
            // Blue is typically the last of the three byte writes. Only after it does the bottom
            // HSL triple describe the complete new color.
            set { _ColorB_BG_Bottom = value;  NotifyPropertyChanged("ColorB_BG_Bottom");
           HSLColor BGBottomRGBtoHSL = new HSLColor(this.ColorR_BG_Bottom, this.ColorG_BG_Bottom, this.ColorB_BG_Bottom);
                        _Hue_BG_Bottom = BGBottomRGBtoHSL.Hue;
                        _Saturation_BG_Bottom = BGBottomRGBtoHSL.Saturation;
                        _Luminosity_BG_Bottom = BGBottomRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_BG_Bottom");
                        NotifyPropertyChanged("Saturation_BG_Bottom");
                        NotifyPropertyChanged("Luminosity_BG_Bottom");
            }
        }
        public byte ColorA_BG_Bottom
        {
            get { return _ColorA_BG_Bottom;}
            // Example: setting this to 255 with the default bytes makes UpdateColors write
            // 35,35,35,255 into the BottomColor of every action button and of the exit button, so
            // the bottom stop becomes opaque.
            set { _ColorA_BG_Bottom = value; NotifyPropertyChanged("ColorA_BG_Bottom"); UpdateColors();}
        }
        public double Hue_BG_Bottom
        {
            get { return _Hue_BG_Bottom; }
            set { _Hue_BG_Bottom = value; 
                           // The alpha of the HSLtoRGB result is ignored, and only R, G and B are
                           // taken.
                           System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(value, this._Saturation_BG_Bottom, this._Luminosity_BG_Bottom); 
                        // Writing the backing fields instead of ColorR_BG_Bottom and its siblings
                        // keeps the hue just stored from being replaced by one recomputed from
                        // these bytes.
                        _ColorR_BG_Bottom = HSLtoRGBConvert.R;
                        _ColorG_BG_Bottom = HSLtoRGBConvert.G;
                        _ColorB_BG_Bottom = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Hue_BG_Bottom");
                  NotifyPropertyChanged("ColorR_BG_Bottom");
                  NotifyPropertyChanged("ColorG_BG_Bottom");
                  NotifyPropertyChanged("ColorB_BG_Bottom");
                  UpdateColors();
            }
        }
        
        public double Saturation_BG_Bottom
        {
            get { return _Saturation_BG_Bottom; }
            set { _Saturation_BG_Bottom = value; 
                           // Example: after ColorR_BG_Bottom has been set once, the stored hue and
                           // luminosity describe the current bottom color. Changing saturation
                           // here keeps that hue and luminosity and varies only the saturation
                           // passed to the conversion.
                           System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(this._Hue_BG_Bottom, value, this._Luminosity_BG_Bottom);
                        _ColorR_BG_Bottom = HSLtoRGBConvert.R;
                        _ColorG_BG_Bottom = HSLtoRGBConvert.G;
                        _ColorB_BG_Bottom = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Saturation_BG_Bottom");
                  NotifyPropertyChanged("ColorR_BG_Bottom");
                  NotifyPropertyChanged("ColorG_BG_Bottom");
                  NotifyPropertyChanged("ColorB_BG_Bottom");
                  UpdateColors();
            }
        }
        public double Luminosity_BG_Bottom
        {
            get { return _Luminosity_BG_Bottom; }
            set { _Luminosity_BG_Bottom = value; 
                           // The HSL fields are updated one at a time. Setting hue, saturation and
                           // luminosity in turn converts three times and calls UpdateColors three
                           // times, each time with the values stored so far.
                           System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(this._Hue_BG_Bottom, this._Saturation_BG_Bottom, value);
                        _ColorR_BG_Bottom = HSLtoRGBConvert.R;
                        _ColorG_BG_Bottom = HSLtoRGBConvert.G;
                        _ColorB_BG_Bottom = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Luminosity_BG_Bottom");
                  NotifyPropertyChanged("ColorR_BG_Bottom");
                  NotifyPropertyChanged("ColorG_BG_Bottom");
                  NotifyPropertyChanged("ColorB_BG_Bottom");
                  UpdateColors();
            }
        }

        /// <summary>
        /// The highlight groups convert and notify exactly like the base groups, but UpdateColors
        /// reads none of them. A highlight change updates only this object's fields and
        /// notifications, and the buttons keep their colors.
        /// </summary>
        public byte ColorR_BG_Top_Highlight
        {
            get { return _ColorR_BG_Top_Highlight;}
            set { _ColorR_BG_Top_Highlight = value;  NotifyPropertyChanged("ColorR_BG_Top_Highlight");
                        // The local shares its name with the top background group's local, yet
                        // every value read and written here belongs to the top highlight fields.
                        HSLColor BGTopRGBtoHSL = new HSLColor(this.ColorR_BG_Top_Highlight, this.ColorG_BG_Top_Highlight, this.ColorB_BG_Top_Highlight);
                        _Hue_BG_Top_Highlight = BGTopRGBtoHSL.Hue;
                        _Saturation_BG_Top_Highlight = BGTopRGBtoHSL.Saturation;
                        _Luminosity_BG_Top_Highlight = BGTopRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_BG_Top_Highlight");
                        NotifyPropertyChanged("Saturation_BG_Top_Highlight");
                        NotifyPropertyChanged("Luminosity_BG_Top_Highlight");
                }
        }
        public byte ColorG_BG_Top_Highlight
        {
            get { return _ColorG_BG_Top_Highlight;}
            set { _ColorG_BG_Top_Highlight = value;  NotifyPropertyChanged("ColorG_BG_Top_Highlight");
                        HSLColor BGTopRGBtoHSL = new HSLColor(this.ColorR_BG_Top_Highlight, this.ColorG_BG_Top_Highlight, this.ColorB_BG_Top_Highlight);
                        _Hue_BG_Top_Highlight = BGTopRGBtoHSL.Hue;
                        _Saturation_BG_Top_Highlight = BGTopRGBtoHSL.Saturation;
                        _Luminosity_BG_Top_Highlight = BGTopRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_BG_Top_Highlight");
                        NotifyPropertyChanged("Saturation_BG_Top_Highlight");
                        NotifyPropertyChanged("Luminosity_BG_Top_Highlight");
           }
        }
        public byte ColorB_BG_Top_Highlight
        {
            get { return _ColorB_BG_Top_Highlight;}
            // The same recomputation runs for the top highlight. Writing blue last leaves the HSL
            // triple matching all three new bytes.
            set { _ColorB_BG_Top_Highlight = value;  NotifyPropertyChanged("ColorB_BG_Top_Highlight");
           HSLColor BGTopRGBtoHSL = new HSLColor(this.ColorR_BG_Top_Highlight, this.ColorG_BG_Top_Highlight, this.ColorB_BG_Top_Highlight);
                        _Hue_BG_Top_Highlight = BGTopRGBtoHSL.Hue;
                        _Saturation_BG_Top_Highlight = BGTopRGBtoHSL.Saturation;
                        _Luminosity_BG_Top_Highlight = BGTopRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_BG_Top_Highlight");
                        NotifyPropertyChanged("Saturation_BG_Top_Highlight");
                        NotifyPropertyChanged("Luminosity_BG_Top_Highlight");
            }
        }
        public byte ColorA_BG_Top_Highlight
        {
            get { return _ColorA_BG_Top_Highlight;}
            // Calls UpdateColors like every alpha setter. That call re-applies the six base
            // groups, although this highlight alpha is not among the values it writes.
            set { _ColorA_BG_Top_Highlight = value; NotifyPropertyChanged("ColorA_BG_Top_Highlight"); UpdateColors();}
        }
        public double Hue_BG_Top_Highlight
        {
            get { return _Hue_BG_Top_Highlight; }
            set { _Hue_BG_Top_Highlight = value;
                   // Converts with the top highlight's own saturation and luminosity. Values from
                   // the top base group play no part.
                   System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(value, this._Saturation_BG_Top_Highlight, this._Luminosity_BG_Top_Highlight);
                        _ColorR_BG_Top_Highlight = HSLtoRGBConvert.R;
                        _ColorG_BG_Top_Highlight = HSLtoRGBConvert.G;
                        _ColorB_BG_Top_Highlight = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Hue_BG_Top_Highlight");
                  NotifyPropertyChanged("ColorR_BG_Top_Highlight");
                  NotifyPropertyChanged("ColorG_BG_Top_Highlight");
                  NotifyPropertyChanged("ColorB_BG_Top_Highlight");
                  UpdateColors();
            }
        }
        
        public double Saturation_BG_Top_Highlight
        {
            get { return _Saturation_BG_Top_Highlight; }
            set { _Saturation_BG_Top_Highlight = value;
                   // Follows the same rule as the other saturation setters: the value set is kept
                   // as given, and the bytes receive the converted result.
                   System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(this._Hue_BG_Top_Highlight, value, this._Luminosity_BG_Top_Highlight);
                        _ColorR_BG_Top_Highlight = HSLtoRGBConvert.R;
                        _ColorG_BG_Top_Highlight = HSLtoRGBConvert.G;
                        _ColorB_BG_Top_Highlight = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Saturation_BG_Top_Highlight");
                  NotifyPropertyChanged("ColorR_BG_Top_Highlight");
                  NotifyPropertyChanged("ColorG_BG_Top_Highlight");
                  NotifyPropertyChanged("ColorB_BG_Top_Highlight");
                  UpdateColors();
            }
        }
        public double Luminosity_BG_Top_Highlight
        {
            get { return _Luminosity_BG_Top_Highlight; }
            set { _Luminosity_BG_Top_Highlight = value;
                   System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(this._Hue_BG_Top_Highlight, this._Saturation_BG_Top_Highlight, value);
                        _ColorR_BG_Top_Highlight = HSLtoRGBConvert.R;
                        _ColorG_BG_Top_Highlight = HSLtoRGBConvert.G;
                        _ColorB_BG_Top_Highlight = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Luminosity_BG_Top_Highlight");
                  NotifyPropertyChanged("ColorR_BG_Top_Highlight");
                  NotifyPropertyChanged("ColorG_BG_Top_Highlight");
                  NotifyPropertyChanged("ColorB_BG_Top_Highlight");
                  UpdateColors();
            }
        }
        /// <summary>
        /// The bottom highlight setters follow the same sequence. The local is named as in the
        /// bottom group, but only the bottom highlight fields are touched.
        /// </summary>
        public byte ColorR_BG_Bottom_Highlight
        {
            get { return _ColorR_BG_Bottom_Highlight;}
            set { _ColorR_BG_Bottom_Highlight = value;  NotifyPropertyChanged("ColorR_BG_Bottom_Highlight");
                        HSLColor BGBottomRGBtoHSL = new HSLColor(this.ColorR_BG_Bottom_Highlight, this.ColorG_BG_Bottom_Highlight, this.ColorB_BG_Bottom_Highlight);
                        _Hue_BG_Bottom_Highlight = BGBottomRGBtoHSL.Hue;
                        _Saturation_BG_Bottom_Highlight = BGBottomRGBtoHSL.Saturation;
                        _Luminosity_BG_Bottom_Highlight = BGBottomRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_BG_Bottom_Highlight");
                        NotifyPropertyChanged("Saturation_BG_Bottom_Highlight");
                        NotifyPropertyChanged("Luminosity_BG_Bottom_Highlight");
                }
        }
        public byte ColorG_BG_Bottom_Highlight
        {
            get { return _ColorG_BG_Bottom_Highlight;}
            set { _ColorG_BG_Bottom_Highlight = value;  NotifyPropertyChanged("ColorG_BG_Bottom_Highlight");
                        HSLColor BGBottomRGBtoHSL = new HSLColor(this.ColorR_BG_Bottom_Highlight, this.ColorG_BG_Bottom_Highlight, this.ColorB_BG_Bottom_Highlight);
                        _Hue_BG_Bottom_Highlight = BGBottomRGBtoHSL.Hue;
                        _Saturation_BG_Bottom_Highlight = BGBottomRGBtoHSL.Saturation;
                        _Luminosity_BG_Bottom_Highlight = BGBottomRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_BG_Bottom_Highlight");
                        NotifyPropertyChanged("Saturation_BG_Bottom_Highlight");
                        NotifyPropertyChanged("Luminosity_BG_Bottom_Highlight");
           }
        }
        public byte ColorB_BG_Bottom_Highlight
        {
            get { return _ColorB_BG_Bottom_Highlight;}
            set { _ColorB_BG_Bottom_Highlight = value;  NotifyPropertyChanged("ColorB_BG_Bottom_Highlight");
           HSLColor BGBottomRGBtoHSL = new HSLColor(this.ColorR_BG_Bottom_Highlight, this.ColorG_BG_Bottom_Highlight, this.ColorB_BG_Bottom_Highlight);
                        _Hue_BG_Bottom_Highlight = BGBottomRGBtoHSL.Hue;
                        _Saturation_BG_Bottom_Highlight = BGBottomRGBtoHSL.Saturation;
                        _Luminosity_BG_Bottom_Highlight = BGBottomRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_BG_Bottom_Highlight");
                        NotifyPropertyChanged("Saturation_BG_Bottom_Highlight");
                        NotifyPropertyChanged("Luminosity_BG_Bottom_Highlight");
            }
        }
        public byte ColorA_BG_Bottom_Highlight
        {
            get { return _ColorA_BG_Bottom_Highlight;}
            // The bottom highlight alpha is kept and copied by CopyToTarget but is not written to
            // any button by UpdateColors. The call here refreshes the base colors only.
            set { _ColorA_BG_Bottom_Highlight = value; NotifyPropertyChanged("ColorA_BG_Bottom_Highlight"); UpdateColors();}
        }
        public double Hue_BG_Bottom_Highlight
        {
            get { return _Hue_BG_Bottom_Highlight; }
            set { _Hue_BG_Bottom_Highlight = value;
                     // Writes the converted bytes to the bottom highlight backing fields, so their
                     // HSL triple is not rebuilt and this hue stays as given.
                     System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(value, this._Saturation_BG_Bottom_Highlight, this._Luminosity_BG_Bottom_Highlight);
                        _ColorR_BG_Bottom_Highlight = HSLtoRGBConvert.R;
                        _ColorG_BG_Bottom_Highlight = HSLtoRGBConvert.G;
                        _ColorB_BG_Bottom_Highlight = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Hue_BG_Bottom_Highlight");
                  NotifyPropertyChanged("ColorR_BG_Bottom_Highlight");
                  NotifyPropertyChanged("ColorG_BG_Bottom_Highlight");
                  NotifyPropertyChanged("ColorB_BG_Bottom_Highlight");
                  UpdateColors();
            }
        }
        
        public double Saturation_BG_Bottom_Highlight
        {
            get { return _Saturation_BG_Bottom_Highlight; }
            set { _Saturation_BG_Bottom_Highlight = value;
                         System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(this._Hue_BG_Bottom_Highlight, value, this._Luminosity_BG_Bottom_Highlight);
                        _ColorR_BG_Bottom_Highlight = HSLtoRGBConvert.R;
                        _ColorG_BG_Bottom_Highlight = HSLtoRGBConvert.G;
                        _ColorB_BG_Bottom_Highlight = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Saturation_BG_Bottom_Highlight");
                  NotifyPropertyChanged("ColorR_BG_Bottom_Highlight");
                  NotifyPropertyChanged("ColorG_BG_Bottom_Highlight");
                  NotifyPropertyChanged("ColorB_BG_Bottom_Highlight");
                  UpdateColors();
            }
        }
        public double Luminosity_BG_Bottom_Highlight
        {
            get { return _Luminosity_BG_Bottom_Highlight; }
            set { _Luminosity_BG_Bottom_Highlight = value;
                     System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(this._Hue_BG_Bottom_Highlight, this._Saturation_BG_Bottom_Highlight, value);
                        _ColorR_BG_Bottom_Highlight = HSLtoRGBConvert.R;
                        _ColorG_BG_Bottom_Highlight = HSLtoRGBConvert.G;
                        _ColorB_BG_Bottom_Highlight = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Luminosity_BG_Bottom_Highlight");
                  NotifyPropertyChanged("ColorR_BG_Bottom_Highlight");
                  NotifyPropertyChanged("ColorG_BG_Bottom_Highlight");
                  NotifyPropertyChanged("ColorB_BG_Bottom_Highlight");
                  UpdateColors();
            }
        }

        //=========================================
        // Border Gradient Colors
        //

        private byte _ColorR_Border_Top = 61;
        /// <summary>
        /// All four border colors start as opaque gray 61,61,61 with alpha 255, so the top and
        /// bottom borders look the same until edited. As with the background, their HSL fields
        /// begin at 0 rather than matching these bytes.
        /// </summary>
        private byte _ColorG_Border_Top = 61;
        private byte _ColorB_Border_Top = 61;
        private byte _ColorA_Border_Top = 255;
        private double _Hue_Border_Top;
        private double _Saturation_Border_Top;
        private double _Luminosity_Border_Top;


        private byte _ColorR_Border_Bottom = 61;
        private byte _ColorG_Border_Bottom = 61;
        private byte _ColorB_Border_Bottom = 61;
        private byte _ColorA_Border_Bottom = 255;
        private double _Hue_Border_Bottom;
        private double _Saturation_Border_Bottom;
        private double _Luminosity_Border_Bottom;

        private byte _ColorR_Border_Top_Highlight = 61;
        private byte _ColorG_Border_Top_Highlight = 61;
        private byte _ColorB_Border_Top_Highlight = 61;
        private byte _ColorA_Border_Top_Highlight = 255;
        private double _Hue_Border_Top_Highlight;
        private double _Saturation_Border_Top_Highlight;
        private double _Luminosity_Border_Top_Highlight;


        private byte _ColorR_Border_Bottom_Highlight = 61;
        private byte _ColorG_Border_Bottom_Highlight = 61;
        private byte _ColorB_Border_Bottom_Highlight = 61;
        private byte _ColorA_Border_Bottom_Highlight = 255;
        private double _Hue_Border_Bottom_Highlight;
        private double _Saturation_Border_Bottom_Highlight;
        private double _Luminosity_Border_Bottom_Highlight;

        public byte ColorR_Border_Top
        {
            get { return _ColorR_Border_Top;}
            // Border bytes reach TopBorderColor and BottomBorderColor through UpdateColors. This
            // setter only rebuilds the border top HSL triple and notifies, so the border on screen
            // changes at the next UpdateColors.
            set { _ColorR_Border_Top = value;  NotifyPropertyChanged("ColorR_Border_Top");
                        HSLColor BorderTopRGBtoHSL = new HSLColor(this.ColorR_Border_Top, this.ColorG_Border_Top, this.ColorB_Border_Top);
                        _Hue_Border_Top = BorderTopRGBtoHSL.Hue;
                        _Saturation_Border_Top = BorderTopRGBtoHSL.Saturation;
                        _Luminosity_Border_Top = BorderTopRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_Border_Top");
                        NotifyPropertyChanged("Saturation_Border_Top");
                        NotifyPropertyChanged("Luminosity_Border_Top");
                }
        }
        public byte ColorG_Border_Top
        {
            get { return _ColorG_Border_Top;}
            set { _ColorG_Border_Top = value;  NotifyPropertyChanged("ColorG_Border_Top");
                        HSLColor BorderTopRGBtoHSL = new HSLColor(this.ColorR_Border_Top, this.ColorG_Border_Top, this.ColorB_Border_Top);
                        _Hue_Border_Top = BorderTopRGBtoHSL.Hue;
                        _Saturation_Border_Top = BorderTopRGBtoHSL.Saturation;
                        _Luminosity_Border_Top = BorderTopRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_Border_Top");
                        NotifyPropertyChanged("Saturation_Border_Top");
                        NotifyPropertyChanged("Luminosity_Border_Top");
           }
        }
        public byte ColorB_Border_Top
        {
            get { return _ColorB_Border_Top;}
            set { _ColorB_Border_Top = value;  NotifyPropertyChanged("ColorB_Border_Top");
           HSLColor BorderTopRGBtoHSL = new HSLColor(this.ColorR_Border_Top, this.ColorG_Border_Top, this.ColorB_Border_Top);
                        _Hue_Border_Top = BorderTopRGBtoHSL.Hue;
                        _Saturation_Border_Top = BorderTopRGBtoHSL.Saturation;
                        _Luminosity_Border_Top = BorderTopRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_Border_Top");
                        NotifyPropertyChanged("Saturation_Border_Top");
                        NotifyPropertyChanged("Luminosity_Border_Top");
           }
        }
        public byte ColorA_Border_Top
        {
            get { return _ColorA_Border_Top;}
            // Example: setting this to 0 with the default bytes makes UpdateColors write
            // 61,61,61,0 into the TopBorderColor of every action button and of the exit button, so
            // the top border stop becomes fully transparent.
            set { _ColorA_Border_Top = value; NotifyPropertyChanged("ColorA_Border_Top"); UpdateColors();}
        }
        public double Hue_Border_Top
        {
            get { return _Hue_Border_Top; }
            // The bytes are written after the conversion and before UpdateColors, so the border
            // color applied to the buttons is the one derived from this hue.
            set { _Hue_Border_Top = value;
                   System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(value, this._Saturation_Border_Top, this._Luminosity_Border_Top);
                        _ColorR_Border_Top = HSLtoRGBConvert.R;
                        _ColorG_Border_Top = HSLtoRGBConvert.G;
                        _ColorB_Border_Top = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Hue_Border_Top");
                  NotifyPropertyChanged("ColorR_Border_Top");
                  NotifyPropertyChanged("ColorG_Border_Top");
                  NotifyPropertyChanged("ColorB_Border_Top");
                  UpdateColors();
            }
        }
        
        public double Saturation_Border_Top
        {
            get { return _Saturation_Border_Top; }
            set { _Saturation_Border_Top = value;
                   System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(this._Hue_Border_Top, value, this._Luminosity_Border_Top);
                        _ColorR_Border_Top = HSLtoRGBConvert.R;
                        _ColorG_Border_Top = HSLtoRGBConvert.G;
                        _ColorB_Border_Top = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Saturation_Border_Top");
                  NotifyPropertyChanged("ColorR_Border_Top");
                  NotifyPropertyChanged("ColorG_Border_Top");
                  NotifyPropertyChanged("ColorB_Border_Top");
                  UpdateColors();
            }
        }
        public double Luminosity_Border_Top
        {
            get { return _Luminosity_Border_Top; }
            set { _Luminosity_Border_Top = value;
                   // Uses the border top group's stored hue and saturation. If those were last set
                   // through the byte setters, they describe the current border bytes, so only the
                   // luminosity passed to the conversion is new.
                   System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(this._Hue_Border_Top, this._Saturation_Border_Top, value);
                        _ColorR_Border_Top = HSLtoRGBConvert.R;
                        _ColorG_Border_Top = HSLtoRGBConvert.G;
                        _ColorB_Border_Top = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Luminosity_Border_Top");
                  NotifyPropertyChanged("ColorR_Border_Top");
                  NotifyPropertyChanged("ColorG_Border_Top");
                  NotifyPropertyChanged("ColorB_Border_Top");
                  UpdateColors();
            }
        }
        public byte ColorR_Border_Bottom
        {
            get { return _ColorR_Border_Bottom;}
            // The bottom border mirrors the top border. UpdateColors writes its bytes to the
            // BottomBorderColor of each button.
            set { _ColorR_Border_Bottom = value;  NotifyPropertyChanged("ColorR_Border_Bottom");
                        HSLColor BorderBottomRGBtoHSL = new HSLColor(this.ColorR_Border_Bottom, this.ColorG_Border_Bottom, this.ColorB_Border_Bottom);
                        _Hue_Border_Bottom = BorderBottomRGBtoHSL.Hue;
                        _Saturation_Border_Bottom = BorderBottomRGBtoHSL.Saturation;
                        _Luminosity_Border_Bottom = BorderBottomRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_Border_Bottom");
                        NotifyPropertyChanged("Saturation_Border_Bottom");
                        NotifyPropertyChanged("Luminosity_Border_Bottom");
                }
        }
        public byte ColorG_Border_Bottom
        {
            get { return _ColorG_Border_Bottom;}
            set { _ColorG_Border_Bottom = value;  NotifyPropertyChanged("ColorG_Border_Bottom");
                        HSLColor BorderBottomRGBtoHSL = new HSLColor(this.ColorR_Border_Bottom, this.ColorG_Border_Bottom, this.ColorB_Border_Bottom);
                        _Hue_Border_Bottom = BorderBottomRGBtoHSL.Hue;
                        _Saturation_Border_Bottom = BorderBottomRGBtoHSL.Saturation;
                        _Luminosity_Border_Bottom = BorderBottomRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_Border_Bottom");
                        NotifyPropertyChanged("Saturation_Border_Bottom");
                        NotifyPropertyChanged("Luminosity_Border_Bottom");
           }
        }
        public byte ColorB_Border_Bottom
        {
            get { return _ColorB_Border_Bottom;}
            set { _ColorB_Border_Bottom = value;  NotifyPropertyChanged("ColorB_Border_Bottom");
           HSLColor BorderBottomRGBtoHSL = new HSLColor(this.ColorR_Border_Bottom, this.ColorG_Border_Bottom, this.ColorB_Border_Bottom);
                        _Hue_Border_Bottom = BorderBottomRGBtoHSL.Hue;
                        _Saturation_Border_Bottom = BorderBottomRGBtoHSL.Saturation;
                        _Luminosity_Border_Bottom = BorderBottomRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_Border_Bottom");
                        NotifyPropertyChanged("Saturation_Border_Bottom");
                        NotifyPropertyChanged("Luminosity_Border_Bottom");
            }
        }
        public byte ColorA_Border_Bottom
        {
            get { return _ColorA_Border_Bottom;}
            // Like the other alpha setters, this makes all base colors current on the buttons, so
            // it also applies any red, green or blue changes made since the last UpdateColors.
            set { _ColorA_Border_Bottom = value; NotifyPropertyChanged("ColorA_Border_Bottom"); UpdateColors();}
        }
        public double Hue_Border_Bottom
        {
            get { return _Hue_Border_Bottom; }
            // An earlier byte write, such as setting ColorR_Border_Bottom to its current value
            // again, refreshes the HSL fields first. The conversion here then starts from the
            // current color instead of from zeros.
            set { _Hue_Border_Bottom = value;
                     System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(value, this._Saturation_Border_Bottom, this._Luminosity_Border_Bottom);
                        _ColorR_Border_Bottom = HSLtoRGBConvert.R;
                        _ColorG_Border_Bottom = HSLtoRGBConvert.G;
                        _ColorB_Border_Bottom = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Hue_Border_Bottom");
                  NotifyPropertyChanged("ColorR_Border_Bottom");
                  NotifyPropertyChanged("ColorG_Border_Bottom");
                  NotifyPropertyChanged("ColorB_Border_Bottom");
                  UpdateColors();
            }
        }
        
        public double Saturation_Border_Bottom
        {
            get { return _Saturation_Border_Bottom; }
            set { _Saturation_Border_Bottom = value;
                     System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(this._Hue_Border_Bottom, value, this._Luminosity_Border_Bottom);
                        _ColorR_Border_Bottom = HSLtoRGBConvert.R;
                        _ColorG_Border_Bottom = HSLtoRGBConvert.G;
                        _ColorB_Border_Bottom = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Saturation_Border_Bottom");
                  NotifyPropertyChanged("ColorR_Border_Bottom");
                  NotifyPropertyChanged("ColorG_Border_Bottom");
                  NotifyPropertyChanged("ColorB_Border_Bottom");
                  UpdateColors();
            }
        }
        public double Luminosity_Border_Bottom
        {
            get { return _Luminosity_Border_Bottom; }
            set { _Luminosity_Border_Bottom = value;
                     System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(this._Hue_Border_Bottom, this._Saturation_Border_Bottom, value);
                        _ColorR_Border_Bottom = HSLtoRGBConvert.R;
                        _ColorG_Border_Bottom = HSLtoRGBConvert.G;
                        _ColorB_Border_Bottom = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Luminosity_Border_Bottom");
                  NotifyPropertyChanged("ColorR_Border_Bottom");
                  NotifyPropertyChanged("ColorG_Border_Bottom");
                  NotifyPropertyChanged("ColorB_Border_Bottom");
                  UpdateColors();
            }
        }

        public byte ColorR_Border_Top_Highlight
        {
            get { return _ColorR_Border_Top_Highlight;}
            // The border highlight groups are stored and notified like the others but are not
            // applied by UpdateColors, so changes here leave the drawn border unchanged.
            set { _ColorR_Border_Top_Highlight = value;  NotifyPropertyChanged("ColorR_Border_Top_Highlight");
                        HSLColor BorderTopRGBtoHSL = new HSLColor(this.ColorR_Border_Top_Highlight, this.ColorG_Border_Top_Highlight, this.ColorB_Border_Top_Highlight);
                        _Hue_Border_Top_Highlight = BorderTopRGBtoHSL.Hue;
                        _Saturation_Border_Top_Highlight = BorderTopRGBtoHSL.Saturation;
                        _Luminosity_Border_Top_Highlight = BorderTopRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_Border_Top_Highlight");
                        NotifyPropertyChanged("Saturation_Border_Top_Highlight");
                        NotifyPropertyChanged("Luminosity_Border_Top_Highlight");
                }
        }
        public byte ColorG_Border_Top_Highlight
        {
            get { return _ColorG_Border_Top_Highlight;}
            set { _ColorG_Border_Top_Highlight = value;  NotifyPropertyChanged("ColorG_Border_Top_Highlight");
                        HSLColor BorderTopRGBtoHSL = new HSLColor(this.ColorR_Border_Top_Highlight, this.ColorG_Border_Top_Highlight, this.ColorB_Border_Top_Highlight);
                        _Hue_Border_Top_Highlight = BorderTopRGBtoHSL.Hue;
                        _Saturation_Border_Top_Highlight = BorderTopRGBtoHSL.Saturation;
                        _Luminosity_Border_Top_Highlight = BorderTopRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_Border_Top_Highlight");
                        NotifyPropertyChanged("Saturation_Border_Top_Highlight");
                        NotifyPropertyChanged("Luminosity_Border_Top_Highlight");
           }
        }
        public byte ColorB_Border_Top_Highlight
        {
            get { return _ColorB_Border_Top_Highlight;}
            set { _ColorB_Border_Top_Highlight = value;  NotifyPropertyChanged("ColorB_Border_Top_Highlight");
           HSLColor BorderTopRGBtoHSL = new HSLColor(this.ColorR_Border_Top_Highlight, this.ColorG_Border_Top_Highlight, this.ColorB_Border_Top_Highlight);
                        _Hue_Border_Top_Highlight = BorderTopRGBtoHSL.Hue;
                        _Saturation_Border_Top_Highlight = BorderTopRGBtoHSL.Saturation;
                        _Luminosity_Border_Top_Highlight = BorderTopRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_Border_Top_Highlight");
                        NotifyPropertyChanged("Saturation_Border_Top_Highlight");
                        NotifyPropertyChanged("Luminosity_Border_Top_Highlight");
            }
        }
        public byte ColorA_Border_Top_Highlight
        {
            get { return _ColorA_Border_Top_Highlight;}
            // Runs UpdateColors even though the border top highlight alpha is not one of the
            // values it writes to the buttons.
            set { _ColorA_Border_Top_Highlight = value; NotifyPropertyChanged("ColorA_Border_Top_Highlight"); UpdateColors();}
        }
        public double Hue_Border_Top_Highlight
        {
            get { return _Hue_Border_Top_Highlight; }
            set { _Hue_Border_Top_Highlight = value;
                     System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(value, this._Saturation_Border_Top_Highlight, this._Luminosity_Border_Top_Highlight); 
                        _ColorR_Border_Top_Highlight = HSLtoRGBConvert.R;
                        _ColorG_Border_Top_Highlight = HSLtoRGBConvert.G;
                        _ColorB_Border_Top_Highlight = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Hue_Border_Top_Highlight");
                  NotifyPropertyChanged("ColorR_Border_Top_Highlight");
                  NotifyPropertyChanged("ColorG_Border_Top_Highlight");
                  NotifyPropertyChanged("ColorB_Border_Top_Highlight");
                  UpdateColors();
            }
        }
        
        public double Saturation_Border_Top_Highlight
        {
            get { return _Saturation_Border_Top_Highlight; }
            set { _Saturation_Border_Top_Highlight = value;
                     System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(this._Hue_Border_Top_Highlight, value, this._Luminosity_Border_Top_Highlight);
                        _ColorR_Border_Top_Highlight = HSLtoRGBConvert.R;
                        _ColorG_Border_Top_Highlight = HSLtoRGBConvert.G;
                        _ColorB_Border_Top_Highlight = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Saturation_Border_Top_Highlight");
                  NotifyPropertyChanged("ColorR_Border_Top_Highlight");
                  NotifyPropertyChanged("ColorG_Border_Top_Highlight");
                  NotifyPropertyChanged("ColorB_Border_Top_Highlight");
                  UpdateColors();
            }
        }
        public double Luminosity_Border_Top_Highlight
        {
            get { return _Luminosity_Border_Top_Highlight; }
            set { _Luminosity_Border_Top_Highlight = value;
                     // Uses only the border top highlight's own stored hue and saturation. The
                     // border top base group is neither read nor changed.
                     System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(this._Hue_Border_Top_Highlight, this._Saturation_Border_Top_Highlight, value);
                        _ColorR_Border_Top_Highlight = HSLtoRGBConvert.R;
                        _ColorG_Border_Top_Highlight = HSLtoRGBConvert.G;
                        _ColorB_Border_Top_Highlight = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Luminosity_Border_Top_Highlight");
                  NotifyPropertyChanged("ColorR_Border_Top_Highlight");
                  NotifyPropertyChanged("ColorG_Border_Top_Highlight");
                  NotifyPropertyChanged("ColorB_Border_Top_Highlight");
                  UpdateColors();
            }
        }
        public byte ColorR_Border_Bottom_Highlight
        {
            get { return _ColorR_Border_Bottom_Highlight;}
            // The local is named as in the bottom border group, but only the bottom border
            // highlight fields are read and written.
            set { _ColorR_Border_Bottom_Highlight = value;  NotifyPropertyChanged("ColorR_Border_Bottom_Highlight");
                        HSLColor BorderBottomRGBtoHSL = new HSLColor(this.ColorR_Border_Bottom_Highlight, this.ColorG_Border_Bottom_Highlight, this.ColorB_Border_Bottom_Highlight);
                        _Hue_Border_Bottom_Highlight = BorderBottomRGBtoHSL.Hue;
                        _Saturation_Border_Bottom_Highlight = BorderBottomRGBtoHSL.Saturation;
                        _Luminosity_Border_Bottom_Highlight = BorderBottomRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_Border_Bottom_Highlight");
                        NotifyPropertyChanged("Saturation_Border_Bottom_Highlight");
                        NotifyPropertyChanged("Luminosity_Border_Bottom_Highlight");
                }
        }
        public byte ColorG_Border_Bottom_Highlight
        {
            get { return _ColorG_Border_Bottom_Highlight;}
            set { _ColorG_Border_Bottom_Highlight = value;  NotifyPropertyChanged("ColorG_Border_Bottom_Highlight");
                        HSLColor BorderBottomRGBtoHSL = new HSLColor(this.ColorR_Border_Bottom_Highlight, this.ColorG_Border_Bottom_Highlight, this.ColorB_Border_Bottom_Highlight);
                        _Hue_Border_Bottom_Highlight = BorderBottomRGBtoHSL.Hue;
                        _Saturation_Border_Bottom_Highlight = BorderBottomRGBtoHSL.Saturation;
                        _Luminosity_Border_Bottom_Highlight = BorderBottomRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_Border_Bottom_Highlight");
                        NotifyPropertyChanged("Saturation_Border_Bottom_Highlight");
                        NotifyPropertyChanged("Luminosity_Border_Bottom_Highlight");
           }
        }
        public byte ColorB_Border_Bottom_Highlight
        {
            get { return _ColorB_Border_Bottom_Highlight;}
            set { _ColorB_Border_Bottom_Highlight = value;  NotifyPropertyChanged("ColorB_Border_Bottom_Highlight");
           HSLColor BorderBottomRGBtoHSL = new HSLColor(this.ColorR_Border_Bottom_Highlight, this.ColorG_Border_Bottom_Highlight, this.ColorB_Border_Bottom_Highlight);
                        _Hue_Border_Bottom_Highlight = BorderBottomRGBtoHSL.Hue;
                        _Saturation_Border_Bottom_Highlight = BorderBottomRGBtoHSL.Saturation;
                        _Luminosity_Border_Bottom_Highlight = BorderBottomRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_Border_Bottom_Highlight");
                        NotifyPropertyChanged("Saturation_Border_Bottom_Highlight");
                        NotifyPropertyChanged("Luminosity_Border_Bottom_Highlight");
            }
        }
        public byte ColorA_Border_Bottom_Highlight
        {
            get { return _ColorA_Border_Bottom_Highlight;}
            // The alpha is stored and notified. The UpdateColors call that follows re-applies the
            // base colors only.
            set { _ColorA_Border_Bottom_Highlight = value; NotifyPropertyChanged("ColorA_Border_Bottom_Highlight"); UpdateColors();}
        }
        public double Hue_Border_Bottom_Highlight
        {
            get { return _Hue_Border_Bottom_Highlight; }
            set { _Hue_Border_Bottom_Highlight = value;
                         System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(value, this._Saturation_Border_Bottom_Highlight, this._Luminosity_Border_Bottom_Highlight);
                        _ColorR_Border_Bottom_Highlight = HSLtoRGBConvert.R;
                        _ColorG_Border_Bottom_Highlight = HSLtoRGBConvert.G;
                        _ColorB_Border_Bottom_Highlight = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Hue_Border_Bottom_Highlight");
                  NotifyPropertyChanged("ColorR_Border_Bottom_Highlight");
                  NotifyPropertyChanged("ColorG_Border_Bottom_Highlight");
                  NotifyPropertyChanged("ColorB_Border_Bottom_Highlight");
                  UpdateColors();
            }
        }
        
        public double Saturation_Border_Bottom_Highlight
        {
            get { return _Saturation_Border_Bottom_Highlight; }
            set { _Saturation_Border_Bottom_Highlight = value;
                        System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(this._Hue_Border_Bottom_Highlight, value, this._Luminosity_Border_Bottom_Highlight);
                        _ColorR_Border_Bottom_Highlight = HSLtoRGBConvert.R;
                        _ColorG_Border_Bottom_Highlight = HSLtoRGBConvert.G;
                        _ColorB_Border_Bottom_Highlight = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Saturation_Border_Bottom_Highlight");
                  NotifyPropertyChanged("ColorR_Border_Bottom_Highlight");
                  NotifyPropertyChanged("ColorG_Border_Bottom_Highlight");
                  NotifyPropertyChanged("ColorB_Border_Bottom_Highlight");
                  UpdateColors();
            }
        }
        public double Luminosity_Border_Bottom_Highlight
        {
            get { return _Luminosity_Border_Bottom_Highlight; }
            set { _Luminosity_Border_Bottom_Highlight = value;
                        // The last of the border highlight converters. Like its siblings it calls
                        // UpdateColors, which leaves the drawn borders on their base colors.
                        System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(this._Hue_Border_Bottom_Highlight, this._Saturation_Border_Bottom_Highlight, value);
                        _ColorR_Border_Bottom_Highlight = HSLtoRGBConvert.R;
                        _ColorG_Border_Bottom_Highlight = HSLtoRGBConvert.G;
                        _ColorB_Border_Bottom_Highlight = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Luminosity_Border_Bottom_Highlight");
                  NotifyPropertyChanged("ColorR_Border_Bottom_Highlight");
                  NotifyPropertyChanged("ColorG_Border_Bottom_Highlight");
                  NotifyPropertyChanged("ColorB_Border_Bottom_Highlight");
                  UpdateColors();
            }
        }

        //=========================================
        // Text Color
        //

        private byte _ColorR_Text_Base = 230;
        /// <summary>
        /// Base text starts as light 230,230,230 and highlight text as dark 20,20,20, both opaque.
        /// Only the base text color is written to buttons, and only to action buttons.
        /// </summary>
        private byte _ColorG_Text_Base = 230;
        private byte _ColorB_Text_Base = 230;
        private byte _ColorA_Text_Base = 255;
        private double _Hue_Text_Base;
        private double _Saturation_Text_Base;
        private double _Luminosity_Text_Base;


        private byte _ColorR_Text_Highlight = 20;
        private byte _ColorG_Text_Highlight = 20;
        private byte _ColorB_Text_Highlight = 20;
        private byte _ColorA_Text_Highlight = 255;
        private double _Hue_Text_Highlight;
        private double _Saturation_Text_Highlight;
        private double _Luminosity_Text_Highlight;

        public byte ColorR_Text_Base
        {
            get { return _ColorR_Text_Base;}
            // Feeds the DefaultTextColor of action buttons at the next UpdateColors. The exit
            // button receives no text color from this object.
            set { _ColorR_Text_Base = value;  NotifyPropertyChanged("ColorR_Text_Base");
                        HSLColor TextRGBtoHSL = new HSLColor(this.ColorR_Text_Base, this.ColorG_Text_Base, this.ColorB_Text_Base);
                        _Hue_Text_Base = TextRGBtoHSL.Hue;
                        _Saturation_Text_Base = TextRGBtoHSL.Saturation;
                        _Luminosity_Text_Base = TextRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_Text_Base");
                        NotifyPropertyChanged("Saturation_Text_Base");
                        NotifyPropertyChanged("Luminosity_Text_Base");
                }
        }
        public byte ColorG_Text_Base
        {
            get { return _ColorG_Text_Base;}
            set { _ColorG_Text_Base = value;  NotifyPropertyChanged("ColorG_Text_Base");
                        HSLColor TextRGBtoHSL = new HSLColor(this.ColorR_Text_Base, this.ColorG_Text_Base, this.ColorB_Text_Base);
                        _Hue_Text_Base = TextRGBtoHSL.Hue;
                        _Saturation_Text_Base = TextRGBtoHSL.Saturation;
                        _Luminosity_Text_Base = TextRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_Text_Base");
                        NotifyPropertyChanged("Saturation_Text_Base");
                        NotifyPropertyChanged("Luminosity_Text_Base");
           }
        }
        public byte ColorB_Text_Base
        {
            get { return _ColorB_Text_Base;}
            set { _ColorB_Text_Base = value;  NotifyPropertyChanged("ColorB_Text_Base");
           HSLColor TextRGBtoHSL = new HSLColor(this.ColorR_Text_Base, this.ColorG_Text_Base, this.ColorB_Text_Base);
                        _Hue_Text_Base = TextRGBtoHSL.Hue;
                        _Saturation_Text_Base = TextRGBtoHSL.Saturation;
                        _Luminosity_Text_Base = TextRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_Text_Base");
                        NotifyPropertyChanged("Saturation_Text_Base");
                        NotifyPropertyChanged("Luminosity_Text_Base");
            }
        }
        public byte ColorA_Text_Base
        {
            get { return _ColorA_Text_Base;}
            // Example: setting this to 128 makes UpdateColors write the base text bytes with alpha
            // 128, which is 230,230,230,128 with the defaults, into the DefaultTextColor of each
            // action button.
            set { _ColorA_Text_Base = value; NotifyPropertyChanged("ColorA_Text_Base"); UpdateColors();}
        }
        public double Hue_Text_Base
        {
            get { return _Hue_Text_Base; }
            set { _Hue_Text_Base = value;
                   // Converts with the base text saturation and luminosity. These stay 0 until a
                   // text byte setter runs, so a first hue change on a fresh instance uses
                   // saturation 0 and luminosity 0.
                   System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(value, this._Saturation_Text_Base, this._Luminosity_Text_Base);
                        _ColorR_Text_Base = HSLtoRGBConvert.R;
                        _ColorG_Text_Base = HSLtoRGBConvert.G;
                        _ColorB_Text_Base = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Hue_Text_Base");
                  NotifyPropertyChanged("ColorR_Text_Base");
                  NotifyPropertyChanged("ColorG_Text_Base");
                  NotifyPropertyChanged("ColorB_Text_Base");
                  UpdateColors();
            }
        }
        
        public double Saturation_Text_Base
        {
            get { return _Saturation_Text_Base; }
            set { _Saturation_Text_Base = value;
                   System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(this._Hue_Text_Base, value, this._Luminosity_Text_Base);
                        _ColorR_Text_Base = HSLtoRGBConvert.R;
                        _ColorG_Text_Base = HSLtoRGBConvert.G;
                        _ColorB_Text_Base = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Saturation_Text_Base");
                  NotifyPropertyChanged("ColorR_Text_Base");
                  NotifyPropertyChanged("ColorG_Text_Base");
                  NotifyPropertyChanged("ColorB_Text_Base");
                  UpdateColors();
            }
        }
        public double Luminosity_Text_Base
        {
            get { return _Luminosity_Text_Base; }
            set { _Luminosity_Text_Base = value;
                   // Example: after a byte write, setting luminosity here passes the stored text
                   // hue and saturation with the new luminosity. UpdateColors then sends the
                   // resulting base text color to the action buttons.
                   System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(this._Hue_Text_Base, this._Saturation_Text_Base, value);
                        _ColorR_Text_Base = HSLtoRGBConvert.R;
                        _ColorG_Text_Base = HSLtoRGBConvert.G;
                        _ColorB_Text_Base = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Luminosity_Text_Base");
                  NotifyPropertyChanged("ColorR_Text_Base");
                  NotifyPropertyChanged("ColorG_Text_Base");
                  NotifyPropertyChanged("ColorB_Text_Base");
                  UpdateColors();
            }
        }

        public byte ColorR_Text_Highlight
        {
            get { return _ColorR_Text_Highlight;}
            // Text highlight values are stored, converted and copied, yet UpdateColors writes none
            // of them to any button.
            set { _ColorR_Text_Highlight = value;  NotifyPropertyChanged("ColorR_Text_Highlight");
                        HSLColor TextRGBtoHSL = new HSLColor(this.ColorR_Text_Highlight, this.ColorG_Text_Highlight, this.ColorB_Text_Highlight);
                        _Hue_Text_Highlight = TextRGBtoHSL.Hue;
                        _Saturation_Text_Highlight = TextRGBtoHSL.Saturation;
                        _Luminosity_Text_Highlight = TextRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_Text_Highlight");
                        NotifyPropertyChanged("Saturation_Text_Highlight");
                        NotifyPropertyChanged("Luminosity_Text_Highlight");
                }
        }
        public byte ColorG_Text_Highlight
        {
            get { return _ColorG_Text_Highlight;}
            set { _ColorG_Text_Highlight = value;  NotifyPropertyChanged("ColorG_Text_Highlight");
                        HSLColor TextRGBtoHSL = new HSLColor(this.ColorR_Text_Highlight, this.ColorG_Text_Highlight, this.ColorB_Text_Highlight);
                        _Hue_Text_Highlight = TextRGBtoHSL.Hue;
                        _Saturation_Text_Highlight = TextRGBtoHSL.Saturation;
                        _Luminosity_Text_Highlight = TextRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_Text_Highlight");
                        NotifyPropertyChanged("Saturation_Text_Highlight");
                        NotifyPropertyChanged("Luminosity_Text_Highlight");
           }
        }
        public byte ColorB_Text_Highlight
        {
            get { return _ColorB_Text_Highlight;}
            set { _ColorB_Text_Highlight = value;  NotifyPropertyChanged("ColorB_Text_Highlight");
           HSLColor TextRGBtoHSL = new HSLColor(this.ColorR_Text_Highlight, this.ColorG_Text_Highlight, this.ColorB_Text_Highlight);
                        _Hue_Text_Highlight = TextRGBtoHSL.Hue;
                        _Saturation_Text_Highlight = TextRGBtoHSL.Saturation;
                        _Luminosity_Text_Highlight = TextRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_Text_Highlight");
                        NotifyPropertyChanged("Saturation_Text_Highlight");
                        NotifyPropertyChanged("Luminosity_Text_Highlight");
            }
        }
        public byte ColorA_Text_Highlight
        {
            get { return _ColorA_Text_Highlight;}
            // Triggers UpdateColors, which applies the base text color, not this highlight alpha.
            set { _ColorA_Text_Highlight = value; NotifyPropertyChanged("ColorA_Text_Highlight"); UpdateColors();}
        }
        public double Hue_Text_Highlight
        {
            get { return _Hue_Text_Highlight; }
            set { _Hue_Text_Highlight = value;
                   System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(value, this._Saturation_Text_Highlight, this._Luminosity_Text_Highlight);
                        _ColorR_Text_Highlight = HSLtoRGBConvert.R;
                        _ColorG_Text_Highlight = HSLtoRGBConvert.G;
                        _ColorB_Text_Highlight = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Hue_Text_Highlight");
                  NotifyPropertyChanged("ColorR_Text_Highlight");
                  NotifyPropertyChanged("ColorG_Text_Highlight");
                  NotifyPropertyChanged("ColorB_Text_Highlight");
                  UpdateColors();
            }
        }
        
        public double Saturation_Text_Highlight
        {
            get { return _Saturation_Text_Highlight; }
            set { _Saturation_Text_Highlight = value;
                   System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(this._Hue_Text_Highlight, value, this._Luminosity_Text_Highlight);
                        _ColorR_Text_Highlight = HSLtoRGBConvert.R;
                        _ColorG_Text_Highlight = HSLtoRGBConvert.G;
                        _ColorB_Text_Highlight = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Saturation_Text_Highlight");
                  NotifyPropertyChanged("ColorR_Text_Highlight");
                  NotifyPropertyChanged("ColorG_Text_Highlight");
                  NotifyPropertyChanged("ColorB_Text_Highlight");
                  UpdateColors();
            }
        }
        public double Luminosity_Text_Highlight
        {
            get { return _Luminosity_Text_Highlight; }
            set { _Luminosity_Text_Highlight = value;
                   // Converts the text highlight. The UpdateColors call that follows does not
                   // include it.
                   System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(this._Hue_Text_Highlight, this._Saturation_Text_Highlight, value);
                        _ColorR_Text_Highlight = HSLtoRGBConvert.R;
                        _ColorG_Text_Highlight = HSLtoRGBConvert.G;
                        _ColorB_Text_Highlight = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Luminosity_Text_Highlight");
                  NotifyPropertyChanged("ColorR_Text_Highlight");
                  NotifyPropertyChanged("ColorG_Text_Highlight");
                  NotifyPropertyChanged("ColorB_Text_Highlight");
                  UpdateColors();
            }
        }

        //=========================================
        // Shadow Text Color
        //

        private byte _ColorR_Shadow_Base;
        /// <summary>
        /// The red, green and blue shadow fields have no initializer and start at 0. Base and
        /// highlight shadows therefore both begin as opaque black, 0,0,0 with alpha 255.
        /// </summary>
        private byte _ColorG_Shadow_Base;
        private byte _ColorB_Shadow_Base;
        private byte _ColorA_Shadow_Base = 255;
        private double _Hue_Shadow_Base;
        private double _Saturation_Shadow_Base;
        private double _Luminosity_Shadow_Base;


        private byte _ColorR_Shadow_Highlight;
        private byte _ColorG_Shadow_Highlight;
        private byte _ColorB_Shadow_Highlight;
        private byte _ColorA_Shadow_Highlight = 255;
        private double _Hue_Shadow_Highlight;
        private double _Saturation_Shadow_Highlight;
        private double _Luminosity_Shadow_Highlight;

        public byte ColorR_Shadow_Base
        {
            get { return _ColorR_Shadow_Base;}
            // Base shadow bytes go to the ShadowColor of every action button and of the exit
            // button at the next UpdateColors.
            set { _ColorR_Shadow_Base = value;  NotifyPropertyChanged("ColorR_Shadow_Base");
                        HSLColor ShadowRGBtoHSL = new HSLColor(this.ColorR_Shadow_Base, this.ColorG_Shadow_Base, this.ColorB_Shadow_Base);
                        _Hue_Shadow_Base = ShadowRGBtoHSL.Hue;
                        _Saturation_Shadow_Base = ShadowRGBtoHSL.Saturation;
                        _Luminosity_Shadow_Base = ShadowRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_Shadow_Base");
                        NotifyPropertyChanged("Saturation_Shadow_Base");
                        NotifyPropertyChanged("Luminosity_Shadow_Base");
                }
        }
        public byte ColorG_Shadow_Base
        {
            get { return _ColorG_Shadow_Base;}
            set { _ColorG_Shadow_Base = value;  NotifyPropertyChanged("ColorG_Shadow_Base");
                        HSLColor ShadowRGBtoHSL = new HSLColor(this.ColorR_Shadow_Base, this.ColorG_Shadow_Base, this.ColorB_Shadow_Base);
                        _Hue_Shadow_Base = ShadowRGBtoHSL.Hue;
                        _Saturation_Shadow_Base = ShadowRGBtoHSL.Saturation;
                        _Luminosity_Shadow_Base = ShadowRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_Shadow_Base");
                        NotifyPropertyChanged("Saturation_Shadow_Base");
                        NotifyPropertyChanged("Luminosity_Shadow_Base");
           }
        }
        public byte ColorB_Shadow_Base
        {
            get { return _ColorB_Shadow_Base;}
            set { _ColorB_Shadow_Base = value;  NotifyPropertyChanged("ColorB_Shadow_Base");
           HSLColor ShadowRGBtoHSL = new HSLColor(this.ColorR_Shadow_Base, this.ColorG_Shadow_Base, this.ColorB_Shadow_Base);
                        _Hue_Shadow_Base = ShadowRGBtoHSL.Hue;
                        _Saturation_Shadow_Base = ShadowRGBtoHSL.Saturation;
                        _Luminosity_Shadow_Base = ShadowRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_Shadow_Base");
                        NotifyPropertyChanged("Saturation_Shadow_Base");
                        NotifyPropertyChanged("Luminosity_Shadow_Base");
            }
        }
        public byte ColorA_Shadow_Base
        {
            get { return _ColorA_Shadow_Base;}
            // Example: setting this to 0 with the default bytes makes UpdateColors write 0,0,0,0
            // into every ShadowColor it sets, so the shadow becomes fully transparent.
            set { _ColorA_Shadow_Base = value; NotifyPropertyChanged("ColorA_Shadow_Base"); UpdateColors();}
        }
        public double Hue_Shadow_Base
        {
            get { return _Hue_Shadow_Base; }
            set { _Hue_Shadow_Base = value;
                 System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(value, this._Saturation_Shadow_Base, this._Luminosity_Shadow_Base);
                        _ColorR_Shadow_Base = HSLtoRGBConvert.R;
                        _ColorG_Shadow_Base = HSLtoRGBConvert.G;
                        _ColorB_Shadow_Base = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Hue_Shadow_Base");
                  NotifyPropertyChanged("ColorR_Shadow_Base");
                  NotifyPropertyChanged("ColorG_Shadow_Base");
                  NotifyPropertyChanged("ColorB_Shadow_Base");
                  UpdateColors();
            }
        }
        
        public double Saturation_Shadow_Base
        {
            get { return _Saturation_Shadow_Base; }
            set { _Saturation_Shadow_Base = value;
                 System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(this._Hue_Shadow_Base, value, this._Luminosity_Shadow_Base);
                        _ColorR_Shadow_Base = HSLtoRGBConvert.R;
                        _ColorG_Shadow_Base = HSLtoRGBConvert.G;
                        _ColorB_Shadow_Base = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Saturation_Shadow_Base");
                  NotifyPropertyChanged("ColorR_Shadow_Base");
                  NotifyPropertyChanged("ColorG_Shadow_Base");
                  NotifyPropertyChanged("ColorB_Shadow_Base");
                  UpdateColors();
            }
        }
        public double Luminosity_Shadow_Base
        {
            get { return _Luminosity_Shadow_Base; }
            set { _Luminosity_Shadow_Base = value;
                 // Setting hue, saturation and luminosity in turn runs three conversions, and each
                 // calls UpdateColors. The shadow on the buttons therefore passes through two
                 // intermediate colors.
                 System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(this._Hue_Shadow_Base, this._Saturation_Shadow_Base, value);
                        _ColorR_Shadow_Base = HSLtoRGBConvert.R;
                        _ColorG_Shadow_Base = HSLtoRGBConvert.G;
                        _ColorB_Shadow_Base = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Luminosity_Shadow_Base");
                  NotifyPropertyChanged("ColorR_Shadow_Base");
                  NotifyPropertyChanged("ColorG_Shadow_Base");
                  NotifyPropertyChanged("ColorB_Shadow_Base");
                  UpdateColors();
            }
        }

        public byte ColorR_Shadow_Highlight
        {
            get { return _ColorR_Shadow_Highlight;}
            // Highlight shadow values stay inside this object, because UpdateColors reads only the
            // base shadow.
            set { _ColorR_Shadow_Highlight = value;  NotifyPropertyChanged("ColorR_Shadow_Highlight");
                        HSLColor ShadowRGBtoHSL = new HSLColor(this.ColorR_Shadow_Highlight, this.ColorG_Shadow_Highlight, this.ColorB_Shadow_Highlight);
                        _Hue_Shadow_Highlight = ShadowRGBtoHSL.Hue;
                        _Saturation_Shadow_Highlight = ShadowRGBtoHSL.Saturation;
                        _Luminosity_Shadow_Highlight = ShadowRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_Shadow_Highlight");
                        NotifyPropertyChanged("Saturation_Shadow_Highlight");
                        NotifyPropertyChanged("Luminosity_Shadow_Highlight");
                }
        }
        public byte ColorG_Shadow_Highlight
        {
            get { return _ColorG_Shadow_Highlight;}
            set { _ColorG_Shadow_Highlight = value;  NotifyPropertyChanged("ColorG_Shadow_Highlight");
                        HSLColor ShadowRGBtoHSL = new HSLColor(this.ColorR_Shadow_Highlight, this.ColorG_Shadow_Highlight, this.ColorB_Shadow_Highlight);
                        _Hue_Shadow_Highlight = ShadowRGBtoHSL.Hue;
                        _Saturation_Shadow_Highlight = ShadowRGBtoHSL.Saturation;
                        _Luminosity_Shadow_Highlight = ShadowRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_Shadow_Highlight");
                        NotifyPropertyChanged("Saturation_Shadow_Highlight");
                        NotifyPropertyChanged("Luminosity_Shadow_Highlight");
           }
        }
        public byte ColorB_Shadow_Highlight
        {
            get { return _ColorB_Shadow_Highlight;}
            set { _ColorB_Shadow_Highlight = value;  NotifyPropertyChanged("ColorB_Shadow_Highlight");
           HSLColor ShadowRGBtoHSL = new HSLColor(this.ColorR_Shadow_Highlight, this.ColorG_Shadow_Highlight, this.ColorB_Shadow_Highlight);
                        _Hue_Shadow_Highlight = ShadowRGBtoHSL.Hue;
                        _Saturation_Shadow_Highlight = ShadowRGBtoHSL.Saturation;
                        _Luminosity_Shadow_Highlight = ShadowRGBtoHSL.Luminosity;
                        NotifyPropertyChanged("Hue_Shadow_Highlight");
                        NotifyPropertyChanged("Saturation_Shadow_Highlight");
                        NotifyPropertyChanged("Luminosity_Shadow_Highlight");
            }
        }
        public byte ColorA_Shadow_Highlight
        {
            get { return _ColorA_Shadow_Highlight;}
            // This is also the last alpha that CopyToTarget writes, so on a target it triggers the
            // final UpdateColors of a copy.
            set { _ColorA_Shadow_Highlight = value; NotifyPropertyChanged("ColorA_Shadow_Highlight"); UpdateColors();}
        }
        public double Hue_Shadow_Highlight
        {
            get { return _Hue_Shadow_Highlight; }
            set { _Hue_Shadow_Highlight = value;
                 System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(value, this._Saturation_Shadow_Highlight, this._Luminosity_Shadow_Highlight);
                        _ColorR_Shadow_Highlight = HSLtoRGBConvert.R;
                        _ColorG_Shadow_Highlight = HSLtoRGBConvert.G;
                        _ColorB_Shadow_Highlight = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Hue_Shadow_Highlight");
                  NotifyPropertyChanged("ColorR_Shadow_Highlight");
                  NotifyPropertyChanged("ColorG_Shadow_Highlight");
                  NotifyPropertyChanged("ColorB_Shadow_Highlight");
                  UpdateColors();
            }
        }
        
        public double Saturation_Shadow_Highlight
        {
            get { return _Saturation_Shadow_Highlight; }
            set { _Saturation_Shadow_Highlight = value;
                 System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(this._Hue_Shadow_Highlight, value, this._Luminosity_Shadow_Highlight);
                        _ColorR_Shadow_Highlight = HSLtoRGBConvert.R;
                        _ColorG_Shadow_Highlight = HSLtoRGBConvert.G;
                        _ColorB_Shadow_Highlight = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Saturation_Shadow_Highlight");
                  NotifyPropertyChanged("ColorR_Shadow_Highlight");
                  NotifyPropertyChanged("ColorG_Shadow_Highlight");
                  NotifyPropertyChanged("ColorB_Shadow_Highlight");
                  UpdateColors();
            }
        }
        public double Luminosity_Shadow_Highlight
        {
            get { return _Luminosity_Shadow_Highlight; }
            set { _Luminosity_Shadow_Highlight = value;
                 // Ends the shadow highlight group. Like the others, its conversion writes bytes
                 // only and leaves the HSL triple exactly as set.
                 System.Windows.Media.Color HSLtoRGBConvert = HSLColor.HSLtoRGB(this._Hue_Shadow_Highlight, this._Saturation_Shadow_Highlight, value);
                        _ColorR_Shadow_Highlight = HSLtoRGBConvert.R;
                        _ColorG_Shadow_Highlight = HSLtoRGBConvert.G;
                        _ColorB_Shadow_Highlight = HSLtoRGBConvert.B;
                  NotifyPropertyChanged("Luminosity_Shadow_Highlight");
                  NotifyPropertyChanged("ColorR_Shadow_Highlight");
                  NotifyPropertyChanged("ColorG_Shadow_Highlight");
                  NotifyPropertyChanged("ColorB_Shadow_Highlight");
                  UpdateColors();
            }
        }
        
        //===================================================
        //
        // Functions
        //

        public void UpdateColors()
        {
            // Actions
            for (int i = 0; i < actionButtons.Length; i++)
            {
                // Walks every slot by index and skips empty ones, so a partly filled array works.
                // For each button it reads the current colors, overwrites all four channels from
                // the six base groups, and writes them back; no highlight group is read. Each
                // non-null slot has to hold an actionButton, since the result of the cast below is
                // used directly.
                if (actionButtons.GetValue(i) != null)
                {
                    actionButton b = actionButtons.GetValue(i) as actionButton;
                    // System.Windows.Media.Color is a struct, so the getter returns a copy.
                    // Setting its channels changes nothing on the button until the copy is
                    // assigned back below.
                    System.Windows.Media.Color _TopColor = b.TopColor;
                        _TopColor.R = this.ColorR_BG_Top;
                        _TopColor.G = this.ColorG_BG_Top;
                        _TopColor.B = this.ColorB_BG_Top;
                        // All four channels are overwritten, so the button's previous color does
                        // not show through. Reading it first only supplies a starting value of the
                        // right type.
                        _TopColor.A = this.ColorA_BG_Top;
                    System.Windows.Media.Color _BottomColor = b.BottomColor;
                        _BottomColor.R = this.ColorR_BG_Bottom;
                        _BottomColor.G = this.ColorG_BG_Bottom;
                        _BottomColor.B = this.ColorB_BG_Bottom;
                        _BottomColor.A = this.ColorA_BG_Bottom;
                    System.Windows.Media.Color _TopBorderColor = b.TopBorderColor;
                        _TopBorderColor.R = this.ColorR_Border_Top;
                        _TopBorderColor.G = this.ColorG_Border_Top;
                        _TopBorderColor.B = this.ColorB_Border_Top;
                        _TopBorderColor.A = this.ColorA_Border_Top;
                    System.Windows.Media.Color _BottomBorderColor = b.BottomBorderColor;
                        _BottomBorderColor.R = this.ColorR_Border_Bottom;
                        _BottomBorderColor.G = this.ColorG_Border_Bottom;
                        _BottomBorderColor.B = this.ColorB_Border_Bottom;
                        _BottomBorderColor.A = this.ColorA_Border_Bottom;
                    // Only action buttons receive the text color.
                    System.Windows.Media.Color _DefaultTextColor = b.DefaultTextColor;
                        _DefaultTextColor.R = this.ColorR_Text_Base;
                        _DefaultTextColor.G = this.ColorG_Text_Base;
                        _DefaultTextColor.B = this.ColorB_Text_Base;
                        _DefaultTextColor.A = this.ColorA_Text_Base;
                    System.Windows.Media.Color _ShadowColor = b.ShadowColor;
                        _ShadowColor.R = this.ColorR_Shadow_Base;
                        _ShadowColor.G = this.ColorG_Shadow_Base;
                        _ShadowColor.B = this.ColorB_Shadow_Base;
                        _ShadowColor.A = this.ColorA_Shadow_Base;
                    // The six property writes come after all six colors are built, so each button
                    // property is set once per call with its final value.
                    b.TopColor = _TopColor;
                    b.BottomColor = _BottomColor;
                    b.TopBorderColor = _TopBorderColor;
                    b.BottomBorderColor = _BottomBorderColor;
                    b.DefaultTextColor = _DefaultTextColor;
                    b.ShadowColor = _ShadowColor;
                }
            }

            // The exit button gets the same steps minus the text color, so its text is not driven
            // by this object.
            if (this.exitBtn != null)
            {
                //exitBtn
                System.Windows.Media.Color _Ex_TopColor = exitBtn.TopColor;
                    _Ex_TopColor.R = this.ColorR_BG_Top;
                    _Ex_TopColor.G = this.ColorG_BG_Top;
                    _Ex_TopColor.B = this.ColorB_BG_Top;
                    _Ex_TopColor.A = this.ColorA_BG_Top;
                System.Windows.Media.Color _Ex_BottomColor = exitBtn.BottomColor;
                    _Ex_BottomColor.R = this.ColorR_BG_Bottom;
                    _Ex_BottomColor.G = this.ColorG_BG_Bottom;
                    _Ex_BottomColor.B = this.ColorB_BG_Bottom;
                    _Ex_BottomColor.A = this.ColorA_BG_Bottom;
                System.Windows.Media.Color _Ex_TopBorderColor = exitBtn.TopBorderColor;
                    _Ex_TopBorderColor.R = this.ColorR_Border_Top;
                    _Ex_TopBorderColor.G = this.ColorG_Border_Top;
                    _Ex_TopBorderColor.B = this.ColorB_Border_Top;
                    _Ex_TopBorderColor.A = this.ColorA_Border_Top;
                System.Windows.Media.Color _Ex_BottomBorderColor = exitBtn.BottomBorderColor;
                    _Ex_BottomBorderColor.R = this.ColorR_Border_Bottom;
                    _Ex_BottomBorderColor.G = this.ColorG_Border_Bottom;
                    _Ex_BottomBorderColor.B = this.ColorB_Border_Bottom;
                    _Ex_BottomBorderColor.A = this.ColorA_Border_Bottom;
                System.Windows.Media.Color _Ex_ShadowColor = exitBtn.ShadowColor;
                    _Ex_ShadowColor.R = this.ColorR_Shadow_Base;
                    _Ex_ShadowColor.G = this.ColorG_Shadow_Base;
                    _Ex_ShadowColor.B = this.ColorB_Shadow_Base;
                    _Ex_ShadowColor.A = this.ColorA_Shadow_Base;

                // The writes back are needed for the same reason as above: the channels were set
                // on local struct copies.
                exitBtn.TopColor = _Ex_TopColor;
                exitBtn.BottomColor = _Ex_BottomColor;
                exitBtn.TopBorderColor = _Ex_TopBorderColor;
                exitBtn.BottomBorderColor = _Ex_BottomBorderColor;
                exitBtn.ShadowColor = _Ex_ShadowColor;
            }
        }

        /// <summary>
        /// Raised for every byte, alpha and HSL change, including the names of values derived in
        /// the other view, so a binding to either view refreshes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(String propertyName)
        {
            // When no handler is attached, nothing is raised and Common.DataChanged is left as it
            // is, so the flag is only set while something listens. With a handler attached and
            // Common.DataCheckActive true, every notification sets it, including the derived ones.
            // The flag is only ever set to true here, never cleared.
            if (PropertyChanged != null)
            {
                // Handlers run synchronously on the calling thread before the setter continues, so
                // each handler sees the state as it stands at that point in the setter.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                if (Common.DataCheckActive == true)
                {
                    Common.DataChanged = true;
                }
            }
        }
        
        /// <summary>
        /// Copies only the byte channels, each group as red, green, blue and then alpha, through
        /// the target's public setters. The group order is background, border, background
        /// highlight, border highlight, text and shadow. The target's button array and exit button
        /// stay its own; only colors move. A null target throws at the first assignment.
        /// </summary>
        public void CopyToTarget(ButtonColorData target)
        {
            // Each red, green or blue write makes the target rebuild that group's HSL triple, so
            // after blue the target's hue, saturation and luminosity come from the copied bytes.
            // The source's HSL values are never copied directly and may differ from them.
            target.ColorR_BG_Top = this.ColorR_BG_Top;
            target.ColorG_BG_Top = this.ColorG_BG_Top;
            target.ColorB_BG_Top = this.ColorB_BG_Top;
            // Each alpha write runs target.UpdateColors, twelve times in all. The earlier calls
            // push a mix of copied and not yet copied base colors. Once the base shadow alpha
            // below is written, all six base groups are copied, so that call and the last one
            // leave the target's buttons with the copied colors.
            target.ColorA_BG_Top = this.ColorA_BG_Top;

            target.ColorR_BG_Bottom = this.ColorR_BG_Bottom;
            target.ColorG_BG_Bottom = this.ColorG_BG_Bottom;
            target.ColorB_BG_Bottom = this.ColorB_BG_Bottom;
            target.ColorA_BG_Bottom = this.ColorA_BG_Bottom;

            target.ColorR_Border_Top = this.ColorR_Border_Top;
            target.ColorG_Border_Top = this.ColorG_Border_Top;
            target.ColorB_Border_Top = this.ColorB_Border_Top;
            target.ColorA_Border_Top = this.ColorA_Border_Top;

            target.ColorR_Border_Bottom = this.ColorR_Border_Bottom;
            target.ColorG_Border_Bottom = this.ColorG_Border_Bottom;
            target.ColorB_Border_Bottom = this.ColorB_Border_Bottom;
            target.ColorA_Border_Bottom = this.ColorA_Border_Bottom;

            // Highlight groups are copied as well, so a target receives them even though its
            // UpdateColors does not apply them.
            target.ColorR_BG_Top_Highlight = this.ColorR_BG_Top_Highlight;
            target.ColorG_BG_Top_Highlight = this.ColorG_BG_Top_Highlight;
            target.ColorB_BG_Top_Highlight = this.ColorB_BG_Top_Highlight;
            target.ColorA_BG_Top_Highlight = this.ColorA_BG_Top_Highlight;

            target.ColorR_BG_Bottom_Highlight = this.ColorR_BG_Bottom_Highlight;
            target.ColorG_BG_Bottom_Highlight = this.ColorG_BG_Bottom_Highlight;
            target.ColorB_BG_Bottom_Highlight = this.ColorB_BG_Bottom_Highlight;
            target.ColorA_BG_Bottom_Highlight = this.ColorA_BG_Bottom_Highlight;

            target.ColorR_Border_Top_Highlight = this.ColorR_Border_Top_Highlight;
            target.ColorG_Border_Top_Highlight = this.ColorG_Border_Top_Highlight;
            target.ColorB_Border_Top_Highlight = this.ColorB_Border_Top_Highlight;
            target.ColorA_Border_Top_Highlight = this.ColorA_Border_Top_Highlight;

            target.ColorR_Border_Bottom_Highlight = this.ColorR_Border_Bottom_Highlight;
            target.ColorG_Border_Bottom_Highlight = this.ColorG_Border_Bottom_Highlight;
            target.ColorB_Border_Bottom_Highlight = this.ColorB_Border_Bottom_Highlight;
            target.ColorA_Border_Bottom_Highlight = this.ColorA_Border_Bottom_Highlight;

            // Text base is copied after the background and border groups. Until its alpha is
            // written, the target's UpdateColors still applies the target's old text color.
            target.ColorR_Text_Base = this.ColorR_Text_Base;
            target.ColorG_Text_Base = this.ColorG_Text_Base;
            target.ColorB_Text_Base = this.ColorB_Text_Base;
            target.ColorA_Text_Base = this.ColorA_Text_Base;

            target.ColorR_Text_Highlight = this.ColorR_Text_Highlight;
            target.ColorG_Text_Highlight = this.ColorG_Text_Highlight;
            target.ColorB_Text_Highlight = this.ColorB_Text_Highlight;
            target.ColorA_Text_Highlight = this.ColorA_Text_Highlight;

            // After this group's alpha, every base group read by UpdateColors has been copied.
            target.ColorR_Shadow_Base = this.ColorR_Shadow_Base;
            target.ColorG_Shadow_Base = this.ColorG_Shadow_Base;
            target.ColorB_Shadow_Base = this.ColorB_Shadow_Base;
            target.ColorA_Shadow_Base = this.ColorA_Shadow_Base;

            target.ColorR_Shadow_Highlight = this.ColorR_Shadow_Highlight;
            target.ColorG_Shadow_Highlight = this.ColorG_Shadow_Highlight;
            target.ColorB_Shadow_Highlight = this.ColorB_Shadow_Highlight;
            target.ColorA_Shadow_Highlight = this.ColorA_Shadow_Highlight;
        }
        /// <summary>
        /// A fixed label, the same for every instance and independent of the stored colors.
        /// </summary>
        public string CopyPasteName 
        {
            get { return "Color Copy";}
        }
    }
}
