/*
 * Builds the heat ribbon tab. It binds the shared tab view model, fills the heat model and rock
 * mass groups with command buttons, adds one toggle per heat display mode, and pulls in the ribbon
 * groups that other modules offer for this tab. Every construction makes the shared view model
 * repopulate its models and recheck the view mode.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;

using Fluent;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    /// <summary>
    /// Вкладка ленты теплофизического расчета: модели, их расчет и просмотр, породный массив.
    /// </summary>
    internal partial class RibbonHeatTab : RibbonTabItem, IRibbonTab
    {
        public static readonly Guid IdValue = new Guid("0b4f8e52-3c7d-4c55-9d0e-7a1f0f6c9e21");

        public Guid Id => IdValue;

        public RibbonHeatTab()
        {
            InitializeComponent();
            DataContext = RibbonHeatTabVM.Default;
            RibbonHeatTabVM.Default.PopulateHeatModels();
            RibbonHeatTabVM.Default.CheckViewModeCanBeTurnedOn();

            Header = IoC.Language.Text(CommonUITextModule.HeatId);
            HeatModels.Header = IoC.Language.Text(RibbonHeatTabText.HeatModelsId);
            RockHeatModels.Header = IoC.Language.Text(RibbonHeatTabText.RockHeatModelsId);

            // Кнопки команд подписаны их именами.
            var saveResults = new SaveResultsToSchemeShellCommand();
            // Both save commands are kept in locals so that the display mode handler below can
            // refresh whether they can run.
            var saveEndNodeAirT = new SaveEndNodeAirTemperatureShellCommand();
            AddButtons(HeatModels, new CreateNewHeatModelCommand(), new ViewHeatCommand(), new CalculateCurrentHeatModelCommand(), saveResults, saveEndNodeAirT);
            AddButtons(RockHeatModels, new EditRockHeatModelsCommand(), new LoadRockHeatModelsCommand(), new SaveRockHeatModelsCommand());

            // Сохранение в схему доступно только в режиме просмотра теплораспределения.
            IoC.Scene.DisplayModeChanged += (o, e) =>
            {
                saveResults.RefreshCanExecute();
                saveEndNodeAirT.RefreshCanExecute();
            };

            // Переключатели режимов отображения результатов.
            HeatDisplayModes.Header = IoC.Language.Text(CommonUITextModule.DisplayId);
            var service = HeatDisplayModeService.Default;
            foreach (var mode in service.DisplayModes)
            {
                // Each toggle keeps its mode id in Tag, and the resync loop below reads it back
                // from there.
                var toggle = new ToggleButton { Content = mode.DiplayName, Tag = mode.Id, IsChecked = service.DisplayModeIsEnabled(mode.Id) };
                toggle.Click += (o, e) =>
                {
                    if (toggle.IsChecked == true)
                        service.EnableDisplayMode(mode.Id);
                    else
                        service.DisableDisplayMode(mode.Id);
                    // After any click, every toggle is resynced from the service, so the buttons
                    // show the state the service ends up with and not only the clicked state.
                    // Every item in this group must be a ToggleButton, or the cast throws.
                    foreach (ToggleButton t in HeatDisplayModes.Items)
                        t.IsChecked = service.DisplayModeIsEnabled((Guid)t.Tag);
                };
                HeatDisplayModes.Items.Add(toggle);
            }

            // Группы других модулей для вкладки "Heat" (например, обработка температурной съемки).
            foreach (var element in IoC.Default.GetAll<IExtraUIElement>()
                        .Where(g => g.ElementName == "Heat")
                        .Where(g => g.UI is RibbonGroupBox)
                        .OrderBy(g => g.OrderIndex).ToList())
            {
                // "Before" puts a group at the front and "After" at the end; any other Location
                // leaves the group out. Groups arrive in OrderIndex order, so each "Before" insert
                // lands ahead of the previous one: orders 1 then 2 end up as 2, 1.
                if (element.Location == "Before")
                    _rtiHeat.Groups.Insert(0, (RibbonGroupBox)element.UI);
                else if (element.Location == "After")
                    _rtiHeat.Groups.Add((RibbonGroupBox)element.UI);
            }
        }

        private static void AddButtons(RibbonGroupBox group, params IShellCommand[] commands)
        {
            // Each button shows the command's DisplayName and takes both its action and its
            // enabled state from the command.
            foreach (var command in commands)
                group.Items.Add(new Fluent.Button { Header = command.DisplayName, Command = command });
        }

        public double OrderIndex => 4.6;

        public FrameworkElement UI => this;
    }
}
