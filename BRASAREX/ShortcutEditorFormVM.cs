/*
 * Builds the shortcut editor's state from every IShellCommand resolved through IoC: a category
 * list, one ShellCommandVM per command of the selected category, and an optional text filter over
 * that list. Selecting a category always drops the filter and rebuilds the command views. Export,
 * import and restore-defaults act on the shared IKeyboardShortcutService and then re-read the
 * shortcuts of the listed commands. The constructor must fill _commands before the categories,
 * because categories are derived from _commands and picking the first category builds the command
 * list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Xml.Serialization;
using BRASAREX.WelmeRen.Common;
using Microsoft.Win32;
using Ninject;

namespace BRASAREX
{
    // ViewModel формы настройки сочетаний клавиш
    internal class ShortcutEditorFormVM : ViewModelBase
    {
        
        private ShellCommandCategoryVM _selectedCategory;
        
        private ShellCommandVM _selectedCommand;
        
        /// <summary>
        /// Set only by Filter with a non-empty value. While false, CommandIsFilterVisible ignores
        /// FilterValue, so typing text alone does not narrow the list.
        /// </summary>
        private bool _commandsAreFiltered;

        /// <summary>
        /// Resolved lazily by ShortcutService and reused by every ShellCommandVM and ShortcutVM
        /// through ParentVM.
        /// </summary>
        private IKeyboardShortcutService _shortcutService;

        private RelayCommand _filterCommand;
        private RelayCommand _exportShortcutsCommand;
        private RelayCommand _importShortcutsCommand;
        private RelayCommand _setDefaultShortcutsCommand;
        
        private RelayCommand _changeShortcutsTypeCommand;
        
        /// <summary>
        /// Flips UseDefaultShortcuts of the selected command. That setter stores the flag in the
        /// service, reloads the command's shortcuts and focuses the first row when defaults are
        /// turned off.
        /// </summary>
        public ICommand ChangeShortcutsTypeCommand =>
            _changeShortcutsTypeCommand ??
            (_changeShortcutsTypeCommand = new RelayCommand(args => ChangeShortcutsType()));

        
        // Команда поиска команд по подстроке - по имени команды и по имеющимся у нее сочетаниям клавиш
        public ICommand FilterCommand => 
            _filterCommand ?? (_filterCommand = new RelayCommand(args => Filter()));

        // Команда выгрузки сочетаний клавиш в файл
        public ICommand ExportShortcutsCommand => 
            _exportShortcutsCommand ?? (_exportShortcutsCommand = new RelayCommand(asrg => ExportShortcuts()));

        // Команда загрузки сочетаний клавиш из файла
        public ICommand ImportShortcutsCommand => 
            _importShortcutsCommand ?? (_importShortcutsCommand = new RelayCommand(args => ImportShortcuts()));
        
        // Команда установки сочетаний клавиш, предустановленных в сервисе IKeyboardShortcutService
        public ICommand SetDefaultShortcutsCommand => 
            _setDefaultShortcutsCommand ?? (_setDefaultShortcutsCommand = new RelayCommand(args => SetDefaultShortcuts()));

        // Список категорий команд
        private readonly List<ShellCommandCategoryVM> _commandCategories = new List<ShellCommandCategoryVM>();

        // Список команд, которые присутствуют в сервисе
        private readonly List<IShellCommand> _commands = new List<IShellCommand>();

        // Коллекция команд для выбраной категории
        private SmartCollection<ShellCommandVM> _selectedCategoryCommands =
            new SmartCollection<ShellCommandVM>();

        //значение фильтра комманд
        private string _filterValue = "";

        /// <summary>
        /// Конструктор
        /// </summary>
        public ShortcutEditorFormVM()
        {
            // Order matters: PopulateCommandCategories groups _commands and selects a category,
            // which builds the command list from _commands.
            PopulateShellCommands();
            PopulateCommandCategories();
        }

        // Получить IKeyboardShortcutService через IoC при первом обращении к свойству
        internal IKeyboardShortcutService ShortcutService => 
            _shortcutService ?? (_shortcutService = IoC.Default.Get<IKeyboardShortcutService>());

        public IEnumerable<ShellCommandCategoryVM> CommandCategories => _commandCategories;

        // Свойство выбранной категории команд, data binding к ComboBox.SelectedItem
        public ShellCommandCategoryVM SelectedCategory
        {
            get => _selectedCategory;

            set
            {
                // Re-selecting the same category keeps the current filter and the existing command
                // views instead of rebuilding them.
                if (_selectedCategory == value)
                    return;

                _selectedCategory = value;
                
                RaisePropertyChanged(nameof(SelectedCategory));

                // Resets the filter and rebuilds the command list for the new category. New
                // ShellCommandVMs are created, so the selection moves to the first command.
                ClearFilter();
            }
        }

        // Свойство, возвращающие ReadOnlyObservableCollection команд выбранной категории
        public ReadOnlyObservableCollection<ShellCommandVM> SelectedCategoryCommands =>
            new ReadOnlyObservableCollection<ShellCommandVM>(_selectedCategoryCommands);

        // Свойство выбранной в текущий момент команды
        public ShellCommandVM SelectedCommand
        {
            get => _selectedCommand;

            set
            {
                if (_selectedCommand == value)
                    return;

                _selectedCommand = value;
                
                RaisePropertyChanged(nameof(SelectedCommand));
            }
        }

        // Свойство с текущим фильтром строк
        public string FilterValue
        {
            get => _filterValue;
            set
            {
                if (_filterValue == value) return;
                
                _filterValue = value;

                // When the box is emptied after a filter was applied, the full list returns
                // without running FilterCommand. If the filter was never applied, nothing is
                // rebuilt.
                if (_commandsAreFiltered && string.IsNullOrEmpty(value))
                    ClearFilter();
                
                RaisePropertyChanged(nameof(FilterValue));
            }
        }

        // Свойство для доступа к коллекции команд - необходимо для реализации метода ShortcutVM.CheckShortcut
        public IList<IShellCommand> AllCommands => _commands;

        // Заполнить _commands всеми командами в системе
        private void PopulateShellCommands()
        {
            _commands.Clear();

            // Every registered IShellCommand is taken. Categories and shortcut-conflict checks in
            // ShortcutVM both work from this list.
            _commands.AddRange( IoC.Default.GetAll<IShellCommand>() );
        }

        // Заполнить _commandCategories всеми категориями команд
        private void PopulateCommandCategories()
        {
            _commandCategories.Clear();

            // The null-named category is inserted ahead of the sorted names, so it becomes the
            // initial selection.
            _commandCategories.Add(new ShellCommandCategoryVM(null));

            // Grouping yields each CategoryName once, sorted. For example, commands in "Edit",
            // "File" and "Edit" give "Edit" and "File" after the null entry.
            _commandCategories.AddRange
            (
                _commands
                .GroupBy(c => c.CategoryName)
                .Select(i => i.Key)
                .OrderBy(i => i)
                .Select(c => new ShellCommandCategoryVM(c))
            );

            // Goes through the SelectedCategory setter, whose ClearFilter call fills the command
            // list during construction.
            SelectedCategory = _commandCategories.FirstOrDefault();
        }
        
        // Проверка, видима ли команда по фильтру
        private bool CommandIsFilterVisible(ShellCommandVM commandVM)
        {
            if (!_commandsAreFiltered) return true;

            if (string.IsNullOrEmpty(FilterValue)) return true;

            // Both sides are lowercased, so matching ignores case. For example, filter "SAVE"
            // matches the display name "Save file".
            var filter = FilterValue.ToLower();

            return commandVM.DisplayName.ToLower().Contains(filter)
                   || commandVM.ShortcutsInfo.ToLower().Contains(filter);
        }

        // Создать ShellCommandVM для команд с данной категорией и заполнить ими _selectedCategoryCommands
        // Если фильтр применен, то команды отбираются методом CommandIsFilterVisible
        private void PopulateSelectedCategoryCommands()
        {
            // Cleared before the null check, so no selected category leaves an empty list.
            _selectedCategoryCommands.Clear();

            if (SelectedCategory == null) return;

            // ShellCommandVMs are built before filtering because the filter reads ShortcutsInfo,
            // which each view fills from the service in its constructor. The visible views are
            // then ordered by display name.
            _selectedCategoryCommands.AddRange
            (
                _commands
                .Where(c => SelectedCategory.ContainsCommand(c))
                .Select(c => new ShellCommandVM(c, this))
                .Where(c => CommandIsFilterVisible(c))
                .OrderBy(c => c.DisplayName)
            );

            // Selects the first listed command, or null when nothing matched.
            SelectedCommand = _selectedCategoryCommands.FirstOrDefault();
        }

        // Применить фильтр отбора команд в выбранной категории
        private void Filter()
        {
            // An empty filter is ignored here. Clearing happens through the FilterValue setter or
            // ClearFilter.
            if (string.IsNullOrEmpty(FilterValue)) return;

            _commandsAreFiltered = true;

            PopulateSelectedCategoryCommands();
        }

        // Очистить фильтр
        private void ClearFilter()
        {
            _commandsAreFiltered = false;

            // The flag is lowered first, so the FilterValue setter does not call ClearFilter
            // again. If the value is already empty, the setter returns at once.
            FilterValue = "";

            PopulateSelectedCategoryCommands();
        }

        // Выгрузить шоткаты, имеющиеся в сервисе, в файл
        private void ExportShortcuts()
        {
            var dlg =
                new SaveFileDialog
                {
                    AddExtension = true,
                    CheckPathExists = true,
                    DefaultExt = ".xml",
                    Filter = IoC.LanguageIsEnglish
                        ? "XML|*.xml|All files|*.*"
                        : "XML|*.xml|Все файлы|*.*",
                    FilterIndex = 0
                };

            // ShowDialog returns a nullable bool. Cancel or close gives false or null, and only
            // true proceeds.
            if (dlg.ShowDialog() != true)
                return;

            // The whole service is serialized before the file is opened, so a write failure leaves
            // the service untouched.
            var dataStr = XmlHelper.WriteToString(ShortcutService);

            var handled = ErrorHandler.TryExecuteFileAction
            (
                () => File.WriteAllText(dlg.FileName, dataStr)
            );

            // The success message appears only when TryExecuteFileAction returns true.
            if (handled)
            {
                var message = IoC.LanguageIsEnglish
                    ? "The shortcuts were successfully exported to the file."
                    : "Настройки сочетаний клавиш успешно экспортированы.";

                IoC.MessageBox.ShowMessage(message);
            }
        }

        // Обновляет представление шоткатов для всех команд в текущей категории
        private void RefreshCommandsShortcuts()
        {
            // Existing views reload their shortcuts from the service; they are not recreated, so
            // the filter is not re-evaluated against the new shortcut text.
            foreach (var shellCommand in _selectedCategoryCommands)
                shellCommand.PopulateShortcuts();
            
            // Raising SelectedCommand makes bindings to the selected command re-read it.
            RaisePropertyChanged(nameof(SelectedCommand));
        }

        // Загрузить шоткаты из файла, прочитать их в IKeyboardShortcutService и обновить ShortcutVM для всех видимых команд
        private void ImportShortcuts()
        {
            var dlg = new OpenFileDialog
            {
                AddExtension = true,
                CheckPathExists = true,
                DefaultExt = ".xml",
                Filter = IoC.LanguageIsEnglish
                    ? "XML|*.xml|All files|*.*"
                    : "XML|*.xml|Все файлы|*.*",
                FilterIndex = 0
            };

            if (dlg.ShowDialog() != true) return;
            
            var handled = ErrorHandler.TryExecuteFileAction
            (
                ()=>
                {
                    var xmlData = File.ReadAllText(dlg.FileName);

                    // The result of TryToReadFromString is not checked, so the success message
                    // depends only on the file action.
                    XmlHelper.TryToReadFromString(ShortcutService, xmlData);
                }
            );

            if (handled)
            {
                RefreshCommandsShortcuts();

                var message = IoC.LanguageIsEnglish
                    ? "The shortcuts were successfully imported from the file."
                    : "Настройки сочетаний клавиш успешно импортированы.";

                IoC.MessageBox.ShowMessage(message);
            }
        }

        // Установить шоткаты по умолчанию
        private void SetDefaultShortcuts()
        {
            var message = IoC.LanguageIsEnglish
                ? "After the default shortcuts are restored, all previously made user settings will be lost. Do you want to proceed?"
                : "В результате восстановления сочетаний клавиш по умолчанию будут утрачены все заданные ранее пользовательские сочетания клавиш. Продолжить?";

            // Only an explicit Yes restores defaults. Any other answer leaves user shortcuts
            // unchanged.
            if (IoC.MessageBox.ShowAskMessage(message, false) != MessageBoxResult.Yes)
                return;
            
            ShortcutService.SetDefaultShortcuts();
            
            RefreshCommandsShortcuts();
        }

        //переключение типа шоткатов - пользовательские/по умолчанию
        private void ChangeShortcutsType()
        {
            // With no command selected, the toggle does nothing.
            if (SelectedCommand == null) return;

            SelectedCommand.UseDefaultShortcuts = !SelectedCommand.UseDefaultShortcuts;
        }
    }
}
