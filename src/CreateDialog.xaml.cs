/*
 * Asks for a name for a new preset, layout or macro and checks it before handing it back. The
 * constructor makes the window owned by the handle from AppSDK.GetMaxHWND and stores the save
 * type, which later picks the target folder and file extension. Typing is filtered as it happens
 * so only letters and digits remain. The create button rejects empty names, names starting with a
 * digit and names whose file already exists; on success it creates the folder, fills PresetName
 * and closes. Dismiss closes with Ok set to false.
 */
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using ManagedServices;
using System.IO;


namespace Octopus
{
    /// <summary>
    /// Interaction logic for CreateDialog.xaml
    /// </summary>
    public partial class CreateDialog : Window
    {
        private SaveType ST;
        /// <summary>
        /// Stays null unless a name passed every check in CreateNewOctopus_Click, so a dialog
        /// closed any other way leaves it null.
        /// </summary>
        internal string PresetName;
        public bool Ok { get; set; } = true;
        private string extension = "";
        internal CreateDialog(SaveType SaveType = Octopus.SaveType.OCTOPUS_PRESET)
        {
            InitializeComponent();
            var helper = new System.Windows.Interop.WindowInteropHelper(this);
            // The owner is set from the handle before the window is shown, so CenterOwner below
            // has a window to center on.
            helper.Owner = AppSDK.GetMaxHWND();
            AppSDK.ConfigureWindowForMax(this);
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ST = SaveType;
        }

        private void Dismiss_Click(object sender, RoutedEventArgs e)
        {
            Ok = false;
            this.Close();
        }

        private void CreateNewOctopus_Click(object sender, RoutedEventArgs e)
        {
            string octopusName = OctopusName.Text;
            octopusName = octopusName.Replace(" ", string.Empty);
            string outputDir = Dir.getOctopusTemplateDir();
            // A save type with no case here keeps the preset folder and whatever extension the
            // field already holds.
            switch (ST)
            {
                case Octopus.SaveType.OCTOPUS_PRESET:
                    outputDir = Dir.getOctopusTemplateDir();
                    extension = ".octopus";
                    break;
                case Octopus.SaveType.OCTOPUS_LAYOUT:
                    outputDir = Dir.getOctopusLayoutTemplateDir();
                    extension = ".layout";
                    break;
                case Octopus.SaveType.CHRONOS_MACRO:
                    outputDir = Dir.getChronosMacrosDir();
                    extension = ".chronos";
                    break;
            }
            // No separator is added between the parts. For example, "My Set" becomes "MySet", and
            // for a preset the path is the template folder followed by "MySet.octopus".
            string fullPath = outputDir + octopusName + extension;
            if (octopusName.Length > 0)
            {
                if (!char.IsDigit(octopusName[0]))
                {
                    if (!System.IO.File.Exists(fullPath))
                    {
                        Directory.CreateDirectory(outputDir);
                        this.PresetName = octopusName;
                        this.Close();
                    }
                    else
                    {
                        MessageBox.Show("The file already exists! Please choose another name!", "Name already Exists", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
                else
                {
                    MessageBox.Show("First letter cannot be a number!", "Name Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            else
            {
                MessageBox.Show("Name cannot be empty!", "Please give you preset a name", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            Ok = true;
        }

        /// <summary>
        /// Every character that is not a letter or digit is removed, so "a b-1" becomes "ab1". The
        /// caret is then moved to the end because the whole text is replaced.
        /// </summary>
        private void OctopusName_TextChanged(object sender, TextChangedEventArgs e)
        {
            string invalidChars = "";
            string input = (sender as TextBox).Text;
                foreach (char c in input)
                {
                    if (!char.IsLetterOrDigit(c))
                    {
                        invalidChars += c.ToString();
                    }
                }
                foreach (char c in invalidChars)
                {
                    input = input.Replace(c.ToString(), "");
                }
            (sender as TextBox).Text = input;
            (sender as TextBox).CaretIndex = (sender as TextBox).Text.Count();
        }
    }
}
