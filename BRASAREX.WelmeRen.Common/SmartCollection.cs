using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Observable collection that can add many items with one Reset notification.
    /// </summary>
    public class SmartCollection<T> : ObservableCollection<T>
    {
        private bool _notificationIsSuspended;

        public void SuspendCollectionChangeNotification()
        {
            _notificationIsSuspended = true;
        }

        public void ResumeCollectionChangeNotification()
        {
            _notificationIsSuspended = false;
        }

        /// <summary>
        /// Tells the bindings that the whole collection changed.
        /// </summary>
        public void RaiseCollectionChangedEvent()
        {
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Adds the items silently, then resumes the notification and raises one Reset.
        /// </summary>
        public void AddRange(IEnumerable<T> items)
        {
            SuspendCollectionChangeNotification();
            foreach (var item in items)
                Add(item);
            ResumeCollectionChangeNotification();
            RaiseCollectionChangedEvent();
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (!_notificationIsSuspended)
                base.OnCollectionChanged(e);
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (!_notificationIsSuspended)
                base.OnPropertyChanged(e);
        }
    }
}
