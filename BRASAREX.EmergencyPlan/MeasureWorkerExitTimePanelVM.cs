/*
 * Backs the worker exit-time panel. Its four properties edit the self-rescuer, movement speed and
 * interpolation settings in TimeMovementOptions. Each accepted change raises
 * ViewExitTimeAlgorithm.ChangeMeasureWorkerSettingsEventId on the shell. Results come back through
 * the message mediator as ChangeExitTimeMessage, and Action formats them into ResultTime and
 * ResultMessage. The graph and Excel commands only raise shell events.
 */
using System.Windows ;
using System.Windows.Input ;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.MessageService ;

namespace BRASAREX.EmergencyPlan
{
    internal class MeasureWorkerExitTimePanelVM : ViewModelBase
    {
        #region fields

        private readonly TimeMovementOptions _options;
        private readonly IMessageMediator _messageMediator = IoC.MessageMediator ;
        #endregion ////////

        #region bindings

        /// <summary>
        /// Plain auto-properties; Action raises their change notifications explicitly after
        /// assigning them.
        /// </summary>
        public string ResultMessage { get ; set ; } = string.Empty  ;
        public string ResultTime { get ; set ; } = string.Empty  ;
        #endregion ////////

        #region commands binding

        private RelayCommand _showGraphCommand ;
        public ICommand ShowGraphCommand => _showGraphCommand ?? ( _showGraphCommand = new RelayCommand ( _ => ShowGraph () ) );

        private RelayCommand _exportToExcelCommand ;
        public ICommand ExportToExcelCommand => _exportToExcelCommand ?? ( _exportToExcelCommand = new RelayCommand ( _ => ExportToExcel () ) );

        #endregion ////////

        #region properties

        public bool UseSelfRescuerAppTime
        {
            get { return _options?.ConsiderSelfRescuerDuration ?? false; }
            set
            {
                _options.ConsiderSelfRescuerDuration = value;
                RaisePropertyChanged ( nameof ( UseSelfRescuerAppTime ) );
                ChangeSettings ();
            }
        }

        public double SelfRescuerAppTime
        {
            get { return _options?.SelfRescuerDurationTime ?? 0; }
            set
            {
                // Negative times are ignored, with no notification or settings event; zero is
                // accepted.
                if ( value < 0 ) return;
                _options.SelfRescuerDurationTime = value;
                RaisePropertyChanged ( nameof ( SelfRescuerAppTime ) );
                ChangeSettings ();
            }
        }

        /// <summary>
        /// Negative speeds are dropped in the same way; zero is accepted.
        /// </summary>
        public double MovementSpeed
        {
            get { return _options?.MovementSpeed ?? 0 ; }
            set
            {
                if ( value < 0 ) return;
                _options.MovementSpeed = value ;
                RaisePropertyChanged ( nameof ( MovementSpeed ) ) ;
                ChangeSettings () ;
            }
        }

        /// <summary>
        /// Uses the worker-specific interpolation flag, separate from the group panel's
        /// UseInterpolationForRescueGroups.
        /// </summary>
        public bool UseInterpolation
        {
            get { return _options.UseInterpolationForWorkers; }
            set
            {
                _options.UseInterpolationForWorkers = value;
                RaisePropertyChanged ( nameof ( UseInterpolation ) );
                ChangeSettings ();
            }
        }
        #endregion ////////

        #region constructors

        /// <summary>
        /// Subscribes before the first ChangeSettings, so a ChangeExitTimeMessage sent in reply to
        /// that event can reach Action.
        /// </summary>
        public MeasureWorkerExitTimePanelVM ()
        {
            _options = TimeMovementOptions.Default ;
            _messageMediator.Subscribe ( Action, this ) ;
            ChangeSettings () ;
        }

        #endregion ////////

        #region methods

        /// <summary>
        /// Takes every ChangeExitTimeMessage, whatever its Type. The value is shown with one
        /// decimal, so 7.04 in English becomes "7.0 min.". The English unit has a trailing dot and
        /// the Russian one does not. Message is copied as it is, null included, and no visibility
        /// property follows it.
        /// </summary>
        private void Action ( Message message )
        {
            if ( message is ChangeExitTimeMessage msg )
            {
                ResultTime = msg.IsError ? "T = ???" : $"{msg.Value:F1} {( IoC.LanguageIsEnglish ? "min." : "мин" )}" ;
                ResultMessage = msg.Message;
                RaisePropertyChanged ( nameof ( ResultTime ) ) ;
                RaisePropertyChanged ( nameof ( ResultMessage ) );
            }
        }

        /// <summary>
        /// Each raises a shell event with a ViewExitTimeAlgorithm id; the handlers of those events
        /// do the work.
        /// </summary>
        private static void ChangeSettings () => IoC.Shell.RaiseShellEvent ( ViewExitTimeAlgorithm.ChangeMeasureWorkerSettingsEventId ) ;
        private static void ShowGraph () => IoC.Shell.RaiseShellEvent ( ViewExitTimeAlgorithm.ShowTimeGraphEventId ) ;
        private static void ExportToExcel () => IoC.Shell.RaiseShellEvent ( ViewExitTimeAlgorithm.ExportToExcelEventId );

        #endregion ////////
    }
}
