/*
 * Ribbon view model for the accident tab: it hands out command objects, each created on first read
 * and cached, and keeps their enabled state current by listening to the scene. The constructor
 * seeds default responsible persons, then subscribes to scene selection, reload, display-mode and
 * object add/remove events, which mostly call RefreshCanExecute on the affected commands. Shell
 * events carrying one of the Guid ids declared below start command runs or a smoke redraw. An
 * OrderPositionsMessage from the message mediator starts a position numbering task.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BRASAREX.AirRequirements;
using BRASAREX.AirRequirements.Common.Messages;
using BRASAREX.EmergencyPlan.UI.Accidents.Services.Responsible_Persons;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.MessageService;

namespace BRASAREX.EmergencyPlan
{
    internal class RibbonAccidentTabVM : ViewModelBase
    {
        private const string IndicatorsField = "Indicators";

        public RibbonAccidentTabVM()
        {
            // The service is read once here and captured by the reload handler below, so later
            // reloads act on whatever ResponsiblePersonsService.Default returned at construction.
            ResponsiblePersonsService service = ResponsiblePersonsService.Default;
            service.AddAllDefaultPersons();

            // Only the explosion command is re-queried on selection changes; the event arguments
            // are not read.
            IoC.Scene.SelectionChanged += delegate
            {
                SimulateExplosionCommand.RefreshCanExecute();
            };

            // On reload, default persons are added only when e.IsCreated is true, while contacts
            // are updated on every reload. After that the position, impact-wave and export
            // commands re-query CanExecute.
            IoC.Scene.SceneReloaded += delegate(object o, SceneReloadedArgs e)
            {
                if (e.IsCreated)
                {
                    service.AddAllDefaultPersons();
                }

                service.UpdateAllPersonContacts();

                RefreshPositionsActionsCanExecute();
                RefreshCreateImpactWaveChartCanExecute();
                // The export refresh helper has event-handler parameters so it can also be
                // attached to the add/remove events; here null is passed for the arguments, which
                // the helper never reads.
                RefreshExportEmergencyResponsePlanCanExecute(o, null);
            };

            // Reacts to only two display modes: the position mode refreshes the position editor
            // and export commands, and the dynamic smoke mode refreshes the save-smoke command.
            // Any other mode id fails every check and does nothing.
            IoC.Scene.DisplayModeChanged += delegate(object o, DisplayModeChangedEventArgs e)
            {
                if (e.ModeId == DisplayPositionMode.ModeId)
                {
                    RefreshPositionsActionsCanExecute();
                }

                if (e.ModeId == DisplayPositionMode.ModeId)
                {
                    RefreshExportEmergencyResponsePlanCanExecute(o, null);
                }

                if (e.ModeId == DisplayDynamicSmokeMode.ModeId)
                {
                    SaveSmokeToSchemeCommand.RefreshCanExecute();
                }
            };

            // Add and remove share one handler, which inspects the affected objects to decide what
            // to refresh. The export command is wired separately, so it is refreshed on every add
            // or remove whatever the object type.
            IoC.Scene.VisualObjectAdded += AddOrDeleteVisualObject;
            IoC.Scene.VisualObjectRemoved += AddOrDeleteVisualObject;
            IoC.Scene.VisualObjectAdded += RefreshExportEmergencyResponsePlanCanExecute;
            IoC.Scene.VisualObjectRemoved += RefreshExportEmergencyResponsePlanCanExecute;

            // Each check is independent, so the handler evaluates every condition even after one
            // matches. Most matches construct a new command instance and execute it at once,
            // instead of using the cached ribbon properties.
            IoC.Shell.OnShellEvent += delegate(object o, ShellEventArgs e)
            {
                if (e.EventId == RenumberPositionsEventId)
                {
                    new RenumberPositionsCommand().Execute(null);
                }

                // Both an explicit clear request and the completion of a deviation calculation
                // clear the smoke drawn on the scheme.
                if (e.EventId == ClearSmokeFromSchemeEventId || e.EventId == DeviationCalculationCompletedEventId)
                {
                    new ClearSmokeFromSchemeCommand().Execute(null);
                }

                // A display-smoke event is ignored unless the dynamic smoke display mode is
                // currently on; when it is, the shared algorithm redraws the distribution with the
                // argument true.
                if (e.EventId == DisplaySmokeEventId && IoC.Scene.HasDisplayModeEnabled(DisplayDynamicSmokeMode.ModeId))
                {
                    DisplaySmokeAlgorithm.Default.ShowSmokeDistribution(true);
                }

                if (e.EventId == OpenPhoneBookEventId)
                {
                    new OpenPhoneBookCommand().Execute(null);
                }

                if (e.EventId == OpenExecutorsEventId)
                {
                    new OpenResponsiblePersonsCommand().Execute(null);
                }

                if (e.EventId == SaveExecutorsEventId)
                {
                    new SaveResponsiblePersonsCommand().Execute(null);
                }

                if (e.EventId == LoadExecutorsEventId)
                {
                    new LoadResponsiblePersonsCommand().Execute(null);
                }

                if (e.EventId == OpenSensorsEventId)
                {
                    new OpenSensorsCommand().Execute(null);
                }

                if (e.EventId == SaveSensorsEventId)
                {
                    new SaveSensorsCommand().Execute(null);
                }

                if (e.EventId == LoadSensorsEventId)
                {
                    new LoadSensorsCommand().Execute(null);
                }

                if (e.EventId == CalculateGasEmissionEventId)
                {
                    // Executed with false as its parameter, unlike the other commands here, which
                    // receive null.
                    new CalculateGasEmissionCommand().Execute(false);
                }
            };

            // Subscribed last, after all scene and shell handlers. _messageMediator is already set
            // at this point because field initializers run before the constructor body.
            _messageMediator.Subscribe(Action, this);
        }

        /// <summary>
        /// Mediator callback that ignores every message type other than OrderPositionsMessage. For
        /// an ordering message, the category, continue flag and start number are copied into a new
        /// SetPositionNumbersTask, which is run from here.
        /// </summary>
        private void Action(Message message)
        {
            var currentMessage = message as OrderPositionsMessage;
            if (currentMessage != null)
            {
                new SetPositionNumbersTask()
                {
                    ObjectCategory = currentMessage.ObjectCategory,
                    ContinueNumbering = currentMessage.ContinueNumbering,
                    StartNumber = currentMessage.StartNumber
                }.Run();
            }
        }

        #region Commands

        /// <summary>
        /// Ids compared against ShellEventArgs.EventId in the constructor's shell handler. The
        /// public ones are also visible to other classes.
        /// </summary>
        private static readonly Guid OpenPhoneBookEventId = new Guid("04b12c78-8bbe-451e-b8ef-6a11866b594b");
        private static readonly Guid OpenExecutorsEventId = new Guid("9b34cc5b-e35c-40a6-a2c0-304ad8ce11fa");
        private static readonly Guid SaveExecutorsEventId = new Guid("ebda672e-0b35-45e8-842c-384553709da4");
        private static readonly Guid LoadExecutorsEventId = new Guid("ed93d890-0ce6-4393-92e5-984d5f20322a");
        private static readonly Guid OpenSensorsEventId = new Guid("3bb254a6-50a3-4dfe-90ba-92a2dba3d590");
        private static readonly Guid SaveSensorsEventId = new Guid("e49e28d9-ba50-4a97-a36d-f9a312d5b027");
        private static readonly Guid LoadSensorsEventId = new Guid("dbdd6f62-e9d8-4df3-abb0-910c4532904a");
        public static readonly Guid RenumberPositionsEventId = new Guid("d189b0a7-c784-4bf9-85e7-a506b6ade8dd");
        public static readonly Guid CalculateGasEmissionEventId = new Guid("7f710ab7-9744-4f2b-bcce-839f15938443");
        public static readonly Guid ClearSmokeFromSchemeEventId = new Guid("b745f6fc-bb62-4b34-a21c-a97aff44686c");
        public static readonly Guid DisplaySmokeEventId = new Guid("72457e9e-466c-47b4-b250-1c6ed5ad8764");
        public static readonly Guid DeviationCalculationCompletedEventId = new Guid("2160a3b6-2665-4245-be0a-55ff5ff73dba");

        /// <summary>
        /// Each command property below creates its object on first read and stores it in the
        /// matching field. This way the ribbon bindings and the refresh helpers in this class act
        /// on the same instance.
        /// </summary>
        public OpenResponsiblePersonsCommand OpenExecutorsCommand
        {
            get { return _openExecutorsCommand ?? (_openExecutorsCommand = new OpenResponsiblePersonsCommand()); }
        }

        public SaveResponsiblePersonsCommand SaveExecutorsCommand
        {
            get { return _saveExecutorsCommand ?? (_saveExecutorsCommand = new SaveResponsiblePersonsCommand()); }
        }

        public LoadResponsiblePersonsCommand LoadExecutorsCommand
        {
            get { return _loadExecutorsCommand ?? (_loadExecutorsCommand = new LoadResponsiblePersonsCommand()); }
        }

        public OpenSensorsCommand OpenSensorsCommand
        {
            get { return _openSensorsCommand ?? (_openSensorsCommand = new OpenSensorsCommand()); }
        }

        public SaveSensorsCommand SaveSensorsCommand
        {
            get { return _saveSensorsCommand ?? (_saveSensorsCommand = new SaveSensorsCommand()); }
        }

        public LoadSensorsCommand LoadSensorsCommand
        {
            get { return _loadSensorsCommand ?? (_loadSensorsCommand = new LoadSensorsCommand()); }
        }

        public OpenPositionRedactorCommand OpenPositionRedactorCommand
        {
            get { return _openPositionRedactorCommand ?? (_openPositionRedactorCommand = new OpenPositionRedactorCommand()); }
        }

        /// <summary>
        /// Holds RegulationsService.Default, read once and cached. The exit-time and travel-time
        /// commands below all receive this same instance in their constructors.
        /// </summary>
        public RegulationsService RescuerService
        {
            get { return _rescuerService ?? (_rescuerService = RegulationsService.Default); }
        }

        public SimulateExplosionCommand SimulateExplosionCommand
        {
            get { return _simulateExplosionCommand ?? (_simulateExplosionCommand = new SimulateExplosionCommand()); }
        }

        public CalculateGasEmissionCommand CalculateGasEmissionCommand
        {
            get { return _calculateGasEmissionCommand ?? (_calculateGasEmissionCommand = new CalculateGasEmissionCommand()); }
        }

        public RunAirflowStabilityCommand RunAirflowStabilityCommand
        {
            get { return _runAirflowStabilityCommand ?? (_runAirflowStabilityCommand = new RunAirflowStabilityCommand()); }
        }

        public ICommand DisplaySmokeCommand
        {
            get { return _displaySmokeCommand ?? (_displaySmokeCommand = new DisplaySmokeCommand()); }
        }

        public ICommand EditSmokeParamsCommand
        {
            get { return _editSmokeParamsCommand ?? (_editSmokeParamsCommand = new EditSmokeParamsCommand()); }
        }

        public SaveSmokeToSchemeCommand SaveSmokeToSchemeCommand
        {
            get { return _saveSmokeToSchemeCommand ?? (_saveSmokeToSchemeCommand = new SaveSmokeToSchemeCommand()); }
        }

        public RunFireResistanceAnalysisCommand RunFireResistanceAnalysisCommand
        {
            get { return _runFireResistanceAnalysisCommand ?? (_runFireResistanceAnalysisCommand = new RunFireResistanceAnalysisCommand()); }
        }

        public ICommand EditFireResistanceAnalysisParamsCommand
        {
            get { return _editFireResistanceAnalysisParamsCommand ?? (_editFireResistanceAnalysisParamsCommand = new EditFireResistanceAnalysisParamsCommand()); }
        }

        /// <summary>
        /// Reading RescuerService here caches the shared regulations service before the command is
        /// built.
        /// </summary>
        public ICommand MeasureExitTimeCommand
        {
            get { return _measureExitTimeCommand ?? (_measureExitTimeCommand = new MeasureExitTimeCommand(RescuerService)); }
        }

        public ICommand CalculateTravelTimeCommand
        {
            get { return _calculateTravelTimeCommand ?? (_calculateTravelTimeCommand = new CalculateTravelTimeCommand(RescuerService)); }
        }

        public ICommand MeasureGroupExitTimeCommand
        {
            get { return _measureGroupExitTimeCommand ?? (_measureGroupExitTimeCommand = new MeasureGroupExitTimeCommand(RescuerService)); }
        }

        public CreateImpactWaveChartCommand CreateImpactWaveChartCommand
        {
            get { return _createImpactWaveChartCommand ?? (_createImpactWaveChartCommand = new CreateImpactWaveChartCommand()); }
        }

        public ExportEmergencyResponsePlanCommand ExportEmergencyResponsePlanCommand
        {
            get { return _exportEmergencyResponsePlanCommand ?? (_exportEmergencyResponsePlanCommand = new ExportEmergencyResponsePlanCommand()); }
        }

        /// <summary>
        /// The signature matches the VisualObjectAdded/Removed handlers so it can be subscribed
        /// directly; both arguments are unused.
        /// </summary>
        private void RefreshExportEmergencyResponsePlanCanExecute(object o, VisualObjectEventArgs e)
        {
            ExportEmergencyResponsePlanCommand.RefreshCanExecute();
        }

        private OpenResponsiblePersonsCommand _openExecutorsCommand;
        private SaveResponsiblePersonsCommand _saveExecutorsCommand;
        private LoadResponsiblePersonsCommand _loadExecutorsCommand;
        private OpenSensorsCommand _openSensorsCommand;
        private SaveSensorsCommand _saveSensorsCommand;
        private LoadSensorsCommand _loadSensorsCommand;
        private OpenPositionRedactorCommand _openPositionRedactorCommand;
        private RegulationsService _rescuerService;
        private SimulateExplosionCommand _simulateExplosionCommand;
        private CalculateGasEmissionCommand _calculateGasEmissionCommand;
        private RunAirflowStabilityCommand _runAirflowStabilityCommand;
        private DisplaySmokeCommand _displaySmokeCommand;
        private EditSmokeParamsCommand _editSmokeParamsCommand;
        private SaveSmokeToSchemeCommand _saveSmokeToSchemeCommand;
        private RunFireResistanceAnalysisCommand _runFireResistanceAnalysisCommand;
        private EditFireResistanceAnalysisParamsCommand _editFireResistanceAnalysisParamsCommand;
        private MeasureExitTimeCommand _measureExitTimeCommand;
        private CalculateTravelTimeCommand _calculateTravelTimeCommand;
        private MeasureGroupExitTimeCommand _measureGroupExitTimeCommand;
        private CreateImpactWaveChartCommand _createImpactWaveChartCommand;
        private ExportEmergencyResponsePlanCommand _exportEmergencyResponsePlanCommand;

        #endregion

        /// <summary>
        /// Both checks scan the same TargetObjects list. Positions are refreshed when at least one
        /// INode has a Position template, and the impact-wave chart when at least one IRibItem has
        /// an ExplosionLocation template. A batch holding both kinds refreshes both commands, and
        /// objects matching neither test refresh nothing.
        /// </summary>
        private void AddOrDeleteVisualObject(object o, VisualObjectEventArgs e)
        {
            if (e.TargetObjects.Any(obj =>
            {
                var node = obj as INode;
                return node != null && node.Template is Position;
            }))
            {
                RefreshPositionsActionsCanExecute();
            }

            if (e.TargetObjects.Any(obj =>
            {
               var node = obj as IRibItem;
               return node != null && node.Template is ExplosionLocation;
            }))
            {
                RefreshCreateImpactWaveChartCanExecute();
            }
        }

        /// <summary>
        /// Called on scene reload, on a position display-mode change and when position nodes are
        /// added or removed.
        /// </summary>
        private void RefreshPositionsActionsCanExecute()
        {
            OpenPositionRedactorCommand.RefreshCanExecute();
        }

        private void RefreshCreateImpactWaveChartCanExecute()
        {
            CreateImpactWaveChartCommand.RefreshCanExecute();
        }

        /// <summary>
        /// Collapsed while ShellOptions.Default.TurnSensorsActive is true, and Visible otherwise;
        /// the option is read on every get.
        /// </summary>
        public Visibility SensorsIsActive
        {
            get { return ShellOptions.Default.TurnSensorsActive ? Visibility.Collapsed : Visibility.Visible; }
        }

        /// <summary>
        /// Set from IoC by the field initializer and used for the subscription made at the end of
        /// the constructor.
        /// </summary>
        private readonly IMessageMediator _messageMediator = IoC.MessageMediator;
    }
}
