// Stand-in for Silverlight 5: routed events and the mouse and key event arguments.
using System.Collections;
using System.Collections.Generic;

namespace System.Windows
{
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public sealed class RoutedEvent
    {
        internal RoutedEvent(string name)
        {
            Name = name;
        }
        internal string Name { get; private set; }
    }

    public class RoutedEventArgs : EventArgs
    {
        public object OriginalSource { get; internal set; }
    }

}

namespace System.Windows.Input
{
    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);
    public delegate void KeyEventHandler(object sender, KeyEventArgs e);

    /// <summary>
    /// Only the keys up to Delete, plus Unknown, are defined here; Silverlight's Key also has
    /// digits, letters, numeric pad and function keys, and keeps these same values for the ones
    /// shown.
    /// </summary>
    public enum Key
    {
        None = 0, Back = 1, Tab = 2, Enter = 3, Shift = 4, Ctrl = 5, Alt = 6, CapsLock = 7, Escape = 8,
        Space = 9, PageUp = 10, PageDown = 11, End = 12, Home = 13, Left = 14, Up = 15, Right = 16,
        Down = 17, Insert = 18, Delete = 19, Unknown = 255
    }

    public class MouseEventArgs : RoutedEventArgs
    {
        /// <summary>Where the pointer is, in the root's coordinates.</summary>
        internal Point Position;

        public Point GetPosition(UIElement relativeTo)
        {
            if (relativeTo == null)
                return Position;
            var origin = relativeTo.RootOffset();
            return new Point(Position.X - origin.X, Position.Y - origin.Y);
        }
    }

    public class MouseButtonEventArgs : MouseEventArgs
    {
        public bool Handled { get; set; }
    }

    public class KeyEventArgs : RoutedEventArgs
    {
        public bool Handled { get; set; }
        public Key Key { get; internal set; }
    }
}

namespace System.Windows.Controls
{
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class SelectionChangedEventArgs : RoutedEventArgs
    {
        public SelectionChangedEventArgs(IList removedItems, IList addedItems)
        {
            RemovedItems = removedItems;
            AddedItems = addedItems;
        }
        public IList AddedItems { get; private set; }
        public IList RemovedItems { get; private set; }
    }
}
