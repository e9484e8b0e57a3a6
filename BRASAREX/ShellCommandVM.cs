using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    // Представление команды в виде ViewModel
    // Сами команды реализованы в виде синглетонов (т.е. по одному экземпляру на каждую команду в системе), а это представление команды - по одному для каждой команды в списке
    internal class ShellCommandVM : ViewModelBase
    {
        // сочетания клавиш для команды, получаемые из KeyboardShortcutService
        private readonly SmartCollection<ShortcutVM> _shortcuts = new SmartCollection<ShortcutVM>();

        // Конструктор
        public ShellCommandVM(IShellCommand shellCommand, ShortcutEditorFormVM parentVM)
        {
            // The null checks run before anything else because PopulateShortcuts, called last,
            // reads both ShellCommand and ParentVM.ShortcutService.
            if (shellCommand == null)
                throw new ArgumentNullException(nameof(shellCommand));

            if (parentVM == null)
                throw new ArgumentNullException(nameof(parentVM));

            ShellCommand = shellCommand;

            ParentVM = parentVM;

            // Shortcuts are loaded only after ShellCommand and ParentVM are assigned, since
            // reading them needs both.
            PopulateShortcuts();
        }

        // Команда, соответствующая данному представлению
        public IShellCommand ShellCommand { get; private set; }

        // ViewModel формы настройки команд
        public ShortcutEditorFormVM ParentVM { get; private set; }

        // Наименование команды
        public string DisplayName => ShellCommand.DisplayName;

        // Информация о сочетаниях клавиш для команды - несколько сочетаний клавиш, разделенных пробелами - для отображения пользователю
        public string ShortcutsInfo
        {
            get
            {
                var result = new StringBuilder();

                // Shortcuts are joined with single spaces; the empty entry contributes "" through
                // ShortcutVM.ToString, so the result can end in one trailing space.
                foreach (var shortcut in _shortcuts)
                {
                    if (result.Length > 0)
                        result.Append(" ");

                    result.Append(shortcut);
                }

                return result.ToString();
            }
        }

        // Обновить информацию о сочетаниях клавиш во вьюмодели команды
        internal void RefreshShortcutsInfo()
        {
            CheckShortcuts();

            RaisePropertyChanged(nameof(ShortcutsInfo));
        }

        // ReadonlyObservableCollection с сочетаниями клавиш данной команды для привязки к UI
        public ReadOnlyObservableCollection<ShortcutVM> Shortcuts =>
            new ReadOnlyObservableCollection<ShortcutVM>(_shortcuts);

        // Прочитать сочетания клавиш команды из сервиса Shortcuts и добавить их в текущий список
        internal void PopulateShortcuts()
        {
            // The list is rebuilt from the service each time, so any ShortcutVM held from an
            // earlier call is dropped here.
            _shortcuts.Clear();

            _shortcuts.AddRange
            (
                ParentVM
                .ShortcutService
                .CommandShortcuts(ShellCommand.Id)
                .Select(s => new ShortcutVM(this, s))
            );

            // There is always exactly one empty entry at the end, which the user types into to
            // create a new shortcut.
            AddEmptyShortcut();

            // Conflict flags are rechecked here, since the service contents may have changed since
            // the last check.
            RefreshShortcutsInfo();
        }
        
        // Добавить пустое шоткатное представление - для ввода нового шоткатного представления
        private void AddEmptyShortcut()
        {
            var shortcut = new ShortcutVM(this);

            // When the empty entry receives its first shortcut it raises Created, and a fresh
            // empty entry is appended, so one blank row always stays at the end.
            shortcut.Created += (o, e) => 
            { 
                AddEmptyShortcut(); 
            };

            _shortcuts.Add(shortcut);
        }
        
        // Удалить сочетание клавиш из списка
        internal void RemoveShortcut(ShortcutVM shortcutVM)
        {
            if(shortcutVM == null)
                throw new ArgumentNullException(nameof(shortcutVM));

            // The empty entry has no shortcut, so only entries that actually hold one are removed
            // from the service.
            if(shortcutVM.Shortcut != null)
                ShortcutService.RemoveCommandShortcut(shortcutVM.Shortcut);

            // The Contains check makes a repeated removal of the same entry a no-op instead of an
            // error.
            if(_shortcuts.Contains(shortcutVM))
                _shortcuts.Remove(shortcutVM);

            RefreshShortcutsInfo();
        }

        // Использовать сочетания клавиш по умолчанию
        public bool UseDefaultShortcuts
        {
            get
            {
                return ParentVM.ShortcutService.CommandHasDefaultShortcuts(ShellCommand.Id);
            }
            
            set
            {
                // The flag is written to the service first, so the PopulateShortcuts call below
                // reads the switched set.
                ParentVM.ShortcutService.SetCommandHasDefaultShortcuts(ShellCommand.Id, value);

                RaisePropertyChanged(nameof(UseDefaultShortcuts));
                // ShortcutListVisibility is derived from UseDefaultShortcuts, so it is raised
                // together with it.
                RaisePropertyChanged(nameof(ShortcutListVisibility));

                PopulateShortcuts();

                CheckShortcuts();

                // Focus moves to the first entry only when switching to user shortcuts, because
                // the list is collapsed while defaults are in use.
                if(!value)
                    FocusFirstShortcut();
            }
        }

        // Проверить каждое сочетание клавиш команды на совпадение с сочетаниями клавиш других команд
        private void CheckShortcuts()
        {
            // Every entry is rechecked, including the empty one, which is compared with a null
            // shortcut.
            _shortcuts.ToList().ForEach(s => s.CheckShortcut());

            RaisePropertyChanged(nameof(ShortcutsInfoColor));
        }

        // Цвет поля отображения информации о сочетаниях клавиш для виджета Shortcuts
        public Brush ShortcutsInfoColor
        {
            get
            {
                // The text turns dark red if any single entry conflicts with another command.
                if (!_shortcuts.Any(s => s.ThereIsAnotherCommandWithTheSameShortcut))
                    return IoC.RenderCache.SolidColorBrush(Colors.Black);

                return IoC.RenderCache.SolidColorBrush(Colors.DarkRed);
            }
        }

        // Метод дает IsFocused первому шоткатному представлению - после выключения у команды чекбокса UseDefaultShortcuts
        public void FocusFirstShortcut()
        {
            var firstShortcut = _shortcuts.FirstOrDefault();

            // After PopulateShortcuts the list always holds at least the empty entry; the null
            // check only guards against an empty list.
            if (firstShortcut == null) return;

            firstShortcut.IsFocused = true;
        }

        // Видимость списка сочетаний клавиш, зависит от типа сочетания - является пользовательским или дефолтным
        public Visibility ShortcutListVisibility => UseDefaultShortcuts ? Visibility.Collapsed : Visibility.Visible;

        // KeyboardShortcutService из родительской VM
        public IKeyboardShortcutService ShortcutService => ParentVM.ShortcutService;
    }
}
