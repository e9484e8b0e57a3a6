using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    // Представление шоткатов в виде ViewModel
    internal class ShortcutVM : ViewModelBase
    {
        // ViewModel с данным сочетанием клавиш
        private readonly ShellCommandVM _shellCommand;
        
        //сочетание клавиш
        private KeyboardShortcut _shortcut;
        
        // флаг, определяющий, надо ли сделать данное представление шоткатов активным в UI
        private bool _isFocused;
        
        // флаг определяющий наличие за пределами данного представления шоткатов еще какой-либо команды, имеющей указанный в данном представлении шоткатов
        private bool? _thereIsAnotherCommandWithTheSameShortcut;

        //событие создания сочетания клавиш
        public event EventHandler Created;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="shellCommand">ViewModel с данным сочетанием клавиш</param>
        /// <param name="shortcut">Сочетание клавиш</param>
        public ShortcutVM(ShellCommandVM shellCommand, KeyboardShortcut shortcut = null)
        {
            if (shellCommand == null)
                throw new ArgumentNullException(nameof(shellCommand));

            _shellCommand = shellCommand;

            _shortcut = shortcut;
        }

        //сочетание клавиш клавиш
        public KeyboardShortcut Shortcut
        {
            get => _shortcut;

            set
            {
                // Assigning null removes this entry from the command and the service; on the empty
                // entry it does nothing.
                if (value == null)
                {
                    //если текущее значение существует, удаляем его
                    if (_shortcut != null)
                        _shellCommand.RemoveShortcut(this);

                    return;
                }

                if (_shortcut == value)
                    return;

                // While the command uses its default shortcuts, new assignments are ignored.
                if (_shellCommand.UseDefaultShortcuts)
                    return;

                //если текущее значение отсутствует, т.е. было пустое представление шоткатов
                if (_shortcut == null)
                {
                    // The first value given to the empty entry turns it into a real entry and
                    // causes Created to add a new blank row.
                    _shortcut = value;

                    _shortcut.ShellCommandId = _shellCommand.ShellCommand.Id;

                    RaiseCreated();
                }
                else
                {
                    var oldId = _shortcut.Id;

                    _shortcut = value;

                    // The previous Id is carried over, so the service treats this as a change to
                    // the same shortcut rather than an added one.
                    _shortcut.Id = oldId;

                    _shortcut.ShellCommandId = _shellCommand.ShellCommand.Id;
                }

                //обновляем список шоткатов
                _shellCommand.ShortcutService.AddCommandShortcut(_shortcut, false);

                _shellCommand.RefreshShortcutsInfo();

                RaisePropertyChanged(nameof(Background));
            }
        }

        // Фон строки в списке шоткатов - розовый, если ThereIsAnotherCommandWithTheSameShortcut == true
        public Brush Background
        {
            get
            {
                if (ThereIsAnotherCommandWithTheSameShortcut)
                    return IoC.RenderCache.SolidColorBrush(Colors.Pink);

                return IoC.RenderCache.SolidColorBrush(Colors.White);
            }
        }

        /// <summary>
        /// Свойство, определяющее наличие другой команды с таким же сочетанием клавиш
        /// </summary>
        public bool ThereIsAnotherCommandWithTheSameShortcut
        {
            get
            {
                // The conflict check runs lazily on first read; after that the cached value is
                // returned until CheckShortcut runs again.
                if (!_thereIsAnotherCommandWithTheSameShortcut.HasValue)
                    CheckShortcut();

                return _thereIsAnotherCommandWithTheSameShortcut.Value;
            }
        }

        // Проверить, назначено ли сочетание клавиш, указанное в данном ShortcutVM, какой-либо другой команде
        public bool CheckShortcut()
        {
            // Reset before the parallel loop; worker threads only ever set it to true, so their
            // concurrent writes cannot conflict.
            _thereIsAnotherCommandWithTheSameShortcut = false;
  
            var commands = _shellCommand.ParentVM.AllCommands.ToArray();
            // The service is read here from IoC.ShortcutService, not through the parent view
            // model.
            var shortcutService = IoC.ShortcutService;
            var currentCommandId = _shellCommand.ShellCommand.Id;

            var count = commands.Length;

            Parallel.For(0, count, i =>
            {
                var commandId = commands[i].Id;
                
                // The command's own shortcuts are skipped, so only other commands count as
                // conflicts.
                if (commandId == currentCommandId)
                    return;

                var shortcuts = shortcutService.CommandShortcuts(commandId).ToArray();

                var shortcutsCount = shortcuts.Length;

                for (var j = 0; j < shortcutsCount; j++)
                {
                    var shortcut = shortcuts[j];

                    if (shortcut.Equals(_shortcut))
                    {
                        _thereIsAnotherCommandWithTheSameShortcut = true;
                        // Leaves only the inner loop; the other commands in the parallel loop are
                        // still checked.
                        break;
                    }
                }
            });
            
            return _thereIsAnotherCommandWithTheSameShortcut.Value;
        }

        // Свойство, определяющее, надо ли сделать данное представление шоткатов активным в UI
        public bool IsFocused
        {
            get => _isFocused;

            set
            {
                if (_isFocused == value)
                    return;

                _isFocused = value;

                RaisePropertyChanged(nameof(IsFocused));
            }
        }

        #region Обработчики событий

        private void RaiseCreated()
        {
            Created?.Invoke(this, EventArgs.Empty);
        }

        #endregion Обработчики событий

        /// <summary>
        /// Метод возвращает строковое представление для этого сочетания клавиш
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Shortcut == null ? "" : Shortcut.ToString();
        }
    }
}
