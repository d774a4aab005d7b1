/*
 * Wraps one bound double as the X of a Point whose Y is 0, passing the value through unchanged.
 * Conversion back is not supported.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Octopus
{
    public class CenterConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value is unboxed straight to double, so any other type throws
            // InvalidCastException.
            double w = (double)value;
            double start = 0;
            double x = w;
            return new Point(x, start);
        }
        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
