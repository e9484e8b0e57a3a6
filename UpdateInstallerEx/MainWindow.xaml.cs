/*
 * Runs the installer's progress window. On construction it reads the command line, starts a
 * background update through UpdateInstallerTask, and strips the system menu from the window once
 * it has loaded. The task reports back on its worker thread. The callback hands the result to the
 * UI dispatcher, which closes the window on success, or on failure swaps the progress bar for a
 * close button and error text.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using NLog;

namespace UpdateInstallerEx
{
    /// <summary>
    /// Логика взаимодействия для MainWindow.xaml
    /// </summary>
    internal partial class MainWindow
    {
        /// <summary>
        /// GWL_STYLE selects the window style word read and written by GetWindowLong/SetWindowLong,
        /// and WS_SYSMENU is the style bit that shows the system menu and title-bar close box.
        /// </summary>
        private const int GWL_STYLE = -16;
        private const int WS_SYSMENU = 0x80000;

        [DllImport("user32.dll", SetLastError = true)]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        private readonly string[] _commandLineArgs;
        private UpdateInstallerTask _task;

        public MainWindow()
        {
            var logger = LogManager.GetCurrentClassLogger();
            logger.Info($"Запуск Rallatec Installer");

            InitializeComponent();

            // Index 0 holds the executable path, so the update file is argument 1 and the document
            // path is argument 2.
            _commandLineArgs = Environment.GetCommandLineArgs();

            try
            {
                InstallUpdate();

                // The window handle exists only after Loaded. Clearing WS_SYSMENU removes the
                // title-bar close box while the install runs.
                Loaded += delegate
                {
                    var hwnd = new WindowInteropHelper(this).Handle;
                    SetWindowLong(hwnd, GWL_STYLE, GetWindowLong(hwnd, GWL_STYLE) & ~WS_SYSMENU);
                };
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
        }

        private void InstallUpdate()
        {
            _task = new UpdateInstallerTask
            {
                DownloadedFileName = _commandLineArgs.Count() > 1 ? _commandLineArgs[1] : "",
                DocumentToOpenPath = _commandLineArgs.Count() > 2 ? _commandLineArgs[2] : ""
            };

            var logger = LogManager.GetCurrentClassLogger();

            logger.Info("Путь к файлу с обновлением " + _task.DownloadedFileName);
            logger.Info("Аргументы командной строки " + _task.DocumentToOpenPath);

            _task.InstallUpdate(result =>
            {
                logger.Info($"Если установка прошла успешно {result}");

                // This runs on the worker thread, so the 5-second pause before closing does not
                // freeze the window.
                if (result)
                    System.Threading.Thread.Sleep(5000);

                // The callback arrives on the install thread, and WPF elements may only be touched
                // on the dispatcher's thread.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    logger.Info($"Если установка прошла успешно {result}");

                    if (result)
                    {
                        Close();
                        return;
                    }

                    _btClose.Visibility = Visibility.Visible;
                    _pbMain.Visibility = Visibility.Hidden;

                    _tCalculationFailed.Visibility = Visibility.Visible;

                    // ErrorMessage stays null unless one of the task's handlers set it, so the
                    // detail text remains hidden otherwise.
                    if (!string.IsNullOrEmpty(_task.ErrorMessage))
                    {
                        _tErrorMessage.Visibility = Visibility.Visible;
                        _tErrorMessage.Text = _task.ErrorMessage;
                    }
                }));
            });
        }

        private void BtCloseClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
