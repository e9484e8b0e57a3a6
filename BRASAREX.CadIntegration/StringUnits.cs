/*
 * Builds a fixed-size dialog with one row for each of the eight unit properties of a
 * StringDataBase; each row has a label and a combo box. Each combo box lists every unit of the
 * same quantity as the current unit and preselects the one with the same Id. Every new selection
 * is pushed back through a setter lambda, so the data object changes while the window is still
 * open, with no OK or Cancel step.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration
{
    using Grid = System.Windows.Controls.Grid;

    /// <summary>
    /// Окно выбора единиц измерения столбцов CSV/TXT файла: по строке на величину, выбранная
    /// единица сразу записывается в данные.
    /// </summary>
    internal sealed class StringUnits : Window
    {
        public StringUnits(StringDataBase data)
        {
            // Null data throws at once, before any UI is built.
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            Title = IoC.Language.Text(ExportCsvFormText.UnitsId);
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ResizeMode = ResizeMode.NoResize;

            // Column 0 sizes to the label text, and column 1 keeps the combo boxes at least 150
            // wide.
            var grid = new Grid { Margin = new Thickness(8) };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { MinWidth = 150 });
            // Rows appear in the order of these calls, so moving an AddRow call moves its row in
            // the window.
            AddRow(grid, data.CoordinatesUnit, u => data.CoordinatesUnit = u);
            AddRow(grid, data.RibLengthUnit, u => data.RibLengthUnit = u);
            AddRow(grid, data.RibCrossAreaUnit, u => data.RibCrossAreaUnit = u);
            AddRow(grid, data.RibPerimeterUnit, u => data.RibPerimeterUnit = u);
            AddRow(grid, data.RibQUnit, u => data.RibQUnit = u);
            AddRow(grid, data.RibResistanceUnit, u => data.RibResistanceUnit = u);
            AddRow(grid, data.FanPressureUnit, u => data.FanPressureUnit = u);
            AddRow(grid, data.KFactorUnit, u => data.KFactorUnit = u);
            Content = grid;
        }

        private static void AddRow(Grid grid, IPhysicalQuantityUnit unit, Action<IPhysicalQuantityUnit> setUnit)
        {
            // The new row's index is the row count before adding: 0 for the first call and 7 for
            // the eighth, so each call appends below the earlier rows.
            var row = grid.RowDefinitions.Count;
            grid.RowDefinitions.Add(new RowDefinition());

            var label = new TextBlock
            {
                Text = IoC.QuantityService.Quantity(unit.QuantityId)?.DisplayName,
                Margin = new Thickness(0, 0, 8, 4),
                VerticalAlignment = VerticalAlignment.Center
            };
            // Only units of the same quantity are offered. If none has the current Id,
            // SelectedItem stays null and nothing is preselected.
            var units = IoC.QuantityService.Units.Where(u => u.QuantityId == unit.QuantityId).ToList();
            var box = new ComboBox
            {
                ItemsSource = units,
                DisplayMemberPath = nameof(IPhysicalQuantityUnit.DisplayName),
                SelectedItem = units.FirstOrDefault(u => u.Id == unit.Id),
                Margin = new Thickness(0, 0, 0, 4)
            };
            // The handler is attached after SelectedItem is set, so the initial selection writes
            // nothing back. A cleared selection passes null to the setter.
            box.SelectionChanged += (sender, e) => setUnit(box.SelectedItem as IPhysicalQuantityUnit);

            // The label stays in the default column 0, so only the box needs SetColumn.
            Grid.SetRow(label, row);
            Grid.SetRow(box, row);
            Grid.SetColumn(box, 1);
            grid.Children.Add(label);
            grid.Children.Add(box);
        }
    }
}
