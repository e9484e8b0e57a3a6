using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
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

        //поле сочетания клавиш, в котором была нажата предыдущая клавиша, и время её нажатия
        private ShortcutVM _lastShortcut;
        private DateTime _lastKeyDownTime;

        /// <summary>
        /// Нажатие клавиши в поле сочетания клавиш задаёт его: клавиша с нажатыми модификаторами, а клавиша,
        /// нажатая в том же поле вскоре после первой, становится второй клавишей сочетания; Backspace удаляет сочетание
        /// </summary>
        private void ShortcutKeyDown(object sender, KeyEventArgs e)
        {
            // Escape goes on to the window, which closes the form; a held key is not taken again.
            if (e.Key == Key.Escape || e.IsRepeat || !KeyboardShortcut.KeyIsValidForShortcutLetter(e.Key))
                return;

            e.Handled = true;
            var textBox = (TextBox)sender;
            var shortcutVM = (ShortcutVM)textBox.DataContext;
            var now = DateTime.Now;
            var firstKey = shortcutVM == _lastShortcut && (now - _lastKeyDownTime).TotalMilliseconds < KeyboardShortcut.CommandLetterMaxTimeDelta
                && shortcutVM.Shortcut?.SecondKey == null ? shortcutVM.Shortcut?.FirstKey : null;
            _lastShortcut = shortcutVM;
            _lastKeyDownTime = now;

            if (e.Key == Key.Back)
            {
                shortcutVM.Shortcut = null;
                return;
            }

            // Modifiers are read at the last key, as the shortcut service reads them.
            shortcutVM.Shortcut = new KeyboardShortcut
            {
                FirstKey = firstKey ?? e.Key,
                SecondKey = firstKey.HasValue ? e.Key : (Key?)null,
                HasAltModifier = Keyboard.Modifiers.HasFlag(ModifierKeys.Alt),
                HasControlModifier = Keyboard.Modifiers.HasFlag(ModifierKeys.Control),
                HasShiftModifier = Keyboard.Modifiers.HasFlag(ModifierKeys.Shift)
            };
            textBox.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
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
