namespace BRASAREX.SchemaEditor
{
    using System.Collections.Generic;
    using System.Linq;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Модель представления вкладки "Правка"; одна на программу.
    /// </summary>
    internal class RibbonEditTabVM : ViewModelBase
    {
        private static RibbonEditTabVM _default;

        private EditSelectedObjectShellCommand _editSelectedObjectCommand;

        public static RibbonEditTabVM Default => _default ?? (_default = new RibbonEditTabVM());

        /// <summary>
        /// The operation and clipboard commands depend on the selection, so each is re-evaluated
        /// on every selection change.
        /// </summary>
        private RibbonEditTabVM()
        {
            IoC.Scene.SelectionChanged += (o, e) =>
            {
                foreach (var command in OperationCommands.Concat(ClipboardCommands))
                    command.RefreshCanExecute();
            };
        }

        /// <summary>
        /// Показ панели свойств выделенного объекта.
        /// </summary>
        public EditSelectedObjectShellCommand EditSelectedObjectCommand
            => _editSelectedObjectCommand ?? (_editSelectedObjectCommand = new EditSelectedObjectShellCommand());

        /// <summary>
        /// Добавление объектов по шаблонам, показываемым в интерфейсе.
        /// </summary>
        public IList<AddNodeShellCommand> AddNodeCommands =>
            IoC.Default.Get<INodeTemplateService>().Templates.Where(t => t.IsUIVisible).Select(t => new AddNodeShellCommand(t)).ToList();

        /// <summary>
        /// Добавление объектов на выработки по шаблонам.
        /// </summary>
        public IList<AddRibItemShellCommand> AddRibItemCommands =>
            IoC.Default.Get<IRibItemTemplateService>().Templates.Select(t => new AddRibItemShellCommand(t)).ToList();

        /// <summary>
        /// Построение и правка схемы.
        /// </summary>
        public IList<ShellCommandBase> OperationCommands { get; } = new ShellCommandBase[]
        {
            new AddRibShellCommand(), new AddMultipleRibsShellCommand(), new AddRibInnerNodeShellCommand(), new AddRefMarkShellCommand(),
            new SplitRibShellCommand(), new MergeSelectedRibsShellCommand(), new DeleteSelectedObjectsShellCommand(), new UndoLastCommandShellCommand()
        };

        /// <summary>
        /// Буфер обмена и выделение.
        /// </summary>
        public IList<ShellCommandBase> ClipboardCommands { get; } = new ShellCommandBase[]
        {
            new CutShellCommand(), new CopyShellCommand(), new PasteShellCommand(), new SelectAllShellCommand(),
            new InvertSelectionShellCommand(), new SelectSimilarObjectsShellCommand(), new FilterSelectedObjectsShellCommand()
        };

        /// <summary>
        /// Включает режим редактирования схемы, если он ещё не включён.
        /// </summary>
        public void TurnEditModeOn()
        {
            if (!IoC.Scene.HasDisplayModeEnabled(DisplayEditMode.ModeId))
                IoC.Scene.EnableDisplayMode(DisplayEditMode.ModeId);
        }
    }
}
