/*
 * Models one notification: header, body, local creation time and an optional action to run when it
 * expires. A one-shot timer fires after lifeDuration milliseconds. Its callback moves to the UI
 * dispatcher, removes the item from its parent, then runs the action unless it was cancelled. The
 * delete command removes the item early; the cancel command marks the action cancelled and then
 * removes the item.
 */
namespace BRASAREX
{
    using BRASAREX.WelmeRen.Common;
    using System;
    using System.Threading;
    using System.Windows;
    using System.Windows.Input;


    internal class NotificationVM : ViewModelBase
    {
        public const int NotificationLifeDuration = 3000;


        private Guid _id;
        private Timer _timer;
        private NotificationControlVM _parentVM;
        private Action _afterAction;
        private bool _afterActionIsCancelled;
        private RelayCommand _deleteCommand;
        private RelayCommand _cancelAfterActionCommand;




        /// <summary>
        /// lifeDuration is in milliseconds; 0 fires almost at once, and a negative value throws.
        /// </summary>
        public NotificationVM(string messageHeader, string messageBody, NotificationControlVM parentVM, int lifeDuration = NotificationLifeDuration, Action afterAction = null)
        {
            if (messageHeader == null)
                throw new ArgumentNullException(nameof(messageHeader));
            if (messageBody == null)
                throw new ArgumentNullException(nameof(messageBody));
            if (parentVM == null)
                throw new ArgumentNullException(nameof(parentVM));
            if (lifeDuration < 0)
                throw new ArgumentOutOfRangeException(nameof(lifeDuration));


            _id = Guid.NewGuid();
            _parentVM = parentVM;
            MessageHeader = messageHeader;
            MessageBody = messageBody;
            TimeStr = DateTime.Now.ToString("HH:mm:ss");
            _afterAction = afterAction;


            // A period of -1 makes the timer fire once. The field keeps a reference to it so the
            // timer is not collected before it fires.
            _timer = new Timer(o => OnNotificationTimeOut(), null, lifeDuration, -1);
        }






        public Guid Id => _id;

        public string MessageHeader { get; private set; }

        public string MessageBody { get; private set; }

        public string TimeStr { get; private set; }



        public ICommand DeleteCommand
        {
            get
            {
                if (_deleteCommand == null)
                {
                    _deleteCommand = new RelayCommand(args =>
                    {
                        Delete();
                    });
                }
                return _deleteCommand;
            }
        }


        private void Delete()
        {
            _parentVM.RemoveNotification(this);
        }



        public ICommand CancelAfterActionCommand
        {
            get
            {
                if (_cancelAfterActionCommand == null)
                {
                    _cancelAfterActionCommand = new RelayCommand(args =>
                    {
                        CancelAfterAction();
                    });
                }
                return _cancelAfterActionCommand;
            }
        }


        /// <summary>
        /// The cancel button shows only on notifications created with an action.
        /// </summary>
        public Visibility CancelAfterActionCommandVisibility =>
            _afterAction == null ? Visibility.Collapsed : Visibility.Visible;



        /// <summary>
        /// The flag is set before Delete, so the later timeout callback skips the action.
        /// DeleteCommand alone leaves the flag false, so the action still runs at timeout.
        /// </summary>
        public void CancelAfterAction()
        {
            _afterActionIsCancelled = true;
            Delete();
        }



        private void OnNotificationTimeOut()
        {
            // Without a current Application the timeout does nothing: the item stays in the list
            // and the action never runs.
            if (Application.Current != null)
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    Delete();

                    // The action runs on the UI thread, after the item is removed.
                    if (_afterAction != null && !_afterActionIsCancelled)
                        _afterAction();

                }));
            }
        }
    }
}
