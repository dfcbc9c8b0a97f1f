/*
 * Turns a bool full-screen flag into a frame border: a thickness of 0 on every side when true and
 * 4 when false. ConvertBack returns null, so the binding works one way only.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace ChildUI
{
    public class FrameBorderConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null or non-bool value makes this cast throw.
            var fullScreen = (bool)value;
            return new Thickness(fullScreen?0:4);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
