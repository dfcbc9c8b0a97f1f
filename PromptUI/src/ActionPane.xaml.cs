using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace PromptUI
{
    /// <summary>
    /// Templated control that turns a Click on any Button in its template's visual tree into one
    /// Action event.
    /// </summary>
    public class ActionPane : Control
    {
        // Define the event to expose
        public event RoutedEventHandler Action;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Level 1 Template
            var root = GetTemplateChild("Root");
            // Only buttons present when the template is applied get wired; buttons added later
            // raise no Action.
            BindEvent(root);
        }

        // Raise the Action Event
        void DoAction(object sender, RoutedEventArgs e)
        {
            if (this.Action != null)
            {
                // The sender is the clicked button, not the pane, so handlers can tell buttons
                // apart.
                this.Action(sender, e);
            }
        }

        // Search all the children of the control and register the Click event
        void BindEvent(DependencyObject el)
        {
            if (el == null)
            {
                return;
            }

            // Register button click
            if (el is Button)
            {
                (el as Button).Click += this.DoAction;
                // Buttons nested inside a button's content are never searched.
                return;
            }

            // Visit all children
            if (el is FrameworkElement)
            {
                int cnt = VisualTreeHelper.GetChildrenCount(el);
                for (int i = 0; i < cnt; i++)
                {
                    BindEvent(VisualTreeHelper.GetChild(el, i));
                }
            }
        }
    }
}
