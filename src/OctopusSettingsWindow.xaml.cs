using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Octopus
{
    /// <summary>
    /// Interaction logic for OctopusSettingsWindow.xaml: edits the manager's shared gbd and bcd
    /// two-way, so the preview follows and SaveOctopus writes what is set here.
    /// </summary>
    public partial class OctopusSettingsWindow : Window
    {
        private readonly OctopusManagerWindow owner;

        /// <summary>
        /// An empty entry, then the presets; the friend boxes select by name.
        /// </summary>
        public List<string> FriendPresets { get; } = new List<string> { "" };

        public ObservableCollection<string> LayoutPresets { get; } = new ObservableCollection<string>();

        public OctopusSettingsWindow(OctopusManagerWindow owner)
        {
            this.owner = owner;
            FriendPresets.AddRange(new OctopusPresets(false).octoPresets);
            GetLayoutPresets();

            InitializeComponent();
            DataContext = owner;
            Closed += (sender, e) => owner.SAL = null;
        }

        /// <summary>
        /// Lists the .layout files of the layouts folder again.
        /// </summary>
        public void GetLayoutPresets()
        {
            LayoutPresets.Clear();
            string layoutDir = Dir.getOctopusLayoutTemplateDir();
            if (Directory.Exists(layoutDir))
            {
                foreach (string file in Directory.GetFiles(layoutDir, "*.layout"))
                {
                    LayoutPresets.Add(Path.GetFileNameWithoutExtension(file));
                }
            }
        }

        private void SaveLayout_Click(object sender, RoutedEventArgs e)
        {
            var createWin = new CreateDialog(SaveType.OCTOPUS_LAYOUT);
            createWin.ShowDialog();

            if (createWin.Ok && createWin.PresetName != null)
            {
                LayoutCopyObject layout = new LayoutCopyObject();
                layout.CopyFromTarget(owner.gbd);
                layout.Save(Dir.getOctopusLayoutTemplateDir() + createWin.PresetName + ".layout");
                GetLayoutPresets();
            }
        }

        private void LoadLayout_Click(object sender, RoutedEventArgs e)
        {
            string path = Dir.getOctopusLayoutTemplateDir() + LayoutPresetList.SelectedItem + ".layout";
            if (LayoutPresetList.SelectedItem != null && Xml.IsValidLayout(path))
            {
                LayoutCopyObject.Load(path).CopyToTarget(owner.gbd);
            }
        }

        private void DeleteLayout_Click(object sender, RoutedEventArgs e)
        {
            if (LayoutPresetList.SelectedItem != null)
            {
                new DeleteDialog((string)LayoutPresetList.SelectedItem, DeleteType.OCTOPUS_LAYOUT);
                GetLayoutPresets();
            }
        }

        /// <summary>
        /// The chosen name is what SaveOctopus writes and the pie menu shifts to. A friend that is
        /// not in the list selects nothing and is kept, and the name the box was bound to is not
        /// written again, so opening the window changes no data.
        /// </summary>
        private void Friend_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string friend = (string)((ComboBox)sender).SelectedItem;
            if (friend == null || friend == (sender == TopFriend ? owner.gbd.OctopusFriendTop : owner.gbd.OctopusFriendBottom))
            {
                return;
            }
            if (sender == TopFriend)
            {
                owner.gbd.OctopusFriendTop = friend;
            }
            else
            {
                owner.gbd.OctopusFriendBottom = friend;
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                DragMove();
            }
        }
    }
}
