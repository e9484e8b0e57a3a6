/*
 * Backs the emergency-plan ribbon tab. It switches the applying-plan display mode on the scene and
 * toggles the explosion-wave and critical-heat-power displays held on ErPlan. It also keeps a mode
 * list that always starts with the escape-way mode, followed by one rescue-route mode per party
 * sorted by name. Scene events rebuild that list and re-check whether the renumber and print
 * commands can run.
 */
using System.Collections.ObjectModel;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Модель вкладки ПЛА: задействование плана, режимы просмотра (эвакуационные выходы, пути
    /// подхода отделений), отображение взрыва и поиск критической мощности пожара.
    /// </summary>
    internal class RibbonBrasarexTabVM : ViewModelBase
    {
        /// <summary>
        /// Модель созданной вкладки; null, пока вкладка не создана.
        /// </summary>
        public static RibbonBrasarexTabVM Default { get; private set; }

        public RibbonBrasarexTabVM()
        {
            // Each new instance replaces Default, so static callers reach the latest tab model.
            // Default is set before PopulateModes, which passes this instance to every mode it
            // creates.
            Default = this;
            PopulateModes();

            IoC.Scene.SceneReloaded += (o, e) => PopulateModes();
            IoC.Scene.DisplayModeChanged += (o, e) =>
            {
                // Only a change of the applying-plan mode affects BrasarexIsOn, which is read
                // straight from the scene, so its binding is refreshed just then; the print
                // command is re-checked on every mode change.
                if (e.ModeId == ApplyingErPlanMode.ModeId) RaisePropertyChanged(nameof(BrasarexIsOn));
                PrintPositionAreaCommand.RefreshCanExecute();
            };
            IoC.Scene.SelectionChanged += (o, e) => PrintPositionAreaCommand.RefreshCanExecute();
            // Whether renumbering is possible is re-checked whenever the set of scene objects may
            // change: on reload, addition or removal.
            IoC.Scene.SceneReloaded += (o, e) => RenumberPositionsCommand.RefreshCanExecute();
            IoC.Scene.VisualObjectAdded += (o, e) => RenumberPositionsCommand.RefreshCanExecute();
            IoC.Scene.VisualObjectRemoved += (o, e) => RenumberPositionsCommand.RefreshCanExecute();
        }

        public RenumberPositionsCommand RenumberPositionsCommand { get; } = new RenumberPositionsCommand();

        public OpenPositionPanelCommand OpenPositionPanelCommand { get; } = new OpenPositionPanelCommand();

        public PrintPositionAreaCommand PrintPositionAreaCommand { get; } = new PrintPositionAreaCommand();

        public ObservableCollection<BrasarexModeVM> Modes { get; } = new ObservableCollection<BrasarexModeVM>();

        public bool BrasarexIsOn
        {
            get => IoC.Scene.HasDisplayModeEnabled(ApplyingErPlanMode.ModeId);
            set
            {
                if (value) IoC.Scene.EnableDisplayMode(ApplyingErPlanMode.ModeId);
                else IoC.Scene.DisableDisplayMode(ApplyingErPlanMode.ModeId);
                RaisePropertyChanged();
            }
        }

        public bool DisplayExplosion
        {
            get => ErPlan.DisplayExplosionWave;
            set
            {
                ErPlan.DisplayExplosionWave = value;
                RaisePropertyChanged();
                // The flag lives on ErPlan, so the scene is redrawn explicitly for the wave to
                // appear or disappear.
                IoC.Scene.Refresh();
            }
        }

        public bool DisplayFindingCriticalHeatPower
        {
            get => ErPlan.DisplayFindingCriticalHeatPower;
            set
            {
                ErPlan.DisplayFindingCriticalHeatPower = value;
                // Turning the option on starts the search at once; turning it off clears the
                // search's artifacts.
                if (value) ErPlanAlgorithm.Default.StartFindingCriticalHeatPower();
                else ErPlanAlgorithm.Default.ClearFindingCriticalHeatPowerArtifacts();
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Строит список режимов заново: эвакуационные выходы и по режиму на каждое отделение.
        /// </summary>
        public void PopulateModes()
        {
            // Clearing first means that existing mode view models are dropped and recreated, so
            // any state they held is lost on each rebuild.
            Modes.Clear();
            Modes.Add(new EscapewayMode(this));
            foreach (var party in RescuePartyService.Default.RescueParties.OrderBy(p => p.DisplayName))
            {
                Modes.Add(new RescueRouteMode(party, this));
            }
        }

        public void RemoveMode(BrasarexModeVM mode)
        {
            Modes.Remove(mode);
        }

        public void RefreshModes()
        {
            foreach (var mode in Modes) mode.Refresh();
        }
    }
}
