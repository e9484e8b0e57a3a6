/*
 * Backs the group exit-time panel. Its properties read and write a TimeMovementOptions object, and
 * each accepted change raises the shell event
 * ViewGroupExitTimeAlgorithm.ChangeMeasureGroupSettingsEventId. Results arrive through the message
 * mediator as ChangeExitTimeMessage. Action passes them to UpdateCalculationResult, which fills
 * one of four result, message and visibility groups chosen by the message type. The graph and
 * Excel commands only raise shell events, and the constructor subscribes to the mediator before it
 * raises its first settings event.
 */
using System;
using System.Windows ;
using System.Windows.Input ;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.MessageService ;

namespace BRASAREX.EmergencyPlan
{
    internal class MeasureGroupExitTimePanelVM : ViewModelBase
    {
        #region fields

        /// <summary>
        /// Set once from TimeMovementOptions.Default. Every property below reads and writes it
        /// directly, and MeasureWorkerExitTimePanelVM also takes its options from
        /// TimeMovementOptions.Default.
        /// </summary>
        private readonly TimeMovementOptions _options;
        /// <summary>
        /// Taken from IoC when the instance is created, and used only to subscribe Action.
        /// </summary>
        private readonly IMessageMediator _messageMediator = IoC.MessageMediator ;
        #endregion ////////

        #region bindings

        /// <summary>
        /// The result strings are plain auto-properties that send no notification on set.
        /// UpdateCalculationResult raises PropertyChanged for them explicitly after assigning them.
        /// </summary>
        public string ExitTimeResult { get; set; } = string.Empty  ;
        public string ExitTimeResultMessage { get; set; } = string.Empty  ;

        public string TemperatureResult { get; set; } = string.Empty  ;
        public string TemperatureResultMessage { get; set; } = string.Empty  ;

        public string RespiratorResult { get; set; } = string.Empty  ;
        public string RespiratorResultMessage { get; set; } = string.Empty  ;

        public string OxygenFlowResult { get ; set ; } = string.Empty  ;
        public string OxygenFlowResultMessage { get ; set ; } = string.Empty  ;

        /// <summary>
        /// Message rows start collapsed and become visible only when a result arrives with a
        /// non-empty Message.
        /// </summary>
        public Visibility ExitTimeResultMessageVisibility { get ; set ; } = Visibility.Collapsed ;
        public Visibility TemperatureResultMessageVisibility { get ; set ; } = Visibility.Collapsed ;
        public Visibility RespiratorResultMessageVisibility { get ; set ; } = Visibility.Collapsed ;
        public Visibility OxygenFlowResultMessageVisibility { get ; set ; } = Visibility.Collapsed ;
        #endregion ////////

        #region commands binding

        private RelayCommand _showGraphCommand ;

        /// <summary>
        /// Created on first access and reused afterwards; the command parameter is ignored.
        /// </summary>
        public ICommand ShowGraphCommand => _showGraphCommand ?? ( _showGraphCommand = new RelayCommand ( _ => ShowGraph () ) );

        private RelayCommand _exportToExcelCommand ;

        public ICommand ExportToExcelCommand => _exportToExcelCommand ?? ( _exportToExcelCommand = new RelayCommand ( _ => ExportToExcel () ) );

        #endregion ////////

        #region properties

        /// <summary>
        /// DistanceVisibility and IsEnabledAssistanceToVictims are computed from this value, so
        /// their notifications are raised here as well. The early return skips the settings event
        /// and the scene refresh when the same value is set again.
        /// </summary>
        public RescuersOperationType OperationType
        {
            get { return _options.OperationType; }
            set
            {
                if ( _options.OperationType == value ) return;
                _options.OperationType = value;
                RaisePropertyChanged ( nameof ( OperationType ) );
                RaisePropertyChanged ( nameof ( DistanceVisibility ) );
                RaisePropertyChanged ( nameof ( IsEnabledAssistanceToVictims ) );

                ChangeSettings ();
                // Among the properties in this view model, only OperationType also refreshes the
                // scene.
                IoC.Scene.Refresh ();
            }
        }

        /// <summary>
        /// Maps the stored SmokeCoefficient number to the three-level enum and back: Low is 2,
        /// Middle is 1.43 and High is 1. A null options object, 1.43 or 0 all read as Middle. Any
        /// other stored number makes the getter throw ArgumentOutOfRangeException, because the
        /// comparisons are exact.
        /// </summary>
        public SmokeCoefficientType SmokeCoefficientType
        {
            get
            {
                double? value = _options?.SmokeCoefficient;
                if ( value is null || value == 1.43 ) return SmokeCoefficientType.Middle;
                if ( value == 0 ) return SmokeCoefficientType.Middle;
                if ( value == 1 ) return SmokeCoefficientType.High;
                if ( value == 2 ) return SmokeCoefficientType.Low;
                throw new ArgumentOutOfRangeException ();
            }
            set
            {
                double valueVisibility;
                // Example: choosing High stores 1, and reading it back meets the value == 1 test
                // and returns High. The setter has no equality check, so it always notifies and
                // raises the settings event.
                switch ( value )
                {
                    case SmokeCoefficientType.Low:
                        valueVisibility = 2;
                        break;
                    case SmokeCoefficientType.Middle:
                        valueVisibility = 1.43;
                        break;
                    case SmokeCoefficientType.High:
                        valueVisibility = 1;
                        break;
                    default: throw new ArgumentOutOfRangeException ();
                }

                _options.SmokeCoefficient = valueVisibility ;

                RaisePropertyChanged ( nameof ( SmokeCoefficientType ) );
                ChangeSettings ();
            }
        }

        public bool AssistanceToVictims
        {
            get { return _options?.AssistanceToVictims ?? false; }
            set
            {
                _options.AssistanceToVictims = value;
                RaisePropertyChanged ( nameof ( AssistanceToVictims ) );
                ChangeSettings ();
            }
        }

        public double AssistanceToVictimsTime
        {
            get { return _options?.AssistanceToVictimsTime ?? 0; }
            set
            {
                // A negative value is dropped: it is not stored, and no notification or settings
                // event follows. Zero is accepted. OxygenFlowVolume and RespiratorDurationTime
                // follow the same rule.
                if ( value < 0 ) return;
                _options.AssistanceToVictimsTime = value;
                RaisePropertyChanged ( nameof ( AssistanceToVictimsTime ) );
                ChangeSettings ();
            }
        }

        /// <summary>
        /// False only for EliminationOfAnAccident. Its notification comes from the OperationType
        /// setter, because this property has no setter of its own.
        /// </summary>
        public bool IsEnabledAssistanceToVictims => OperationType != RescuersOperationType.EliminationOfAnAccident ;

        public bool ConsiderOxygenFlow
        {
            get { return _options?.ConsiderOxygenFlow ?? false; }
            set
            {
                _options.ConsiderOxygenFlow = value;
                RaisePropertyChanged ( nameof ( ConsiderOxygenFlow ) );
                ChangeSettings ();
            }
        }

        public double OxygenFlowVolume
        {
            get { return _options?.OxygenFlowVolume ?? 0; }
            set
            {
                if ( value < 0 ) return;
                _options.OxygenFlowVolume = value;
                RaisePropertyChanged ( nameof ( OxygenFlowVolume ) );
                ChangeSettings ();
            }
        }

        public bool ConsiderAirTemperature
        {
            get { return _options?.ConsiderAirTemperature ?? false; }
            set
            {
                _options.ConsiderAirTemperature = value;
                RaisePropertyChanged ( nameof ( ConsiderAirTemperature ) );
                ChangeSettings ();
            }
        }

        public bool ConsiderRespiratorDuration
        {
            get { return _options?.ConsiderRespiratorDuration ?? false; }
            set
            {
                _options.ConsiderRespiratorDuration = value;
                RaisePropertyChanged ( nameof ( ConsiderRespiratorDuration ) );
                ChangeSettings ();
            }
        }

        public double RespiratorDurationTime
        {
            get { return _options?.RespiratorDurationTime ?? 0; }
            set
            {
                if ( value < 0 ) return;
                _options.RespiratorDurationTime = value;
                RaisePropertyChanged ( nameof ( RespiratorDurationTime ) );
                ChangeSettings ();
            }
        }

        /// <summary>
        /// Stored in the group-specific UseInterpolationForRescueGroups flag, separate from the
        /// worker panel's UseInterpolationForWorkers.
        /// </summary>
        public bool UseInterpolation
        {
            get { return _options.UseInterpolationForRescueGroups; }
            set
            {
                _options.UseInterpolationForRescueGroups = value;
                RaisePropertyChanged ( nameof ( UseInterpolation ) );
                ChangeSettings ();
            }
        }

        /// <summary>
        /// Visible only for EliminationOfAnAccident, the opposite of IsEnabledAssistanceToVictims.
        /// It is notified from the OperationType setter.
        /// </summary>
        public Visibility DistanceVisibility => OperationType != RescuersOperationType.EliminationOfAnAccident ?
                                               Visibility.Collapsed :
                                               Visibility.Visible ;

        #endregion ////////

        #region constructors

        /// <summary>
        /// _options is assigned before Subscribe and ChangeSettings, so any property read while
        /// handling a reply finds it set. The closing ChangeSettings raises the settings event once
        /// for the starting options, before any edit.
        /// </summary>
        public MeasureGroupExitTimePanelVM ()
        {
            _options = TimeMovementOptions.Default ;
            _messageMediator.Subscribe ( Action, this ) ;
            ChangeSettings () ;
        }

        #endregion ////////

        #region methods

        /// <summary>
        /// Ignores every message type except ChangeExitTimeMessage; this instance is passed as the
        /// subscriber.
        /// </summary>
        private void Action ( Message message )
        {
            if ( message is ChangeExitTimeMessage msg )
            {
                UpdateCalculationResult ( msg );
            }
        }

        /// <summary>
        /// Static because it only raises the shell event and reads no state of this view model.
        /// </summary>
        private static void ChangeSettings ()
            => IoC.Shell.RaiseShellEvent ( ViewGroupExitTimeAlgorithm.ChangeMeasureGroupSettingsEventId ) ;

        /// <summary>
        /// Formats one result and stores it in the group of properties for msg.Type. Value and
        /// BoundaryValue are rounded to one decimal. The "from" part appears only when
        /// BoundaryValue is set, and the percent only when Percent is set too. Example in English,
        /// ByTime, Value 12.34, BoundaryValue 30, Percent 41: "12.3 min from 30 min (41%)".
        /// ByOxygenFlow uses litres instead of minutes. An error gives "T = ???" with no value or
        /// boundary.
        /// </summary>
        private void UpdateCalculationResult ( ChangeExitTimeMessage msg )
        {
            string word = IoC.LanguageIsEnglish ? "from" : "из";
            string unit = msg.Type == ExitTimeTypes.ByOxygenFlow ? ( IoC.LanguageIsEnglish ? "l" : "л" ) : ( IoC.LanguageIsEnglish ? "min" : "мин" );
            string percent = msg.Percent.HasValue ? $" ({msg.Percent}%)" : string.Empty;
            string resultStr = msg.IsError ? "T = ???" : $"{Math.Round ( msg.Value, 1 )} {unit}" + (msg.BoundaryValue.HasValue ? $" {word} {Math.Round ( msg.BoundaryValue.Value, 1 )} {unit}{percent}" : "");
            // An empty message becomes null, so the message property is cleared and its row
            // collapses.
            string resultMessage = !string.IsNullOrEmpty ( msg.Message ) ? msg.Message : null ;
            Visibility visibilityMessage = string.IsNullOrEmpty ( resultMessage ) ? Visibility.Collapsed : Visibility.Visible ;

            // Types other than the four listed are ignored, which leaves the earlier results in
            // place.
            switch ( msg.Type )
            {
                case ExitTimeTypes.ByTime :
                    ExitTimeResult = resultStr ;
                    ExitTimeResultMessage = resultMessage ;
                    ExitTimeResultMessageVisibility = visibilityMessage ;
                    RaisePropertyChanged ( nameof ( ExitTimeResult ) ) ;
                    RaisePropertyChanged ( nameof ( ExitTimeResultMessage ) ) ;
                    RaisePropertyChanged ( nameof ( ExitTimeResultMessageVisibility ) );
                    break ;
                case ExitTimeTypes.ByTemperature :
                    TemperatureResult = resultStr ;
                    TemperatureResultMessage = resultMessage ;
                    TemperatureResultMessageVisibility = visibilityMessage ;
                    RaisePropertyChanged ( nameof ( TemperatureResult ) ) ;
                    RaisePropertyChanged ( nameof ( TemperatureResultMessage ) ) ;
                    RaisePropertyChanged ( nameof ( TemperatureResultMessageVisibility ) );
                break ;
                case ExitTimeTypes.ByRespirator :
                    RespiratorResult = resultStr ;
                    RespiratorResultMessage = resultMessage ;
                    RespiratorResultMessageVisibility = visibilityMessage ;
                    RaisePropertyChanged ( nameof ( RespiratorResult ) ) ;
                    RaisePropertyChanged ( nameof ( RespiratorResultMessage ) ) ;
                    RaisePropertyChanged ( nameof ( RespiratorResultMessageVisibility ) );
                    break ;
                case ExitTimeTypes.ByOxygenFlow :
                    OxygenFlowResult = resultStr ;
                    OxygenFlowResultMessage = resultMessage ;
                    OxygenFlowResultMessageVisibility = visibilityMessage ;
                    RaisePropertyChanged ( nameof ( OxygenFlowResult ) ) ;
                    RaisePropertyChanged ( nameof ( OxygenFlowResultMessage ) ) ;
                    RaisePropertyChanged ( nameof ( OxygenFlowResultMessageVisibility ) );
                    break;
            }
        }

        /// <summary>
        /// Both only raise shell events; building the graph or the workbook is left to whoever
        /// handles those events.
        /// </summary>
        private static void ShowGraph () => IoC.Shell.RaiseShellEvent ( ViewGroupExitTimeAlgorithm.ShowTimeGraphEventId ) ;
        private static void ExportToExcel () => IoC.Shell.RaiseShellEvent ( ViewGroupExitTimeAlgorithm.ExportToExcelEventId );

        #endregion ////////
    }
}
