/*
 * Converts two bound doubles into a Point. X is half the first value minus the second, and Y is 0.
 * Conversion back is not supported.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Octopus
{
    public class ArrowStartConverter : IMultiValueConverter
    {
        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double start = 0;
            // Example: inputs 100 and 6 give X = 44.
            double x = ((double)value[0] /2) - (double)value[1];
            return new Point(x, start);
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
