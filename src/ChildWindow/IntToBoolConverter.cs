using System;
using System.Globalization;
using System.Windows.Data;

namespace CheckIn.ChildWindow
{
    /// <summary>
    /// Binds a group of radio buttons to one int: a button is checked when the value equals its
    /// ConverterParameter, and checking it writes that parameter back.
    /// </summary>
    public class IntToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || parameter == null)
            {
                return false;
            }
            return value.ToString() == parameter.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool && (bool)value && parameter != null)
            {
                return int.Parse(parameter.ToString(), CultureInfo.InvariantCulture);
            }
            return Binding.DoNothing;
        }
    }
}
