/*
 * Backs a WPF user control that holds three numbers, an X value, a Y value and a wheel value, each
 * a double dependency property defaulting to 0.
 */
using System.Windows;
using System.Windows.Controls;

namespace Octopus
{
    /// <summary>
    /// Interaction logic for SpinnerValueIndicator.xaml
    /// </summary>
    public partial class SpinnerValueIndicator : UserControl
    {
        /// <summary>
        /// As dependency properties these can be bound, styled or animated and raise WPF change
        /// notification; WPF may set them without calling the CLR wrappers below, so the wrappers
        /// must hold nothing beyond GetValue and SetValue.
        /// </summary>
        public static readonly DependencyProperty XValueProperty = DependencyProperty.Register("XValue", typeof(double), typeof(SpinnerValueIndicator), new PropertyMetadata(0d));
        public static readonly DependencyProperty YValueProperty = DependencyProperty.Register("YValue", typeof(double), typeof(SpinnerValueIndicator), new PropertyMetadata(0d));
        public static readonly DependencyProperty WheelValueProperty = DependencyProperty.Register("WheelValue", typeof(double), typeof(SpinnerValueIndicator), new PropertyMetadata(0d));

        public double XValue
        {
            get { return (double)GetValue(XValueProperty); }
            set { SetValue(XValueProperty, value); }
        }

        public double YValue
        {
            get { return (double)GetValue(YValueProperty); }
            set { SetValue(YValueProperty, value); }
        }

        public double WheelValue
        {
            get { return (double)GetValue(WheelValueProperty); }
            set { SetValue(WheelValueProperty, value); }
        }

        public SpinnerValueIndicator()
        {
            InitializeComponent();
        }
    }
}
