/*
 * Two one-way WPF converters turn a bool into a star GridLength, 1* or 0.1*. They are mirror
 * images, so two columns bound to the same flag swap widths: with true, a TrueConverter column
 * gets 1/1.1, about 91%, of the shared space.
 */
using System;
using System.Windows.Data;

namespace Octopus
{
    public class TrueConverter : IValueConverter
    {
        /// <summary>
        /// The cast throws if value is null or not a bool.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((bool)value == true)
            {
                return new System.Windows.GridLength(1, System.Windows.GridUnitType.Star);
            }
            else
            {
                return new System.Windows.GridLength(0.1, System.Windows.GridUnitType.Star);
            }
        }

        /// <summary>
        /// Conversion back is not supported, so bindings using this converter must be one-way.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class FalseConverter : IValueConverter
    {
        /// <summary>
        /// The reverse of TrueConverter: true shrinks the column to 0.1* and false widens it to 1*.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((bool)value == true)
            {
                return new System.Windows.GridLength(0.1, System.Windows.GridUnitType.Star);
            }
            else
            {
                 return new System.Windows.GridLength(1, System.Windows.GridUnitType.Star);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
