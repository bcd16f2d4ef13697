using System;
using System.Globalization;
using System.Windows.Data;

namespace CheckIn.ChildWindow
{
    /// <summary>
    /// Lets a date picker edit the date of a date-time while its time of day stays: the time of
    /// the last value shown is put back on the date picked. One instance per bound picker.
    /// </summary>
    public class DateKeepTimeConverter : IValueConverter
    {
        private TimeSpan _timeOfDay = new TimeSpan(12, 0, 0);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTime)
            {
                _timeOfDay = ((DateTime)value).TimeOfDay;
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTime)
            {
                return ((DateTime)value).Date + _timeOfDay;
            }
            return value;
        }
    }
}
