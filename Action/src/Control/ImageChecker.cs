/*
 * A check box that carries two image sources as dependency properties, one meant for the checked
 * state and one for the unchecked, both null until set. The constructor sets DefaultStyleKey to
 * the type itself, so the control looks up a default style keyed to ImageChecker rather than the
 * one for CheckBox.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Action.Control
{
    public class ImageChecker : CheckBox
    {

        #region CheckImage (Dependency Property)

        public static readonly DependencyProperty CheckImageProperty =
           DependencyProperty.Register("CheckImage", typeof(ImageSource), typeof(ImageChecker),
           new PropertyMetadata(null));

        public ImageSource CheckImage
        {
            get { return (ImageSource)GetValue(CheckImageProperty); }
            set { SetValue(CheckImageProperty, value); }
        }

        #endregion


        #region UncheckImage (Dependency Property)

        public static readonly DependencyProperty UncheckImageProperty =
           DependencyProperty.Register("UncheckImage", typeof(ImageSource), typeof(ImageChecker),
           new PropertyMetadata(null));

        public ImageSource UncheckImage
        {
            get { return (ImageSource)GetValue(UncheckImageProperty); }
            set { SetValue(UncheckImageProperty, value); }
        }

        #endregion


        public ImageChecker()
        {
            DefaultStyleKey = typeof(ImageChecker);
        }

    }
}
