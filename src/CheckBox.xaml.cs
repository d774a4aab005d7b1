/*
 * A user control exposing Checked and Label as dependency properties, defaulting to false and an
 * empty string, so XAML can bind them. A mouse-up anywhere on the control flips Checked.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Octopus
{
    /// <summary>
    /// Interaction logic for CheckBox.xaml
    /// </summary>

    public partial class CheckBox : UserControl
    {
        public bool Checked
        {
            get { return (bool)this.GetValue(CheckedProperty); }
            set { this.SetValue(CheckedProperty, value); }
        }

        public string Label
        {
            get { return (string)this.GetValue(LabelProperty); }
            set { this.SetValue(LabelProperty, value); }
        }

        public static readonly DependencyProperty CheckedProperty = DependencyProperty.Register(
            "Checked", typeof(bool), typeof(CheckBox), new PropertyMetadata(false));

        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register(
            "Label", typeof(string), typeof(CheckBox), new PropertyMetadata(""));
        
        public CheckBox()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// No button is checked, so releasing any mouse button over the control toggles the value.
        /// </summary>
        private void UserControl_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (Checked == true)
            {
                this.Checked = false;
            }
            else
            {
                this.Checked = true;
            }
        }
    }
}
