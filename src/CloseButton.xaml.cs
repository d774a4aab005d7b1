using System.Windows;
using System.Windows.Controls;

namespace Octopus
{
    /// <summary>
    /// Interaction logic for CloseButton.xaml
    /// </summary>
    public partial class CloseButton : Button
    {
        /// <summary>
        /// Adds no behaviour of its own; clicks go to whoever handles Click.
        /// </summary>
        public CloseButton()
        {
            InitializeComponent();
        }

    }
}
