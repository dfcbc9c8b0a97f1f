/*
 * Templated content control with a Title dependency property. Once its template is applied,
 * clicking the template buttons named _close or _next raises OnClose, with the clicked button as
 * sender.
 */
using System.Windows;
using System.Windows.Controls;

namespace PromptUI {
    public class Prompt : ContentControl {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(Prompt), new PropertyMetadata(null));

        /// <summary>
        /// Holds every OnClose handler as one combined delegate, so a single call in bn_OnClick
        /// reaches them all. With none attached, a click does nothing.
        /// </summary>
        private RoutedEventHandler _dismiss;

        public override void OnApplyTemplate() {
            base.OnApplyTemplate();

            var bn = GetTemplateChild("_close") as Button;
            if(bn != null) {
                bn.Click += bn_OnClick;
            }

            bn = GetTemplateChild("_next") as Button;
            if(bn != null) {
                bn.Click += bn_OnClick;
            }
        }

        public string Title {
            get { return (string) GetValue(TitleProperty); } 
            set { SetValue(TitleProperty, value); }
        }

        private void bn_OnClick(object sender, RoutedEventArgs e) {
            if(_dismiss != null) {
                _dismiss(sender, e);
            }
        }

        public event RoutedEventHandler OnClose {
            add { _dismiss = (RoutedEventHandler) System.Delegate.Combine(_dismiss, value); }
            remove { _dismiss = (RoutedEventHandler) System.Delegate.Remove(_dismiss, value); }
        }
    }
}
