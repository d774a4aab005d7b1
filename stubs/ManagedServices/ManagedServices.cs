// Stand-in for 3ds Max's ManagedServices assembly, which only exists inside 3ds Max.
// AppSDK does nothing visible: there is no 3ds Max window to own the plug-in's windows.
// PathSDK answers <root>/<DirectoryID name>, where root is OCTOPUS_MAX_ROOT, or a folder under
// the temp directory when that variable is unset.
using System;
using System.IO;
using System.Windows;

namespace ManagedServices
{
    public static class AppSDK
    {
        public static IntPtr GetMaxHWND()
        {
            return IntPtr.Zero;
        }

        public static void ConfigureWindowForMax(Window window)
        {
        }

        public static Rect GetMainWindowCurrentScreenPosition()
        {
            return new Rect(0, 0, SystemParameters.PrimaryScreenWidth, SystemParameters.PrimaryScreenHeight);
        }
    }

    public static class PathSDK
    {
        public enum DirectoryID
        {
            UserScripts,
            UserMacros,
            ManagedAssemblies
        }

        public static string GetDirectoryPath(DirectoryID id)
        {
            string root = Environment.GetEnvironmentVariable("OCTOPUS_MAX_ROOT");
            if (string.IsNullOrEmpty(root))
            {
                root = Path.Combine(Path.GetTempPath(), "octopus-max");
            }
            return Path.Combine(root, id.ToString());
        }
    }
}
