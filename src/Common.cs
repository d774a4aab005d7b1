/*
 * Shared static helpers and state used across the plugin. They print text to the 3ds Max listener,
 * convert angles, remap button indices, turn a writeable bitmap into a frozen image, and hold
 * app-wide drag data, a holding flag and the action list. DataChanged is the dirty flag that
 * button data sets while DataCheckActive is on. Each assignment to it raises StaticPropertyChanged
 * so bindings to static properties refresh.
 */
using Autodesk.Max;
using ManagedServices;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Octopus
{
    public class Debug
    {
        /// <summary>
        /// Writes the object's text plus a newline to the 3ds Max listener's edit stream; it calls
        /// ToString first, so a null argument throws.
        /// </summary>
        public static void printf(object str)
        {
            IGlobal global = GlobalInterface.Instance;
            global.TheListener.EditStream.Printf(str.ToString() + "\n");
        }
    }

    public class Common
    {
        public static readonly System.Globalization.CultureInfo CI = new System.Globalization.CultureInfo("en-US");
        public static int DesiredFrameRate = 60;


        public static object _dragData;
        public static object dragData { get => _dragData; set => _dragData = value; }

        static private bool _DataChanged = false;

        public static bool DataCheckActive { get; set; }

        /// <summary>
        /// StaticPropertyChanged is raised on every assignment, even when the value does not
        /// change, so listeners see each repeated write of true.
        /// </summary>
        public static bool DataChanged { 
            get => _DataChanged; 
            set
            {
                _DataChanged = value;
                NotifyStaticPropertyChanged("DataChanged");
            }
        }

        /// <summary>
        /// Example: 90 degrees gives π/2, about 1.5708; radToDeg below is the inverse and turns
        /// that back into 90.
        /// </summary>
        public static double degToRad(double angle)
        {
            return System.Math.PI * angle / 180.0;
        }
        public static double radToDeg(double angle)
        {
            return angle * (180.0 / System.Math.PI);
        }

        private static bool _IsHolding;
        public static bool IsHolding { get => _IsHolding; set => _IsHolding = value; }
        public static ObservableCollection<ActionItem> fullActionList = new ObservableCollection<ActionItem>();

        public static void printf(object str)
        {
            IGlobal global = GlobalInterface.Instance;
            global.TheListener.EditStream.Printf(str.ToString() + "\n");
        }
        /// <summary>
        /// Fixed permutation of the indices 0 to 7: 0→4, 1→6, 2→7, 3→5, 4→3, 5→1, 6→0, 7→2. Any
        /// other index, including a negative one, matches no case and returns 0.
        /// </summary>
        public static int RemapButtonIndex(int index)
        {
            int myOut = 0;
            switch (index)
            {
                case 0:
                    myOut = 4;
                    break;
                case 1:
                    myOut = 6;
                    break;
                case 2:
                    myOut = 7;
                    break;
                case 3:
                    myOut = 5;
                    break;
                case 4:
                    myOut = 3;
                    break;
                case 5:
                    myOut = 1;
                    break;
                case 6:
                    myOut = 0;
                    break;
                case 7:
                    myOut = 2;
                    break;
            }
            return myOut;
        }



        /// <summary>
        /// Encodes the bitmap as PNG into memory and decodes it back as a BitmapImage. OnLoad
        /// caching makes EndInit read the whole stream, so the stream can be disposed when the
        /// using block ends. Freeze makes the result read-only and usable from other threads.
        /// </summary>
        public static BitmapImage ToBitmapImage(WriteableBitmap wbm)
        {
            BitmapImage image = new BitmapImage();

            using (MemoryStream stream = new MemoryStream())
            {
                PngBitmapEncoder encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(wbm));
                encoder.Save(stream);
                // Rewinds the stream so the decoder reads the PNG from its start, not from the end
                // position the encoder left behind.
                stream.Position = 0;

                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
                image.Freeze();
            }

            return image;
        }


        public static event System.ComponentModel.PropertyChangedEventHandler StaticPropertyChanged;

        /// <summary>
        /// The sender is null because the event belongs to the class, not to an instance; the name
        /// passed by DataChanged overrides the caller name.
        /// </summary>
        private static void NotifyStaticPropertyChanged([CallerMemberName] string propertyName = null)
        {
            StaticPropertyChanged?.Invoke(null, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
