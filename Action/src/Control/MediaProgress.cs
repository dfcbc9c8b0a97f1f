/*
 * A media slider that also sizes a "ready" bar inside its template from the Ready value, and lets
 * a press on the track jump straight to that point. Its mouse handlers are registered to run even
 * for events already handled. A press pauses the played-position updates of the MediaControl held
 * as DataContext, and a release starts them again. Template parts are fetched in OnApplyTemplate,
 * and the ready bar width is recomputed when Ready changes, when the template is applied and on
 * every arrange.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using Action.Helper;

namespace Action.Control
{
    public class MediaProgress : Slider
    {
        #region TrackHeight (Dependency Property)

        public static readonly DependencyProperty TrackHeightProperty =
           DependencyProperty.Register("TrackHeight", typeof(double), typeof(MediaProgress),
           new PropertyMetadata(5.0));

        public double TrackHeight
        {
            get { return (double)GetValue(TrackHeightProperty); }
            set { SetValue(TrackHeightProperty, value); }
        }
        #endregion

        #region ThumbHeight (Dependency Property)

        public static readonly DependencyProperty ThumbHeightProperty =
           DependencyProperty.Register("ThumbHeight", typeof(double), typeof(MediaProgress),
           new PropertyMetadata(18.0));

        public double ThumbHeight
        {
            get { return (double)GetValue(ThumbHeightProperty); }
            set { SetValue(ThumbHeightProperty, value); }
        }
        #endregion

        #region Ready (Dependency Property)

        public static readonly DependencyProperty ReadyProperty =
           DependencyProperty.Register("Ready", typeof(double), typeof(MediaProgress),
           new PropertyMetadata(0.0, OnReadyChanged));

        public double Ready
        {
            get { return (double)GetValue(ReadyProperty); }
            set { SetValue(ReadyProperty, value); }
        }
        #endregion

        /// <summary>
        /// These template parts are looked up by name in OnApplyTemplate. The horizontal template's
        /// actual width is used both to map a click to a value and to size the ready bar.
        /// </summary>
        private FrameworkElement _horizontalTemplate;
        private FrameworkElement _horizontalThumb;
        private Rectangle _rectangleReady;

        public MediaProgress()
            : base()
        {
            DefaultStyleKey = typeof(MediaProgress);
            // This is registered with handledEventsToo, so the press still arrives when the base
            // slider or its thumb has already marked it handled.
            AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(OnMouseLeftButtonDown), true);
            // A release that the thumb marks handled skips the override, so it is handed on here.
            AddHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler((s, e) => { if (e.Handled) OnMouseLeftButtonUp(e); }), true);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _horizontalTemplate = GetTemplateChild("HorizontalTemplate") as FrameworkElement;
            _horizontalThumb = GetTemplateChild("HorizontalThumb") as FrameworkElement;
            _rectangleReady = GetTemplateChild("ReadyRectangle") as Rectangle;
            AdjustReadyShow();
        }
        
        /// <summary>
        /// This expects the DataContext to be a MediaControl. Played updates are paused on every
        /// press, whether it lands on the thumb or on the track.
        /// </summary>
        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            MediaControl manager = this.DataContext as MediaControl;
            manager.StopPlayedUpdate();

            FrameworkElement thumb = _horizontalThumb;
            // Check that the click comes from the thumb
            Point p = e.GetPosition(thumb);
            // A press inside the thumb's bounds is left unhandled so the thumb's own drag takes
            // over. Only presses elsewhere on the track jump the value.
            if (p.X >= 0 && p.X <= thumb.ActualWidth && p.Y >= 0 && p.Y <= thumb.ActualHeight)
            {
                e.Handled = false;
                return;
            }

            SlideToPosition(e);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);

            MediaControl manager = this.DataContext as MediaControl;
            manager.StartPlayedUpdate();
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // The width is redone after arranging because the ready bar depends on the template's
            // actual width, which layout can change.
            Size result = base.ArrangeOverride(finalSize);
            AdjustReadyShow();
            return result;
        }

        protected void SlideToPosition(MouseEventArgs e)
        {
            if (e == null)
            {
                throw new System.ArgumentNullException("e");
            }

            // The pointer X within the template becomes a fraction clamped to 0..1, which is then
            // scaled into the range. For example, with range 0..200 and X 75 of width 300, the
            // fraction is 0.25 and Value becomes 50; X -10 clamps to 0, giving Minimum.
            Value = Minimum + (System.Math.Max(0, System.Math.Min(e.GetPosition(_horizontalTemplate).X / _horizontalTemplate.ActualWidth, 1)) * (Maximum - Minimum));
        }

        private void AdjustReadyShow()
        {
            // Before the template is applied, or when it has no ReadyRectangle, there is nothing
            // to size.
            if (_rectangleReady == null)
            {
                return;
            }

            var dRange = Maximum - Minimum;
            var dTick = Ready - Minimum;
            // The width is the share of the template that Ready covers. For example, with range
            // 0..100, Ready 40 and width 250, the width is 250/100 × 40 = 100.
            _rectangleReady.Width = (_horizontalTemplate.ActualWidth / dRange) * dTick;
        }

        private static void OnReadyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var c = d as MediaProgress;
            c.AdjustReadyShow();
        }
    }
}
