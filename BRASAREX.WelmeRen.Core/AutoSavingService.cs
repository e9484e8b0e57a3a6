/*
 * On a SuspendableThread, waits the configured interval and checks whether the current data
 * provider can be auto-saved. If it can, it shows a cancellable notification on the UI thread, and
 * the notification's callback performs the save. The notification's id is kept in a field so that
 * a scene reload can withdraw the offer through CancelPendingSave, and DoSaving clears it once
 * saving has run. Suspend, Resume and Abort take the same lock as DoSaving, so they wait for a
 * save in progress; before Run has created the thread they do nothing.
 */
namespace BRASAREX.WelmeRen.Core
{
    using BRASAREX.WelmeRen.Common;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Security;
    using System.Threading;
    using System.Windows;

    /// <summary>
    /// This class is responsible for auto-saving the currently opened schema
    /// </summary>
    public class AutoSavingService : IAutosavingService
    {
        #region  Fields

        private SuspendableThread _thread;
        /// <summary>
        /// Id of the notification currently offering an auto-save; null when none is pending.
        /// </summary>
        private Guid? _currentlyDisplayedNotificationId;
        #endregion

        #region  Singleton initialization
        private AutoSavingService()
        {
        }

        private static AutoSavingService _default;

        public static AutoSavingService Default
        {
            get { return _default ?? (_default = new AutoSavingService()); }
        }
        #endregion

        /// <summary>
        /// Starts the autosaving service (must be one call only)
        /// </summary>
        public void Run()
        {
            // SaveCurrentSchema is the work action; how often the thread repeats it is left to
            // SuspendableThread.
            _thread = new SuspendableThread {WorkAction = SaveCurrentSchema};
            _thread.Start();

            // A reloaded scene withdraws any offer made for the previous scene's data provider.
            IoC.Scene.SceneReloaded += (o, e) => CancelPendingSave();

            Application.Current.Exit += (o, e) => _thread.Terminate();
        }

        /// <summary>
        /// Suspends the work of the current thread
        /// </summary>
        public void Suspend()
        {
            if (_thread != null)
            {
                // Shares the lock with DoSaving, so suspending waits until an in-progress save
                // finishes.
                lock (this)
                {
                    _thread.Suspend();
                }
            }
        }

        /// <summary>
        /// Resumes the work of the current thread
        /// </summary>
        public void Resume()
        {
            if (_thread != null)
            {
                lock (this)
                {
                    _thread.Resume();
                }
            }
        }

        /// <summary>
        /// Terminates the current thread
        /// </summary>
        public void Abort()
        {
            if (_thread != null)
            {
                lock (this)
                {
                    _thread.Abort();
                }
            }
        }

        /// <summary>
        /// Cancels the pending save operation of the current scene if is possible
        /// </summary>
        public void CancelPendingSave()
        {
            if (IoC.Notification == null)
            {
                return;
            }

            // Nothing to cancel when no offer is displayed or the last one has already been saved.
            if (!_currentlyDisplayedNotificationId.HasValue)
            {
                return;
            }

            // The removal is posted to the UI thread, where the notification was created.
            Application.Current.Dispatcher.BeginInvoke(new Action(
                () => IoC.Notification.RemoveNotification(_currentlyDisplayedNotificationId.Value)));
        }

        /// <summary>
        /// Saves the current schema if possible and delegate this action to UI thread
        /// </summary>
        private void SaveCurrentSchema()
        {
            // Waiting comes first, so the first attempt happens one full interval after start. The
            // interval is re-read on each call, so a changed SaveInterval takes effect on the next
            // wait.
            Thread.Sleep(AutoSavingOptions.Default.SaveInterval);

            if (Application.Current == null)
            {
                return;
            }

            var dataProvider = IoC.Shell.DataProvider;
            // Saves only providers that implement IAutoSaveProvider, report CanSaveScene and
            // already have a file name; the cast to IFileDataProvider requires such providers to
            // implement that interface too.
            if (dataProvider == null || !(dataProvider is IAutoSaveProvider) ||
                !dataProvider.CanSaveScene || String.IsNullOrEmpty(((IFileDataProvider)dataProvider).FileName))
            {
                return;
            }

            if (IoC.Notification == null)
            {
                return;
            }

            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                var title = IoC.LanguageIsEnglish ? "Autosave" : "Автосохранение";
                var message = IoC.LanguageIsEnglish
                    ? "The current schema is about to be autosaved."
                    : "Текущая сеть будет автоматически сохранена в файл.";

                // The returned id lets CancelPendingSave remove this offer; the callback saves the
                // provider captured at this point.
                _currentlyDisplayedNotificationId = IoC.Notification.OfferActionCancellation(title, message,
                    () => DoSaving((IAutoSaveProvider)dataProvider));
            }));
        }

        /// <summary>
        /// Re-checks the file name, which may have been cleared since the offer, then saves under
        /// the shared lock. Access and security failures are swallowed here; other exceptions
        /// propagate. Clearing the id afterwards makes a later CancelPendingSave a no-op.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed. Suppression is OK here.")]
        private void DoSaving(IAutoSaveProvider dataProvider)
        {
            if (String.IsNullOrEmpty(((IFileDataProvider)dataProvider).FileName))
            {
                return;
            }

            lock (this)
            {
                try
                {
                    dataProvider.AutoSave();
                }
                catch (UnauthorizedAccessException)
                {
                    // Do nothing here
                }
                catch (SecurityException)
                {
                    // Do nothing here
                }

                _currentlyDisplayedNotificationId = null;
            }
        }
    }
}
