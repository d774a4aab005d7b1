/*
 * Opens the Octopus manager window as a child of the 3ds Max main window and returns keyboard
 * focus to Max when it closes. StartOctopusManager creates and shows a window only while OMW is
 * null, so a repeat call does not open a second one.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using ManagedServices;

namespace Octopus
{
    public class OctopusManager
    {
        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr SetFocus(IntPtr hWnd);

        public OctopusManagerWindow _OMW;

        public OctopusManagerWindow OMW
        {
            get
            {
                return _OMW;
            }
            set
            {
                _OMW = value;
            }
        }

        public void StartOctopusManager()
        {

            if (OMW == null)
            {
                OMW = new OctopusManagerWindow(this);

                // Setting the Max window as owner before Show keeps the window tied to Max and
                // lets CenterOwner center it over Max.
                WindowInteropHelper OctopusManagerWindow = new WindowInteropHelper(OMW);
                OctopusManagerWindow.Owner = AppSDK.GetMaxHWND();
                ManagedServices.AppSDK.ConfigureWindowForMax(OMW);
                OMW.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                OMW.Closed += OMW_Closed;
                OMW.Show();
            }
        }

        private void OMW_Closed(object sender, EventArgs e)
        {
            SetFocus(AppSDK.GetMaxHWND());
        }
    }
}
