/*
 * Reorders the eight button rows into the order the data grid shows them, leaving any other input
 * as it is.
 */
using System.Windows.Data;

namespace Octopus
{
    public class DataGridRemapConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // convert from HIDs to 3ds max inputs
            if (value != null)
            {
                ButtonDataList go = (ButtonDataList)value;

                // Any list not holding exactly eight rows is returned unchanged.
                if (go.Count == 8)
                {
                    LocalButtonData butt1 = go[0];
                    LocalButtonData butt2 = go[1];
                    LocalButtonData butt3 = go[2];
                    LocalButtonData butt4 = go[3];
                    LocalButtonData butt5 = go[4];
                    LocalButtonData butt6 = go[5];
                    LocalButtonData butt7 = go[6];
                    LocalButtonData butt8 = go[7];

                    // The new list holds the same row objects, so edits through the grid change
                    // the original rows; only their positions move, e.g. grid row 0 is the seventh
                    // button and grid row 4 the first.
                    ButtonDataList newGo = new ButtonDataList
                    {
                        [0] = butt7,
                        [1] = butt6,
                        [2] = butt8,
                        [3] = butt5,
                        [4] = butt1,
                        [5] = butt4,
                        [6] = butt2,
                        [7] = butt3
                    };

                    return newGo;
                }
            }
            return value;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // No inverse reordering is done; the value goes back as it arrives.
            return value;
        }
    }
}
