/*
 * Lazily created single model behind the table ribbon tab. It builds the row and column, alignment
 * and border shell commands once, collects every ITableTemplate from the container and wraps
 * applying a template in a relay command. A handler on the scene's SelectionChanged, added once in
 * the constructor, refreshes CanExecute of all those commands. The same handler rereads the
 * selected cell's borders, whose flags feed the checkmarks of the border menu.
 */
namespace BRASAREX.Table
{
    using System.Linq;
    using BRASAREX.WelmeRen.Common;
    using Ninject;

    /// <summary>
    /// Модель вкладки таблицы: команды строк, столбцов, выравнивания и границ, шаблоны таблиц и
    /// границы выбранной ячейки для меню границ.
    /// </summary>
    internal class TableRibbonTabVM : ViewModelBase
    {
        private static TableRibbonTabVM _default;

        private bool _cellBorderMenuIsOpen;

        private CellBorders _selectedCellBorders;

        private TableRibbonTabVM()
        {
            RowAndColumnCommands = new TableShellCommand[]
                {
                    new AddRowToTableFromAboveShellCommand(),
                    new AddRowToTableFromBelowShellCommand(),
                    new AddColumnToTableOnTheLeftShellCommand(),
                    new AddColumnToTableOnTheRightShellCommand(),
                    new RemoveRowFromTableShellCommand(),
                    new RemoveColumnFromTableShellCommand()
                };
            AlignmentCommands = new TableShellCommand[]
                {
                    new SetCellTextTopLeftShellCommand(),
                    new SetCellTextTopCenterShellCommand(),
                    new SetCellTextTopRightShellCommand(),
                    new SetCellTextCenterLeftShellCommand(),
                    new SetCellTextCenterCenterShellCommand(),
                    new SetCellTextCenterRightShellCommand(),
                    new SetCellTextBottomLeftShellCommand(),
                    new SetCellTextBottomCenterShellCommand(),
                    new SetCellTextBottomRightShellCommand()
                };
            BorderCommands = new TableShellCommand[]
                {
                    new SetCellHasAllBordersShellCommand(),
                    new SetCellHasNoBorderShellCommand(),
                    new ChangeCellHasLeftBorderShellCommand(),
                    new ChangeCellHasTopBorderShellCommand(),
                    new ChangeCellHasRightBorderShellCommand(),
                    new ChangeCellHasBottomBorderShellCommand()
                };
            // Read once at construction, so the list never changes afterwards.
            Templates = IoC.Default.GetAll<ITableTemplate>().ToArray();
            // CanExecute is true only while a table is selected. The parameter is cast to
            // ITableTemplate, so it must be a template.
            ApplyTemplateCommand = new RelayCommand(
                p => SelectedTable() != null,
                p =>
                    {
                        var command = new ApplyTableTemplateCommand(SelectedTable(), (ITableTemplate)p);
                        // The table is looked up again at execution rather than taken from the
                        // CanExecute check. The command is executed first and registered
                        // afterwards.
                        command.Execute();
                        command.Register();
                    });

            IoC.Scene.SelectionChanged += (o, e) =>
                {
                    foreach (var command in RowAndColumnCommands.Concat(AlignmentCommands).Concat(BorderCommands))
                    {
                        command.RefreshCanExecute();
                    }

                    ApplyTemplateCommand.RefreshCanExecute();
                    // Rereading the borders here keeps the menu checkmarks in step with the cell
                    // selected in the new selection.
                    RefreshSelectedCellBorders();
                };
        }

        /// <summary>
        /// Created on first access and then kept. The constructor is private, so this is the only
        /// instance and the selection handler is subscribed only once.
        /// </summary>
        public static TableRibbonTabVM Default => _default ?? (_default = new TableRibbonTabVM());

        public TableShellCommand[] RowAndColumnCommands { get; private set; }

        public TableShellCommand[] AlignmentCommands { get; private set; }

        /// <summary>
        /// Команды меню границ: все, никаких, затем левая, верхняя, правая и нижняя.
        /// </summary>
        public TableShellCommand[] BorderCommands { get; private set; }

        public ITableTemplate[] Templates { get; private set; }

        /// <summary>
        /// Применяет шаблон, переданный параметром, к выбранной таблице.
        /// </summary>
        public RelayCommand ApplyTemplateCommand { get; private set; }

        /// <summary>
        /// Открыто ли меню границ ячейки.
        /// </summary>
        public bool CellBorderMenuIsOpen
        {
            get { return _cellBorderMenuIsOpen; }
            set
            {
                // The change event is raised on every set, even when the value is unchanged.
                _cellBorderMenuIsOpen = value;
                RaisePropertyChanged(nameof(CellBorderMenuIsOpen));
            }
        }

        /// <summary>
        /// Each flag tests one bit of the cached borders. For example, Left | Top makes
        /// HasLeftBorder and HasTopBorder true and the other two false.
        /// </summary>
        public bool HasLeftBorder => _selectedCellBorders.HasFlag(CellBorders.Left);

        public bool HasTopBorder => _selectedCellBorders.HasFlag(CellBorders.Top);

        public bool HasRightBorder => _selectedCellBorders.HasFlag(CellBorders.Right);

        public bool HasBottomBorder => _selectedCellBorders.HasFlag(CellBorders.Bottom);

        /// <summary>
        /// Перечитывает границы выбранной ячейки выбранной таблицы.
        /// </summary>
        public void RefreshSelectedCellBorders()
        {
            // Each step can yield null: no selected table, a template that is not a SceneTable, or
            // no selected cell. All three cases end as CellBorders.None, so every flag reads
            // false.
            var cell = (SelectedTable()?.Template as SceneTable)?.SelectedCellProperties();

            _selectedCellBorders = cell?.Borders ?? CellBorders.None;
            // All four flags are announced because any of them may differ with the new borders.
            RaisePropertyChanged(nameof(HasLeftBorder));
            RaisePropertyChanged(nameof(HasTopBorder));
            RaisePropertyChanged(nameof(HasRightBorder));
            RaisePropertyChanged(nameof(HasBottomBorder));
        }

        private static INode SelectedTable()
        {
            // Returns the first selected node with the table item code, or null when there is
            // none. With several tables selected, only the first one is edited.
            return IoC.Scene.SelectedObjects.OfType<INode>().FirstOrDefault(n => n.ItemCode == SceneTable.CodeValue);
        }
    }
}
