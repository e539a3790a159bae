/*
 * Turns a boolean into a brush for WPF bindings, green for true and red for false; the conversion
 * only goes one way, because ConvertBack refuses.
 */
namespace CloudNotesDesktop.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using System.Windows.Media;

    public class ValidToBrushConverter : IValueConverter
    { 
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A new brush is built on each call, and a value that is not a bool fails the cast.
            return new SolidColorBrush((bool)value ? Colors.Green : Colors.Red);
        }
        #region Implementation of IValueConverter
 
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
 
 
        #endregion
    }
}
