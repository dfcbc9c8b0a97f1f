/*
 * Adds a string dependency property, Watermark, with a null default, so XAML, styles or bindings
 * can set it, and a method that clears the text.
 */
using System.Windows;
using System.Windows.Controls;

namespace UIBase.Control
{
    /// <summary>
    /// A TextBox that shows its Watermark while it holds no text.
    /// </summary>
    public class WatermarkTextBox : TextBox
    {
        public static readonly DependencyProperty WatermarkProperty =
            DependencyProperty.Register("Watermark", typeof(string), typeof(WatermarkTextBox), new PropertyMetadata(null));

        public string Watermark
        {
            get { return (string)GetValue(WatermarkProperty); }
            set { SetValue(WatermarkProperty, value); }
        }

        public WatermarkTextBox()
        {
            // Style lookup uses a style keyed to this type instead of TextBox's default style.
            DefaultStyleKey = typeof(WatermarkTextBox);
        }

        public void Empty()
        {
            Text = string.Empty;
        }
    }
}
