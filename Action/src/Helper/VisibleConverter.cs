/*
 * A binding converter that maps a value to Visible or Collapsed by whether it is empty. Null,
 * false, zero, a blank string, a paged view with no items, a string sequence with no non-blank
 * entry and any empty sequence all collapse; everything else is visible. Any non-null converter
 * parameter inverts the result, and converting back is not supported.
 */
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Action.Helper
{
    public class VisibleConverter : IValueConverter
    {
        /// <summary>
        /// The checks run in order, so a string is judged as a string rather than as a sequence of
        /// characters. A string sequence is tested before the general IEnumerable case.
        /// </summary>
        private Visibility Cast(object value)
        {
            if (value == null)
            {
                return Visibility.Collapsed;
            }
            else if (value is bool)
            {
                if (!(bool)value)
                {
                    return Visibility.Collapsed;
                }
            }
            else if (value is int)
            {
                if ((int)value == 0)
                {
                    return Visibility.Collapsed;
                }
            }
            else if (value is string)
            {
                string str = value as string;
                if (string.IsNullOrWhiteSpace(str))
                {
                    return Visibility.Collapsed;
                }
            }
            else if (value is System.ComponentModel.IPagedCollectionView)
            {
                System.ComponentModel.IPagedCollectionView collection = value as System.ComponentModel.IPagedCollectionView;
                if (collection.ItemCount == 0)
                {
                    return Visibility.Collapsed;
                }
            }
            else if (value is System.Collections.Generic.IEnumerable<string>)
            {
                var collection = value as System.Collections.Generic.IEnumerable<string>;
                // For example, {"", " "} collapses while {"", "a"} shows.
                if (!collection.Any(d => !string.IsNullOrWhiteSpace(d)))
                {
                    return Visibility.Collapsed;
                }
            }
            else if (value is System.Collections.IEnumerable)
            {
                var collection = value as System.Collections.IEnumerable;
                // Any stops at the first item, so a long sequence is not walked in full.
                if (!collection.Cast<object>().Any())
                {
                    return Visibility.Collapsed;
                }
            }

            // Any type not matched above, such as a double of 0, is Visible.
            return Visibility.Visible;
        }

        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility visible = this.Cast(value);
            // The parameter's value is never read: even a parameter of "false" inverts the result.
            if (parameter == null)
            {
                return visible;
            }

            return (visible == Visibility.Visible) ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }
}
