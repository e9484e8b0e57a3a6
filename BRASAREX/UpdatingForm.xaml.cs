using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;
using InstallerUpdateRallatec.Enums;

namespace BRASAREX
{

    internal partial class UpdatingForm
    {
        /// <summary> Версия скачиваемого ПО </summary>
        private readonly string _packageVersion;

        /// <summary> Серия скачиваемого ПО </summary>
        private readonly int _packageTypeCode;

        /// <summary>
        /// Background poller that pushes progress, elapsed time and size to the window once a
        /// second until StopUpdating.
        /// </summary>
        private Thread _updateThread;

        /// <summary> Стартовое время обновления </summary>
        private DateTime _downloadingStartTime;

        /// <summary> Возвращает задачу обновления </summary>
        public UpdateDownloadingTask DownloadingTask { get; private set; }

        /// <summary>
        /// The stream and version must not be null; the type code is not checked, and a value
        /// outside Stable, Beta or Alpha leaves the channel line blank.
        /// </summary>
        public UpdatingForm(StreamWithProgress inputStream, string packageVersion, int packageTypeCode)
        {
            if (inputStream == null)
            {
                throw new ArgumentNullException("inputStream");
            }

            if (packageVersion == null)
            {
                throw new ArgumentNullException("packageVersion");
            }

            InitializeComponent();

            DownloadingTask = new UpdateDownloadingTask(inputStream);
            _packageVersion = packageVersion;
            _packageTypeCode = packageTypeCode;
            // Downloading starts from the constructor, so progress polling is already running
            // before the window is shown.
            Download();
        }

        /// <summary> путь к скачанному файлу обновления </summary>
        public string DownloadedFileName
        {
            get { return DownloadingTask.DownloadedFileName; }
        }

        /// <summary> Загружается обновление, если результат загрузки успешный дилогое окно закрывается
        ///  иначе вывод сообщения об ошибке </summary>
        private void Download()
        {
            StartUpdating();

            // The callback receives true on success; on failure the dialog stays open and shows
            // the error so the user can read it.
            DownloadingTask.Download(
                result =>
                {
                    if (result)
                    {
                        // The poller is stopped before the dialog result is set, so no queued
                        // update touches a closing window.
                        StopUpdating();
                        // Setting DialogResult on a window that is not open throws, so the result
                        // is set only while this form is still open.
                        if (UIHelpers.IsWindowOpen<Window>(Name))
                        {
                            DialogResult = true;
                        }
                        return;
                    }

                    StopUpdating();
                    // On failure the progress bar gives way to the failure text, and the cancel
                    // button turns into a close button.
                    _pbMain.Visibility = Visibility.Collapsed;
                    _tCalculationFailed.Visibility = Visibility.Visible;
                    if (!string.IsNullOrEmpty(DownloadingTask.ErrorMessage))
                    {
                        _tErrorMessage.Visibility = Visibility.Visible;
                        _tErrorMessage.Text = DownloadingTask.ErrorMessage;
                    }

                    _btCancel.Content = IoC.Language.Text(CommonUITextModule.CloseId);
                });
        }

        /// <summary> Обновление состояния скачивания </summary>
        private void StartUpdating()
        {
            // Local time is used only for the difference shown as elapsed seconds.
            _downloadingStartTime = DateTime.Now; // время старта обновления
            // изменение состояния окна
            _updateThread
                = new Thread(UpdateStatus);
            _updateThread.Start();
        }

        /// <summary>
        /// Runs on its own thread and touches controls only through the dispatcher; it returns once
        /// the application is gone, otherwise it ends when StopUpdating drops it.
        /// </summary>
        private void UpdateStatus()
        {
            while (_updateThread == Thread.CurrentThread)
            {
                if (Application.Current == null)
                {
                    return;
                }
                Application.Current.Dispatcher.BeginInvoke(
                    new Action(() =>
                    {
                        _pbMain.Value = DownloadingTask.Stream.ProgressInPercents();

                        _tElapsedTime.Text = string.Format(
                            "{0} {1}",
                            (int)(DateTime.Now - _downloadingStartTime).TotalSeconds,
                            IoC.Language.Text(CommonUITextModule.SecondUnitId));
                        // Bytes divided by 1048576 and rounded to one decimal, e.g. 5767168 bytes
                        // shows as 5.5.
                        double downloadedStreamInMegabytes =
                        Math.Round(((double)DownloadingTask.Stream.BytesRead / 1048576), 1);
                        _tDownloadedBytes.Text = string.Format(
                            "{0} {1}",
                            downloadedStreamInMegabytes,
                            IoC.Language.Text(UpdatingFormTextModule.MegabyteId));
                        // Version and channel never change, but they are rewritten on every tick
                        // along with the progress.
                        _tPackageDate.Text = _packageVersion;
                        switch (_packageTypeCode)
                        {
                            case (int)PackageTypeCodes.Stable:
                                _tPackageType.Text = IoC.Language.Text(AboutWindowTextModule.StableVersionId);
                                break;
                            case (int)PackageTypeCodes.Beta:
                                _tPackageType.Text = IoC.Language.Text(AboutWindowTextModule.BetaVersionId);
                                break;
                            case (int)PackageTypeCodes.Alpha:
                                _tPackageType.Text = IoC.Language.Text(AboutWindowTextModule.AlphaVersionId);
                                break;
                        }
                    }), null);
                // One update per second; the elapsed time is cut to whole seconds, so it advances
                // by one per tick.
                Thread.Sleep(1000);
            }
        }

        private void StopUpdating()
        {
            // The status loop ends once it is no longer the current update thread (Thread.Abort throws on this runtime).
            _updateThread = null;
        }

        private void BtCancelClick(object sender, RoutedEventArgs e)
        {
            // Cancel the download first so the completion callback does not treat it as a finished
            // download, then stop the poller and close.
            DownloadingTask.CancelDownloading();
            StopUpdating();
            Close();
        }

        private void UpdatingProgressFormClosing(object sender, CancelEventArgs e)
        {
            // Closing by the window frame also cancels a running download, so it does not go on
            // without a dialog.
            if (DownloadingTask.IsDownloading)
            {
                DownloadingTask.CancelDownloading();
            }
            StopUpdating();
        }

        private void UpdatingProgressFormKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                // Escape behaves exactly like the cancel button; the event args are not used
                // there.
                BtCancelClick(this, null);
            }
        }
    }
}
