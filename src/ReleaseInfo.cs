/*
 * Exposes the release both as a display string and as an integer (213 for v2.13) through read-only
 * static properties.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Octopus
{
        public static class ReleaseInfo
        {
            private static string _VersionString = "v2.13";
            public static string VersionString { get { return _VersionString; } }

            private static int _Version = 213;
            public static int Version { get { return _Version; } }
        }
}
