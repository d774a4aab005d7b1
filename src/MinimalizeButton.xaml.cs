/*
 * A button carrying an IsMinimalized flag, false by default, held as a dependency property so XAML
 * can bind or style on it; it has no click logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace Octopus
{
    /// <summary>
    /// Interaction logic for MinimalizeButton.xaml
    /// </summary>
    public partial class MinimalizeButton : Button
    {

        public static readonly DependencyProperty IsMinimalizedProperty = 
             DependencyProperty.Register("IsMinimalized", typeof(bool), typeof(MinimalizeButton), new PropertyMetadata(false));
        

        public bool IsMinimalized
        {
            get { return (bool)GetValue(IsMinimalizedProperty); }
            set { SetValue(IsMinimalizedProperty, value); }
        }

        public MinimalizeButton()
        {
            InitializeComponent();
        }
    }
}
