using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    /// <summary>
    /// Класс формы редактора сочетаний клавиш
    /// </summary>
    public partial class ShortcutEditorForm
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public ShortcutEditorForm()
        {
            //загружаем компоненты формы
            InitializeComponent();
            
            // Restores the saved window size from settings; a failure in reading is handled by
            // ErrorHandler instead of stopping the window from opening.
            ErrorHandler.TrySaveSettings(()=> 
            {
                var settings = Properties.Settings.Default;
            
                Width = settings.ShortcutEditorFormWidth;
                Height = settings.ShortcutEditorFormHeight;
            });
            
            //модель представления формы
            DataContext = new ShortcutEditorFormVM();

            //устанавливаем фокус на поле фильтра команд
            _tbFilterValue.Focus();
        }

        /// <summary>
        /// Метод, вызываемый перед закрытием формы
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WindowClosing(object sender, CancelEventArgs e)
        {
            // The current size is saved on every close, including a close by Escape, so the next
            // opening uses it.
            ErrorHandler.TrySaveSettings(()=>
            {
                var settings = Properties.Settings.Default;
                
                settings.ShortcutEditorFormWidth = Width;
                settings.ShortcutEditorFormHeight = Height;
                settings.Save();
            });
        }

        /// <summary>
        /// Обработчик нажатия клавиши
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WindowKeyDown(object sender, KeyEventArgs e)
        {
            //если нажата клавиша Escape, закрываем форму
            if (e.Key == Key.Escape)
            {
                // The key is marked as handled before closing so that Escape does not reach any
                // other handler.
                e.Handled = true;

                Close();
            }
        }
    }
}
