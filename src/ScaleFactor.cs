/*
 * Read once as the desktop's horizontal DPI divided by 96, so 144 DPI gives 1.5; the setter
 * overrides it.
 */
using System;

namespace Octopus
{
    static class ScaleFactor
    {
        private static double _scaleFactor = (System.Drawing.Graphics.FromHwnd(IntPtr.Zero).DpiX / 96);

        public static double scaleFactor
        {
            get { return _scaleFactor; }
            set { _scaleFactor = value; }
        }
    }
}
