// Stand-in for Silverlight 5: brushes, colors, images and transforms (nothing is drawn), shapes,
// storyboards (no animation clock: Begin and Stop only set the state) and the visual tree helper.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Markup;

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { A = a, R = r, G = g, B = b };
        }

        /// <summary>"#AARRGGBB", "#RRGGBB" or a few names.</summary>
        internal static Color Parse(string s)
        {
            s = s.Trim();
            if (s.StartsWith("#"))
            {
                var v = uint.Parse(s.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                if (s.Length == 7)
                    v |= 0xFF000000;
                return FromArgb((byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v);
            }
            // Only these nine names are known here, and any other name throws a FormatException;
            // Silverlight's XAML parser accepts the full list of named colors.
            switch (s.ToLowerInvariant())
            {
                case "transparent": return FromArgb(0, 255, 255, 255);
                case "white": return FromArgb(255, 255, 255, 255);
                case "black": return FromArgb(255, 0, 0, 0);
                case "red": return FromArgb(255, 255, 0, 0);
                case "green": return FromArgb(255, 0, 128, 0);
                case "blue": return FromArgb(255, 0, 0, 255);
                case "gray": return FromArgb(255, 128, 128, 128);
                case "yellow": return FromArgb(255, 255, 255, 0);
                case "orange": return FromArgb(255, 255, 165, 0);
            }
            throw new FormatException("Unknown color " + s);
        }
    }

    public abstract class Brush : DependencyObject
    {
    }

    public sealed class SolidColorBrush : Brush
    {
        public SolidColorBrush()
        {
        }

        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }

    public sealed class GradientStop : DependencyObject
    {
        public Color Color { get; set; }
        public double Offset { get; set; }
    }

    public sealed class GradientStopCollection : Collection<GradientStop>
    {
    }

    [ContentProperty("GradientStops")]
    public sealed class LinearGradientBrush : Brush
    {
        readonly GradientStopCollection _stops = new GradientStopCollection();

        public GradientStopCollection GradientStops { get { return _stops; } }
        public Point StartPoint { get; set; }
        public Point EndPoint { get; set; }
    }

    public abstract class ImageSource : DependencyObject
    {
    }

    public abstract class GeneralTransform : DependencyObject
    {
        public abstract Point Transform(Point point);

        public Rect TransformBounds(Rect rect)
        {
            return new Rect(Transform(new Point(rect.Left, rect.Top)), Transform(new Point(rect.Right, rect.Bottom)));
        }
    }

    public abstract class Transform : GeneralTransform
    {
    }

    public sealed class TranslateTransform : Transform
    {
        public double X { get; set; }
        public double Y { get; set; }

        public override Point Transform(Point point)
        {
            return new Point(point.X + X, point.Y + Y);
        }
    }

    /// <summary>Kept for its Angle; nothing is drawn, so points pass through unrotated.</summary>
    public sealed class RotateTransform : Transform
    {
        public static readonly DependencyProperty AngleProperty =
            DependencyProperty.Register("Angle", typeof(double), typeof(RotateTransform), new PropertyMetadata(0.0));

        public double Angle { get { return (double)GetValue(AngleProperty); } set { SetValue(AngleProperty, value); } }

        public override Point Transform(Point point)
        {
            return point;
        }
    }

    public static class VisualTreeHelper
    {
        public static int GetChildrenCount(DependencyObject reference)
        {
            var e = reference as UIElement;
            return e == null ? 0 : e.VisualChildren.Count;
        }

        public static DependencyObject GetChild(DependencyObject reference, int childIndex)
        {
            return ((UIElement)reference).VisualChildren[childIndex];
        }

        /// <summary>The shown elements of the subtree whose bounds hold the point, topmost first.</summary>
        public static IEnumerable<UIElement> FindElementsInHostCoordinates(Point intersectingPoint, UIElement subtree)
        {
            var found = new List<UIElement>();
            Collect(intersectingPoint, subtree, found);
            found.Reverse();
            return found;
        }

        static void Collect(Point p, UIElement e, List<UIElement> found)
        {
            if (e.Visibility == Visibility.Collapsed || !e.IsHitTestVisible || e is Controls.Primitives.Popup)
                return;
            var o = e.RootOffset();
            // A point inside the element's layout box is enough here, whatever the element draws;
            // Silverlight hit-tests rendered content, so there a panel without a background is not
            // found.
            if (new Rect(o, e.RenderSize).Contains(p))
                found.Add(e);
            foreach (var c in e.VisualChildren)
                Collect(p, c, found);
        }
    }
}

namespace System.Windows.Media.Imaging
{
    public sealed class BitmapImage : ImageSource
    {
        public BitmapImage()
        {
        }

        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
        }

        public Uri UriSource { get; set; }
    }
}

namespace System.Windows.Shapes
{
    using System.Windows.Media;

    public abstract class Shape : FrameworkElement
    {
        public static readonly DependencyProperty FillProperty = DependencyProperty.Register("Fill", typeof(Brush), typeof(Shape), null);
        public static readonly DependencyProperty StrokeProperty = DependencyProperty.Register("Stroke", typeof(Brush), typeof(Shape), null);
        public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register("StrokeThickness", typeof(double), typeof(Shape), new PropertyMetadata(1.0));

        public Brush Fill { get { return (Brush)GetValue(FillProperty); } set { SetValue(FillProperty, value); } }
        public Brush Stroke { get { return (Brush)GetValue(StrokeProperty); } set { SetValue(StrokeProperty, value); } }
        public double StrokeThickness { get { return (double)GetValue(StrokeThicknessProperty); } set { SetValue(StrokeThicknessProperty, value); } }

        protected override Size MeasureOverride(Size availableSize)
        {
            return new Size(0, 0);
        }
    }

    public sealed class Rectangle : Shape
    {
    }

    public sealed class Ellipse : Shape
    {
    }
}

namespace System.Windows.Media.Animation
{
    public enum ClockState { Active, Filling, Stopped }

    public struct RepeatBehavior
    {
        public static RepeatBehavior Forever
        {
            get { return new RepeatBehavior { HasCount = false, IsForever = true }; }
        }

        public RepeatBehavior(double count) : this()
        {
            Count = count;
            HasCount = true;
        }

        public double Count { get; private set; }
        public bool HasCount { get; private set; }
        public bool IsForever { get; private set; }
    }

    public abstract class Timeline : DependencyObject
    {
        /// <summary>
        /// An unset Duration here is a zero TimeSpan, while a Silverlight timeline's Duration
        /// defaults to Automatic.
        /// </summary>
        public Duration Duration { get; set; }
        public RepeatBehavior RepeatBehavior { get; set; }
    }

    public sealed class TimelineCollection : Collection<Timeline>
    {
    }

    public sealed class DoubleAnimation : Timeline
    {
        public double? From { get; set; }
        public double? To { get; set; }
    }

    [ContentProperty("Children")]
    public sealed class Storyboard : Timeline
    {
        public static readonly DependencyProperty TargetNameProperty =
            DependencyProperty.RegisterAttached("TargetName", typeof(string), typeof(Storyboard), null);
        public static readonly DependencyProperty TargetPropertyProperty =
            DependencyProperty.RegisterAttached("TargetProperty", typeof(PropertyPath), typeof(Storyboard), null);

        readonly TimelineCollection _children = new TimelineCollection();
        ClockState _state = ClockState.Stopped;

        public TimelineCollection Children { get { return _children; } }

        public void Begin()
        {
            // With no clock the state stays Active until Stop; in Silverlight a finite storyboard
            // moves on to Filling when its duration ends and raises Completed, an event this stub
            // does not have.
            _state = ClockState.Active;
        }

        public void Stop()
        {
            _state = ClockState.Stopped;
        }

        public ClockState GetCurrentState()
        {
            return _state;
        }
    }
}
