/*
 * Contextual ribbon tab for a selected table, built in code on top of its XAML groups. It takes
 * the shared TableRibbonTabVM as data context and fills the row and column group and the alignment
 * group with buttons. It fills the cell border menu with items whose checkmarks bind to the
 * model's border flags, and the templates group with one button per table template.
 */
namespace BRASAREX.Table
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using BRASAREX.WelmeRen.Common;
    using Fluent;

    /// <summary>
    /// Контекстная вкладка таблицы, показывается при выбранной таблице.
    /// </summary>
    internal partial class TableRibbonTab : RibbonTabItem, IContextualRibbonTab
    {
        public static readonly Guid IdValue = new Guid("3b0f6f3e-4f0c-4a52-9a43-2c1f7d5e8b61");

        public TableRibbonTab()
        {
            InitializeComponent();

            var vm = TableRibbonTabVM.Default;
            // The language is read once, so all headers stay in the language that was current at
            // construction.
            var eng = IoC.LanguageIsEnglish;

            DataContext = vm;
            Header = GroupName;
            _rowsAndColumns.Header = eng ? "Rows and Columns" : "Строки и столбцы";
            _alignment.Header = eng ? "Alignment" : "Выравнивание";
            _borders.Header = eng ? "Borders" : "Границы";
            _templates.Header = eng ? "Templates" : "Шаблоны";
            _cellBorderMenu.Header = eng ? "Cell Borders" : "Границы ячейки";

            AddButtons(_rowsAndColumns, vm.RowAndColumnCommands);
            AddButtons(_alignment, vm.AlignmentCommands);

            // Для команд отдельных границ галочка показывает, есть ли граница у ячейки.
            var checkedPaths = new[] { null, null, "HasLeftBorder", "HasTopBorder", "HasRightBorder", "HasBottomBorder" };

            for (var i = 0; i < vm.BorderCommands.Length; i++)
            {
                var menuItem = new MenuItem { Header = vm.BorderCommands[i].DisplayName, Command = vm.BorderCommands[i] };

                if (checkedPaths[i] != null)
                {
                    // OneWay, because the checkmark only reflects the model's flag and the item's
                    // command makes the change. The path resolves against the inherited
                    // DataContext, which is the model.
                    menuItem.SetBinding(MenuItem.IsCheckedProperty, new Binding(checkedPaths[i]) { Mode = BindingMode.OneWay });
                }

                _cellBorderMenu.Items.Add(menuItem);
            }

            foreach (var template in vm.Templates)
            {
                // All template buttons share one command and differ only by CommandParameter,
                // which is the template the command receives.
                _templates.Items.Add(new Fluent.Button
                                         {
                                             Header = template.DisplayName,
                                             Command = vm.ApplyTemplateCommand,
                                             CommandParameter = template
                                         });
            }
        }

        public Guid Id => IdValue;

        public double OrderIndex => 1.0;

        public FrameworkElement UI => this;

        public string GroupName => IoC.LanguageIsEnglish ? "Table" : "Таблица";

        public bool IsApplicable(IVisualObject selectedObject)
        {
            return selectedObject is INode node && node.ItemCode == SceneTable.CodeValue;
        }

        private static void AddButtons(RibbonGroupBox group, IEnumerable<IShellCommand> commands)
        {
            foreach (var command in commands)
            {
                group.Items.Add(new Fluent.Button { Header = command.DisplayName, Command = command });
            }
        }
    }
}
