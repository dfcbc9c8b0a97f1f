/*
 * Holds a pending count as a bindable value, raising PropertyChanged with the property name
 * whenever it is set.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.ComponentModel;

namespace PromptUI
{
    public class Infos : INotifyPropertyChanged
    {
        private int _pendingCount = 0;

        public int PendingCount
        {
            get { return _pendingCount; }
            set
            {
                // The event fires on every assignment, even when the new value equals the old one.
                _pendingCount = value;
                NotifyPropertyChanged("PendingCount");
            }
        }

        // Declare the event 
        public event PropertyChangedEventHandler PropertyChanged;

        // Raise the event 
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
