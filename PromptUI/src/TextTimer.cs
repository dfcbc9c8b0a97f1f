/*
 * Countdown display. Each second a DispatcherTimer lowers a counter and writes it into the
 * template's TextBlock named Text, stopping at zero. Setting MaxSecond (default 30) resets the
 * counter and restarts the timer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace PromptUI {
    [TemplatePart(Name = TextContentName, Type = typeof(TextBlock))]
    public class TextTimer : Control {
        public static readonly DependencyProperty MaxSecondProperty = DependencyProperty.Register("MaxSecond", typeof(int), typeof(TextTimer), new PropertyMetadata(30, OnMaxSecondChanged));
        public const string TextContentName = "Text";

        private TextBlock _text;

        private readonly DispatcherTimer _timer;
        /// <summary>
        /// Matches the MaxSecond default, since the change callback does not run for the default
        /// value.
        /// </summary>
        private int _second = 30;

        public TextTimer() {
            DefaultStyleKey = typeof(TextTimer);

            _timer = new DispatcherTimer();
            _timer.Interval = new TimeSpan(0, 0, 1);
            // Ticks before the template is applied do nothing. With MaxSecond 3 the text reads 3,
            // then 2, 1 and 0, and the next tick stops the timer.
            _timer.Tick += (s, e) => {
                if(_text == null) {
                    return;
                }

                if(_second == 0) {
                    _timer.Stop();
                    return;
                }

                _second--;
                _text.Text = _second.ToString();
            };

            _timer.Start();
        }

        internal void SetMaxSecond(int v) {
            // Setting MaxSecond again restarts the count, and the stopped timer, from the new value.
            _second = v;
            _timer.Start();
            if(_text != null) {
                _text.Text = _second.ToString();
            }
        }

        private static void OnMaxSecondChanged(DependencyObject d, DependencyPropertyChangedEventArgs a) {
            var o = (TextTimer) d;
            o.SetMaxSecond((int) a.NewValue);
        }

        public int MaxSecond {
            get { return (int) GetValue(MaxSecondProperty); }
            set { SetValue(MaxSecondProperty, value); }
        }

        public override void OnApplyTemplate() {
            base.OnApplyTemplate();

            _text = (TextBlock) GetTemplateChild(TextContentName);
            if(_text == null) {
                // A template with no part named Text is rejected. A part of another type makes the
                // cast above throw instead.
                throw new NotImplementedException("No Child Text");
            }

            _text.Text = _second.ToString();
        }
    }
}
