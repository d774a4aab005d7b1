/*
 * A toggle button whose look comes from its XAML; the code only loads it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Octopus
{
    /// <summary>
    /// Interaction logic for RecordButton.xaml
    /// </summary>
    public partial class RecordButton : ToggleButton
    {
        public RecordButton()
        {
            InitializeComponent();
        }
    }
}
