/*
 * Wraps one rule and its verification result for display. It copies each verification item into
 * its own item view model, picks an icon from the rule's CheckupType, and offers two commands with
 * localized captions. Both commands only raise OnPendingPropertiesChanged with this instance; the
 * owning category reads the rule's IsPending flag to decide which way the rule moves.
 */
namespace BRASAREX
{
    using System;
    using System.Collections.ObjectModel;
    using System.Windows.Input;
    using System.Windows.Media;
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.WelmeRen.Common.Annotations;
    using ICommand = System.Windows.Input.ICommand;

    public sealed class CheckupRuleViewModel : NotifyObject
    {
        private string _setUsPendingCommandText;
        private string _cancelAsPendingCommandText;

        /// <summary>
        /// Raised with this instance as both sender and argument; subscribers read
        /// CheckupRule.IsPending to choose the direction.
        /// </summary>
        public event EventHandler<CheckupRuleViewModel> OnPendingPropertiesChanged;

        [NotNull]
        public ICheckupRule CheckupRule { get; }

        [CanBeNull]
        public ICommand CancelAsPendingCommand { get; }

        [CanBeNull]
        public ICommand SetUsPendingCommand { get; }

        public string SetUsPendingCommandText
        {
            get => _setUsPendingCommandText;
            set => SetProperty(ref _setUsPendingCommandText, value);
        }

        public string CancelAsPendingCommandText
        {
            get => _cancelAsPendingCommandText;
            set => SetProperty(ref _cancelAsPendingCommandText, value);
        }

        public ImageSource Icon
        {
            get
            {
                // The drawing is loaded on every read, not cached; Empty gives no icon, and any
                // value other than the three listed throws.
                switch (CheckupRule.CheckupType)
                {
                    case CheckupType.Error:
                        return UIHelpers.LoadDrawing("/Resources/Images/error.xaml");
                    case CheckupType.Warning:
                        return UIHelpers.LoadDrawing("/Resources/Images/warning.xaml");
                    case CheckupType.Empty:
                        return null;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        [NotNull]
        public ObservableCollection<CheckupVerificationItemViewModel> VerificationItems { get; }

        public CheckupRuleViewModel([NotNull] ICheckupRule checkupRule, [NotNull] Verifications verifications)
        {
            // Checked before checkupRule, so when both are null the exception names verifications.
            if (verifications == null)
            {
                throw new ArgumentNullException(nameof(verifications));
            }

            CheckupRule = checkupRule ?? throw new ArgumentNullException(nameof(checkupRule));
            VerificationItems = new ObservableCollection<CheckupVerificationItemViewModel>();
            CancelAsPendingCommand = new RelayCommand(CancelAsPending);
            SetUsPendingCommand = new RelayCommand(SetUsPending);

            // Captions are fixed at construction from IoC.LanguageIsEnglish; their setters raise
            // change notices, so they can be replaced later.
            SetUsPendingCommandText = IoC.LanguageIsEnglish ? "Make a rule pending" : "Сделать правило отложенным";
            CancelAsPendingCommandText = IoC.LanguageIsEnglish ? "Make a rule active" : "Сделать правило активным";
            // One item view model per verification item, in the same order; later changes to
            // verifications.Items are not reflected.
            foreach (var verificationItem in verifications.Items)
            {
                var checkupVerificationItemViewModel = new CheckupVerificationItemViewModel(verificationItem);
                VerificationItems.Add(checkupVerificationItemViewModel);
            }
        }

        /// <summary>
        /// The command parameter is ignored; the handler, not the command, decides the direction.
        /// </summary>
        private void SetUsPending(object a)
        {
            OnOnPendingPropertiesChanged(this);
        }

        /// <summary>
        /// Raises the same event as SetUsPending, so both commands behave the same here.
        /// </summary>
        private void CancelAsPending(object a)
        {
            OnOnPendingPropertiesChanged(this);
        }

        private void OnOnPendingPropertiesChanged(CheckupRuleViewModel e)
        {
            OnPendingPropertiesChanged?.Invoke(this, e);
        }
    }
}
