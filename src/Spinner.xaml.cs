using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Octopus
{
    /// <summary>
    /// Interaction logic for Spinner.xaml: a number shown and typed in a text box, bound two-way
    /// through Value.
    /// </summary>
    public partial class Spinner : UserControl
    {
        public double Value
        {
            get { return (double)this.GetValue(ValueProperty); }
            set { this.SetValue(ValueProperty, value); }
        }

        public string Label
        {
            get { return (string)this.GetValue(LabelProperty); }
            set { this.SetValue(LabelProperty, value); }
        }

        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(double), typeof(Spinner), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register(
            "Label", typeof(string), typeof(Spinner), new PropertyMetadata(""));

        public Spinner()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The typed value reaches Value when the box loses keyboard focus or on Enter, also when
        /// the click goes to another window or a menu, which leaves the logical focus here.
        /// </summary>
        private void TextBox_Commit(object sender, RoutedEventArgs e)
        {
            if (!(e is KeyEventArgs key) || key.Key == Key.Enter)
            {
                ((TextBox)sender).GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }
        }
    }
}
