/*
 * Builds absolute folder paths for the plugin by appending fixed subfolders to directories that
 * 3ds Max reports through PathSDK, mostly inside the Octopus tree under the user scripts folder.
 * Each call rebuilds the string, so the result follows the current PathSDK setting. No folder is
 * created or checked for existence.
 */
using Autodesk.Max;
using System;
using System.Management;
using ManagedServices;

namespace Octopus
{
    class Dir
    {
        /// <summary>
        /// Per-user license folder under local application data. LicenseDirStudio below uses the
        /// machine-wide common application data folder instead. Both paths end with a backslash.
        /// </summary>
        public static string LicenseDir => Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\SolmeRix\\Licenses\\";
        public static string LicenseDirStudio => Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\SolmeRix\\Licenses\\";

        public static string getOctopusTemplateDir()
        {
            // Most helpers here return paths that end in a backslash, so callers can append a file
            // name directly.
            return PathSDK.GetDirectoryPath(PathSDK.DirectoryID.UserScripts) + "\\Octopus\\octopus\\";
        }
        public static string getOctopusLayoutTemplateDir()
        {
            return PathSDK.GetDirectoryPath(PathSDK.DirectoryID.UserScripts) + "\\Octopus\\layouts\\";
        }
        public static string getOctopusIconsDir()
        {
            return PathSDK.GetDirectoryPath(PathSDK.DirectoryID.UserScripts) + "\\Octopus\\icons\\";
        }
        public static string getUserScripts()
        {
            return PathSDK.GetDirectoryPath(PathSDK.DirectoryID.UserScripts) + "\\";
        }
        public static string getOctopusDLL()
        {
            return PathSDK.GetDirectoryPath(PathSDK.DirectoryID.UserScripts) + "\\Octopus\\assembly\\plugins\\";
        }

        /// <summary>
        /// Returns the platform path as PathSDK gives it, without adding a trailing backslash.
        /// </summary>
        public static string getUserMacros()
        {
            return PathSDK.GetDirectoryPath(PathSDK.DirectoryID.UserMacros);
        }
        public static string getManagedAssemblies()
        {
            return PathSDK.GetDirectoryPath(PathSDK.DirectoryID.ManagedAssemblies);
        }
        public static string getLicenseDir()
        {
            return PathSDK.GetDirectoryPath(PathSDK.DirectoryID.UserScripts) + "\\Octopus\\license\\";
        }
        /// <summary>
        /// Unlike the other Octopus folders, this path has no trailing backslash, so a file name
        /// needs a separator added before it.
        /// </summary>
        public static string getConfigDir()
        {
            return PathSDK.GetDirectoryPath(PathSDK.DirectoryID.UserScripts) + "\\Octopus\\config";
        }
        public static string getOctopusDir()
        {
            return PathSDK.GetDirectoryPath(PathSDK.DirectoryID.UserScripts) + "\\Octopus\\";
        }
        public static string getChronosMacrosDir()
        {
            return PathSDK.GetDirectoryPath(PathSDK.DirectoryID.UserScripts) + "\\Octopus\\chronos\\";
        }



    }
}
