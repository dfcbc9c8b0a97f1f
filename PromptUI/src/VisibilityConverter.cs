/*
 * Binding converters. VisibilityConverter collapses empty strings and zero ints and shows
 * everything else, and any non-null parameter inverts its result. DateConverter rewrites date
 * strings in invariant form. Neither supports ConvertBack.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PromptUI {
    public class VisibilityConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            var nor = NormalConvert(value);
            // Any non-null parameter inverts, whatever its value. For example, value 0 gives
            // Collapsed, or Visible with a parameter.
            if(parameter == null) {
                return nor;
            }
            
            switch(nor) {
            case Visibility.Collapsed:
                return Visibility.Visible;
            case Visibility.Visible:
                return Visibility.Collapsed;
            default:
                return Visibility.Visible;
            }
        }

        private Visibility NormalConvert(object value) {
            // Null is neither a string nor an int, so it shows as Visible, unlike an empty string.
            if(value is string) {
                var s = value as string;
                return !string.IsNullOrEmpty(s) ? Visibility.Visible : Visibility.Collapsed;
            }

            if(value is int) {
                var i = (int) value;
                return i != 0 ? Visibility.Visible : Visibility.Collapsed;
            }

            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotImplementedException();
        }
    }

    public class DateConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // The string is parsed with the current culture and written back out in the invariant
            // culture; any other value is passed on as it is.
            if(!(value is string)) {
                return value;
            }

            // A string that is not a date makes DateTime.Parse throw.
            return DateTime.Parse(value as string).ToString(CultureInfo.InvariantCulture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotImplementedException();
        }
    }
}
