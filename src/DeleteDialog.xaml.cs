/*
 * Asks the user to confirm deleting a named preset, layout or macro file, and on confirmation
 * removes it from the matching directory. Each constructor shows the window modally before
 * returning, so the choice is already made when the caller's new expression finishes and can be
 * read from Ok. The constructor taking only a name sets the kind to NULL, so its Delete button
 * confirms without touching any file.
 */
using ManagedServices;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace Octopus
{
    /// <summary>
    /// Interaction logic for DeleteDialog.xaml
    /// </summary>
    public partial class DeleteDialog : Window
    {

        DeleteType DT;
        /// <summary>
        /// Only Delete sets it true, so a window closed by its title bar reads as cancelled.
        /// </summary>
        public bool Ok { get; set; } = false;

        string extension = "";
        public string Name = "";

        /// <summary>
        /// For a call passing only a name, C# picks the one-argument overload below. This
        /// constructor therefore runs only when a DeleteType is given explicitly.
        /// </summary>
        internal DeleteDialog(string name, DeleteType DeleteType = DeleteType.OCTOPUS_PRESET)
        {
            InitializeComponent();
            WindowInteropHelper helper = new WindowInteropHelper(this);
            helper.Owner = AppSDK.GetMaxHWND();
            AppSDK.ConfigureWindowForMax(this);

            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            DT = DeleteType;
            Name = name;
            FileNameLabel.Content = Name;

            ShowDialog();
        }

        internal DeleteDialog(string name)
        {
            InitializeComponent();
            WindowInteropHelper helper = new WindowInteropHelper(this);
            helper.Owner = AppSDK.GetMaxHWND();
            AppSDK.ConfigureWindowForMax(this);

            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            DT = DeleteType.NULL;
            // Name stays empty here; only the label shows the given name.
            FileNameLabel.Content = name;

            ShowDialog();
        }

        private void Dismiss_Click(object sender, RoutedEventArgs e)
        {
            Ok = false;
            Close();
        }

        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            if(DT != DeleteType.NULL)
            {
                // Spaces are stripped before paths are built. A preset named "My Preset" is looked
                // for as MyPreset.octopus in the template directory, then as MyPreset.xml, and its
                // macro as Octopus-MyPreset.mcr in the user macros folder.
                string FileName = Name.Replace(" ", string.Empty);
                string FilePath = Dir.getOctopusTemplateDir();

                switch (DT)
                {
                    case DeleteType.OCTOPUS_PRESET:
                        {
                            FilePath = Dir.getOctopusTemplateDir();
                            extension = ".octopus";
                            break;
                        }
                    case DeleteType.OCTOPUS_LAYOUT:
                        {
                            FilePath = Dir.getOctopusLayoutTemplateDir();
                            extension = ".layout";
                            break;
                        }
                    case DeleteType.CHRONOS_MACRO:
                        {
                            FilePath = Dir.getChronosMacrosDir();
                            extension = ".chronos";
                            break;
                        }
                }

                string OctopusPath = FilePath + FileName + extension;
                // At most one of the two files is removed, and the extension file takes priority
                // over the .xml one. If neither exists, nothing is deleted and no error is raised.
                if (File.Exists(OctopusPath))
                {
                    File.Delete(OctopusPath);
                }
                else if (File.Exists(FilePath + FileName + ".xml"))
                {
                    File.Delete(FilePath + FileName + ".xml");
                }

                if (DT == DeleteType.OCTOPUS_PRESET)
                {
                    string MacroPath = Dir.getUserMacros() + "\\Octopus-" + FileName + ".mcr";
                    if (File.Exists(MacroPath))
                    {
                        File.Delete(MacroPath);
                    }
                }
            }

            // Set true even when no file was found or deleted.
            Ok = true;
            Close();
        }
    }
}
