/*
 * Converts two bound doubles into a Point. X is half the first value and Y is the second.
 * Conversion back is not supported.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Octopus
{
    public class ArrowTipConverter : IMultiValueConverter
    {
        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Example: inputs 100 and 6 give the point (50, 6).
            double y = (double)value[1];
            double x = ((double)value[0] / 2);
            return new Point(x, y);
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
