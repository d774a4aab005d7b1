using System;
using System.Windows;
using System.Windows.Data;

namespace Octopus
{
    public class YPointConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double start = 0;
            // The input becomes X, not Y, so 36 gives (36, 0). A non-double value throws on
            // unboxing.
            double x = (double)value;
            return new Point(x,start);
        }
        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
