using System.Windows;
using System.Windows.Controls;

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
    }
}
