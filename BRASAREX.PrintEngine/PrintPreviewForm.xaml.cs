/*
 * Shows a print preview window sized to the desktop work area. The caller's drawing is copied into
 * a new visual and handed, with the job name, to a view model that becomes the window's
 * DataContext. If the print spooler check fails, no view model is created, and an error box in
 * English or Russian appears once the window has loaded. Escape closes the window, the mouse wheel
 * zooms through the view model's commands, and the minimize button is hidden once the native
 * window exists.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace BRASAREX.PrintEngine
{
    public partial class PrintPreviewForm : Window
    {
        public const string PrintServiceErrorEn = @"The print spooler service is not running. Please, try to start it manually from the Services utility inside the Administration folder of the control panel.";
        public const string PrintServiceErrorRu = @"Не запущен необходимый сервис 'Диспетчер печати'. Попробуйте запустить этот сервис вручную при помощи утилиты Службы в папке Администрирование панели управления.";

        public PrintPreviewForm(DrawingVisual visual, string jobName)
        {
            if (visual == null)
                throw new ArgumentNullException("visual");
            if (jobName == null)
                throw new ArgumentNullException("jobName");
            InitializeComponent();

            Width = SystemParameters.WorkArea.Width;
            Height = SystemParameters.WorkArea.Height;

            // Without a view model the window still opens, and the null-conditional calls in the
            // wheel handler then do nothing.
            if (PrintService.IsRunning())
            {
                ViewModel = new PrintPreviewFormVM(BuildGraphVisual(visual), jobName);
            }
            else
            {
                // The message box is deferred to Loaded, so it is shown only after the window
                // itself has been displayed.
                Loaded += delegate
                {
                    ShowPrintServiceError();
                };
            }

            SourceInitialized += delegate
            {
                // This runs on SourceInitialized because the native window handle first exists at
                // that point.
                ApplicationExtention.HideMinimizeButton(this);
            };


            KeyDown += delegate (object o, KeyEventArgs e)
            {
                if (e.Key == Key.Escape)
                {
                    e.Handled = true;
                    Close();
                }
            };
            PreviewMouseWheel += delegate (object o, MouseWheelEventArgs e)
            {
                // A positive delta, such as 120 from rolling the wheel away from the user, zooms
                // in; a zero or negative delta zooms out. The raw delta is passed as the command
                // parameter.
                if (e.Delta > 0)
                    ViewModel?.ZoomInCommand?.Execute(e.Delta);
                else
                    ViewModel?.ZoomOutCommand?.Execute(e.Delta);
            };
        }

        private void ShowPrintServiceError()
        {
            MessageBox.Show(
                IoC.LanguageIsEnglish ? PrintServiceErrorEn : PrintServiceErrorRu,
                IoC.LanguageIsEnglish ? "RallaTec" : "АэроСеть",
                MessageBoxButton.OK, MessageBoxImage.Error);
        }

        #region [Properties]
        public PrintPreviewFormVM ViewModel
        {
            // Returns null when DataContext is unset or holds another type, as happens when the
            // print service check failed.
            get { return DataContext as PrintPreviewFormVM; }
            set { DataContext = value; }
        }
        #endregion [Properties]

        #region [Private methods]
        private static DrawingVisual BuildGraphVisual(DrawingVisual visual)
        {
            if (visual == null)
                throw new ArgumentNullException("visual");

            DrawingVisual result = new DrawingVisual();
            // The drawing is committed to the result only when the using block disposes the
            // context.
            using (DrawingContext drawingContext = result.RenderOpen())
            {
                VisualBrush visualBrush = new VisualBrush(visual);
                // With no stretching and a rectangle equal to the source drawing's bounds, the
                // copy covers the same area as the original.
                visualBrush.Stretch = Stretch.None;
                drawingContext.DrawRectangle(visualBrush, null, visual.Drawing.Bounds);
            }
            return result;
        }

        // if ComboBox editable than it is necessary to add the next row or UpdateSource will not been invoked
        // https://stackoverflow.com/questions/500358/update-binding-as-you-type
        // https://stackoverflow.com/questions/976525/wpf-comboxitem-binding-source-updatesource-when-combox-lostfocus
        private void ScaleComboBoxKeyDown(object sender, KeyEventArgs e)
        {
            // Only Return commits the typed scale, and marking it handled stops the key from
            // bubbling further to the window's KeyDown handler.
            if (e.Key == Key.Return)
            {
                ((ComboBox)sender).GetBindingExpression(ComboBox.TextProperty).UpdateSource();
                e.Handled = true;
            }
        }
        #endregion [Private methods]

    }
}
