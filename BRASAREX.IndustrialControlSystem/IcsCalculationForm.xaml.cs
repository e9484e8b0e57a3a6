namespace BRASAREX.IndustrialControlSystem
{
    using System;
    using System.Windows;
    using System.Windows.Threading;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Логика взаимодействия для IcsCalculationForm.xaml.
    /// </summary>
    internal partial class IcsCalculationForm
    {
        /// <summary>
        /// Запустить расчет ПСПУ.
        /// </summary>
        /// <param name="iterationCount">Количество итераций расчета.</param>
        public IcsCalculationForm(int iterationCount)
        {
            if (iterationCount < 0)
                throw new ArgumentOutOfRangeException("iterationCount");

            InitializeComponent();

            // запуск расчёта после отрисовки формы
            EventHandler onActivated = null;
            // The handler unsubscribes itself, so the calculation starts only on the first
            // activation and not every time the window regains focus.
            onActivated = (o, e) =>
            {
                this.Activated -= onActivated;
                // Background priority lets the window finish rendering before the calculation,
                // which runs on the UI thread, blocks it.
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => Calculate(iterationCount)));
            };
            this.Activated += onActivated;
        }

        /// <summary>
        /// Дата и время начала расчета ПСПУ.
        /// </summary>
        private DateTime _calculationStartTime;

        /// <summary>
        /// Задача расчета ПСПУ.
        /// </summary>
        public IcsModelingTask Task { get; private set; }

        /// <summary>
        /// Расчет ПСПУ.
        /// </summary>
        /// <param name="iterationCount">Колличество итераций.</param>
        private void Calculate(int iterationCount)
        {
            Task = new IcsModelingTask();

            StartUpdating(iterationCount);

            // Run is synchronous on the UI thread. The progress callback is the only chance to
            // redraw the window and process the Cancel click.
            if (Task.Run(iterationCount, UpdateStatus))
            {
                // On success the dialog closes at once. On failure it stays open to show the
                // error, and the Cancel button becomes Close.
                DialogResult = true;
            }
            else
            {
                _pbMain.Visibility = Visibility.Collapsed;
                _tCalculationFailed.Visibility = Visibility.Visible;

                if (!string.IsNullOrEmpty(Task.ErrorMessage))
                {
                    _tErrorMessage.Visibility = Visibility.Visible;
                    _tErrorMessage.Text = Task.ErrorMessage;
                }

                _btCancel.Content = IoC.Language.Text(CommonUITextModule.CloseId);
            }
        }

        /// <summary>
        /// Запуск таймера обновления состояния расчёта.
        /// </summary>
        /// <param name="iterationCount">Количество итераций расчета.</param>
        private void StartUpdating(int iterationCount)
        {
            _calculationStartTime = DateTime.Now;
            _pbMain.Value = 0;
            _pbMain.Minimum = 0;
            // With zero iterations the progress bar range is 0..0.
            _pbMain.Maximum = iterationCount;
        }

        /// <summary>
        /// Обновление состояния расчётчика.
        /// </summary>
        private void UpdateStatus()
        {
            _pbMain.Value = Task.IterationIndex;
            _tElapsedTime.Text = $"{(int)(DateTime.Now - _calculationStartTime).TotalSeconds} с";
            _tIterationIndex.Text = Task.IterationIndex.ToString();

            // Pumps the dispatcher queue down to Background priority so the text and progress bar
            // repaint and input such as Cancel is handled during the long calculation.
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { }));
        }

        /// <summary>
        /// Обработка нажатия кнопки Cancel.
        /// </summary>
        /// <param name="sender">Объект, породивший событие.</param>
        /// <param name="e">Аргументы события.</param>
        private void BtCancelClick(object sender, RoutedEventArgs e)
        {
            // Task may still be null if the window is closed before the deferred calculation has
            // started.
            if (Task != null)
            {
                Task.CancelCalculation();
            }

            DialogResult = false;
        }
    }
}
