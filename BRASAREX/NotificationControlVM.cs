/*
 * Keeps the on-screen notification list, newest first, in the single Default instance, which also
 * serves as the notification service. Notify trims the list to the cap before adding a short-lived
 * message. OfferActionCancellation adds a 20-second message whose action runs at timeout unless
 * cancelled. Each NotificationVM removes itself through RemoveNotification when deleted or timed
 * out. UpdateUI then lets the dispatcher finish pending work before the call returns.
 */
namespace BRASAREX
{
    using BRASAREX.WelmeRen.Common;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;


    internal class NotificationControlVM : ViewModelBase, INotificationService
    {
        public static readonly NotificationControlVM Default = new NotificationControlVM();


        /// <summary>
        /// A public field, so the cap can change at run time; only Notify trims against it.
        /// </summary>
        public int MaxOpenNotificationCount = 4;
        private readonly SmartCollection<NotificationVM> _notifications = new SmartCollection<NotificationVM>();


        private NotificationControlVM()
        {
        }


        /// <summary>
        /// Each read creates a new read-only wrapper over the same live collection.
        /// </summary>
        public ReadOnlyObservableCollection<NotificationVM> Notifications => new ReadOnlyObservableCollection<NotificationVM>(_notifications);


        public Guid Notify(string messageHeader, string messageBody)
        {
            if (messageHeader == null)
                throw new ArgumentNullException(nameof(messageHeader));
            if (messageBody == null)
                throw new ArgumentNullException(nameof(messageBody));

            // The oldest item sits at the end and is dropped first. Example: cap 4 with 4 items
            // removes one, then the insert brings the count back to 4. A cap of 0 or less empties
            // the list, and the Count > 0 test ends the loop.
            while (_notifications.Count >= MaxOpenNotificationCount && _notifications.Count > 0)
            {
                // A trimmed item's timer still fires later; RemoveNotification then no longer
                // finds it and does nothing.
                _notifications.RemoveAt(_notifications.Count - 1);
            }
            NotificationVM notificationVM = new NotificationVM(messageHeader, messageBody, this);

            _notifications.Insert(0, notificationVM);

            UpdateUI();

            return notificationVM.Id;
        }



        public Guid OfferActionCancellation(string messageHeader, string messageBody, Action action)
        {
            if (messageHeader == null)
                throw new ArgumentNullException(nameof(messageHeader));
            if (messageBody == null)
                throw new ArgumentNullException(nameof(messageBody));
            if (action == null)
                throw new ArgumentNullException(nameof(action));

            NotificationVM notificationVM = new NotificationVM(messageHeader, messageBody, this, 20_000, action);

            _notifications.Insert(0, notificationVM);

            UpdateUI();

            return notificationVM.Id;
        }




        private void UpdateUI()
        {
            if (Application.Current != null)
            {
                // Invoking an empty delegate at Background priority blocks until the dispatcher
                // has handled higher-priority work such as layout and rendering, so the change
                // appears at once.
                Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(delegate { }));
            }
        }





        /// <summary>
        /// Removal by id goes through CancelAfterAction, so any pending action is marked cancelled;
        /// unknown ids are ignored.
        /// </summary>
        public void RemoveNotification(Guid notificationId)
        {
            NotificationVM notificationVM = _notifications.FirstOrDefault(n => n.Id == notificationId);
            if (notificationVM != null)
            {
                notificationVM.CancelAfterAction();
            }
        }



        internal void RemoveNotification(NotificationVM notificationVM)
        {
            if (notificationVM == null)
                throw new ArgumentNullException(nameof(notificationVM));

            // A second removal of the same item, for example a delete click followed by the
            // timeout, changes nothing and skips the UI update.
            if (_notifications.Contains(notificationVM))
            {
                _notifications.Remove(notificationVM);

                UpdateUI();
            }
        }
    }
}
