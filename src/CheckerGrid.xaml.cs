/*
 * Fills the Checker panel from the XAML with alternating white and black stretched rectangles. The
 * number of rectangles comes from the Size dependency property when the control is constructed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Octopus
{
    /// <summary>
    /// Interaction logic for CheckerGrid.xaml
    /// </summary>
    public partial class CheckerGrid : ContentControl
    {
        /// <summary>
        /// Defaults to 81. Only the constructor reads it, so changing it later adds or removes no
        /// rectangles.
        /// </summary>
        public static readonly DependencyProperty SizeProperty =
            DependencyProperty.Register("Size", typeof(int), typeof(CheckerGrid), new PropertyMetadata(81));

        public int Size
        {
            get { return (int)GetValue(SizeProperty); }
            set { SetValue(SizeProperty, value); }
        }

        public CheckerGrid()
        {
            InitializeComponent();

            // Integer division halves the square and drops any remainder: with the default 81,
            // 81*81/2 gives 3280 rectangles, not 6561. Even indexes are white and odd ones black.
            for (int i = 0; i < Size*Size/2; ++i)
            {
                if (i % 2 == 0)
                {
                    Rectangle temp = new Rectangle()
                    {
                        Fill = Brushes.White,
                        VerticalAlignment = VerticalAlignment.Stretch,
                        HorizontalAlignment = HorizontalAlignment.Stretch
                    };
                    Checker.Children.Add(temp);
                }
                else
                {
                    Rectangle temp = new Rectangle()
                    {
                        Fill = Brushes.Black,
                        VerticalAlignment = VerticalAlignment.Stretch,
                        HorizontalAlignment = HorizontalAlignment.Stretch
                    };
                    Checker.Children.Add(temp);
                }
            }
        }

    }
}
