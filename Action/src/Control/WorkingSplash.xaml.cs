/*
 * A busy overlay driven by the Working property. Setting it to true makes the control visible and
 * begins the WorkingStoryboard resource, and setting it to false collapses the control and stops
 * the animation.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Action.Control
{
    public partial class WorkingSplash : UserControl
    {
        #region Working (Dependency Property)

        /// <summary>
        /// The callback fires only when the value changes, so the default of false never calls
        /// Stop; Stop first runs when Working goes from true back to false.
        /// </summary>
        public static readonly DependencyProperty WorkingProperty =
           DependencyProperty.Register("Working", typeof(bool), typeof(WorkingSplash),
           new PropertyMetadata(false, OnWorkingChanged));

        public bool Working
        {
            get { return (bool)GetValue(WorkingProperty); }
            set { SetValue(WorkingProperty, value); }
        }

        #endregion

        private readonly Storyboard _workingStoryboard;

        public WorkingSplash()
        {
            InitializeComponent();
            // The storyboard is fetched once from the control's resources after
            // InitializeComponent has loaded them, and Start and Stop reuse it.
            _workingStoryboard = Resources["WorkingStoryboard"] as Storyboard;
        }

        public void Start()
        {
            Visibility = Visibility.Visible;
            _workingStoryboard.Begin();
        }

        public void Stop()
        {
            Visibility = Visibility.Collapsed;
            _workingStoryboard.Stop();
        }

        private static void OnWorkingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as WorkingSplash;
            if ((bool)e.NewValue)
            {
                control.Start();
            }
            else
            {
                control.Stop();
            }
        }
    }
}
