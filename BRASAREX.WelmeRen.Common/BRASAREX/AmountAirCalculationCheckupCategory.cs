/*
 * Each checkup category holds a fixed array of rules and keeps, in an observable list exposed
 * read-only as RuleError, one view model for each rule whose verification returned a result.
 * CheckupAsync initializes every rule, unhooks and clears the previous results, then verifies
 * either all rules or only the auto rules concurrently. Each result is added on the UI dispatcher.
 * When a listed view model raises its toggle event and its rule is not pending, the category
 * removes it, marks the rule pending and re-raises OnPendingRuleChanged. ItemsCount follows the
 * list size through its CollectionChanged event.
 */
namespace BRASAREX
{
    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.WelmeRen.Common.Annotations;
    using Ninject;

    /// <summary>
    /// Fixes the rule type and picks the English or Russian name once, at construction, from
    /// IoC.Language.IsEnglish; Name has no public setter, so a later language change does not
    /// rename it.
    /// </summary>
    public sealed class AmountAirCalculationCheckupCategory : CheckupCategory<SchemeCheckup.AmountAirCalculationRule>
    {
        public AmountAirCalculationCheckupCategory([NotNull] SchemeCheckup.AmountAirCalculationRule[] checkupRules) : base(
            checkupRules, IoC.Language.IsEnglish ? "Air quantity calculation" : "Расчёт количества воздуха")
        {
        }
    }

    public abstract class CheckupCategory<T> : NotifyObject, ICheckupCategory where T : ICheckupRule
    {
        /// <summary>
        /// Holds only rules that produced a non-null verification; each item has this category's
        /// toggle handler attached, and both Clear and Remove below are preceded by detaching it.
        /// </summary>
        [NotNull]
        private readonly ObservableCollection<CheckupRuleViewModel> _ruleError;

        private string _name;
        /// <summary>
        /// Mirrors _ruleError.Count through SetProperty so bindings see the change.
        /// </summary>
        private int _itemsCount;

        public event EventHandler<CheckupRuleViewModel> OnPendingRuleChanged;

        [NotNull]
        public ReadOnlyObservableCollection<CheckupRuleViewModel> RuleError { get; }

        [NotNull]
        public string Name
        {
            get => _name;
            private set => SetProperty(ref _name, value);
        }

        public int ItemsCount
        {
            get => _itemsCount;
            private set => SetProperty(ref _itemsCount, value);
        }

        /// <summary>
        /// The full rule set given at construction; CheckupAsync filters it on each run and never
        /// changes it.
        /// </summary>
        [NotNull]
        private T[] VerificationRules { get; }

        protected CheckupCategory([NotNull] T[] checkupRules, [NotNull] string name)
        {
            VerificationRules = checkupRules ?? throw new ArgumentNullException(nameof(checkupRules));
            Name = name ?? throw new ArgumentNullException(nameof(name));
            _ruleError = new ObservableCollection<CheckupRuleViewModel>();
            // Subscribing before RuleError wraps the list means every later add, remove or clear
            // refreshes ItemsCount.
            _ruleError.CollectionChanged += RuleErrorOnCollectionChanged;
            RuleError = new ReadOnlyObservableCollection<CheckupRuleViewModel>(_ruleError);
        }

        /// <summary>
        /// Verifies one rule straight away on the caller's context and appends it when VerifyAsync
        /// returns non-null; it skips the parent-rule check and the dispatcher used by
        /// ExecuteRuleVerificationAsync, and it does not clear earlier results.
        /// </summary>
        public async Task AddAndCheckRuleAsync(ICheckupRule checkupRule, CancellationToken token = default)
        {
            var verify = await checkupRule.VerifyAsync(token);

            if (verify != null)
            {
                var checkupRuleViewModel = new CheckupRuleViewModel(checkupRule, verify);
                checkupRuleViewModel.OnPendingPropertiesChanged += CheckupRuleViewModelOnOnPendingPropertiesChanged;
                _ruleError.Add(checkupRuleViewModel);
            }
        }

        public async Task CheckupAsync(bool fullSearch, CancellationToken token = default)
        {
            // Cancellation and disposal end a run quietly, keeping results already added; any
            // other exception propagates to the caller.
            try
            {
                foreach (var verificationRule in VerificationRules)
                {
                    verificationRule.Initialize();
                }

                foreach (var checkupRuleViewModel in _ruleError)
                {
                    // Detaching before Clear stops cleared view models from routing pending
                    // toggles back here.
                    checkupRuleViewModel.OnPendingPropertiesChanged -= CheckupRuleViewModelOnOnPendingPropertiesChanged;
                }

                // Clear raises Reset, so ItemsCount drops to 0 before any new result arrives.
                _ruleError.Clear();

                // An already cancelled token ends the run here through the caught exception, and
                // ConfigureAwait(false) lets the rest continue off the UI thread.
                await Task.Delay(1, token).ConfigureAwait(false);

                // With fullSearch false, only rules with IsAutoRule run: of 5 rules with 2 auto, 2
                // tasks start. Distinct drops repeated references, so a rule listed twice runs
                // once. Results are added as tasks finish, not in array order.
                await Task.WhenAll((fullSearch ? VerificationRules : VerificationRules.Where(rule => rule.IsAutoRule).ToArray()).Distinct().Select(r => ExecuteRuleVerificationAsync(r, token))).ConfigureAwait(false);
            }
            catch (TaskCanceledException)
            {
            }
            catch (OperationCanceledException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// Skips a rule whose parent is not pending and reports VerificationCompleteAsync as true;
        /// in every other case the rule is verified and added on the dispatcher.
        /// </summary>
        private async Task ExecuteRuleVerificationAsync(ICheckupRule verificationRule, CancellationToken token)
        {
            string parentTypeRuleName = verificationRule.ParentRuleType;
            // A null ParentRuleType means the rule has no parent and always goes on to
            // verification.
            if (parentTypeRuleName != null)
            {
                // Parent lookup compares the type name with ParentRuleType in any case, as
                // Rule.FollowingRules does; First throws when no rule matches.
                var parentRule = IoC.Default.GetAll<ICheckupRule>()
                   .ToArray()
                   .First(r => string.Equals(r.GetType().Name.ToLowerInvariant(), parentTypeRuleName, StringComparison.InvariantCultureIgnoreCase));

                // A pending parent is not consulted, so its child runs its own verification.
                if (parentRule.IsPending == false)
                {
                    var success = await parentRule.VerificationCompleteAsync();
                    if (success)
                    {
                        return;
                    }
                }
            }

            // Verification and the Add run on the UI dispatcher because the collection is bound to
            // the view; the awaited task ends when the async lambda finishes.
            await Application.Current.Dispatcher.InvokeAsync(new Func<Task>(async () =>
            {
                var verify = await verificationRule.VerifyAsync(token);

                if (verify != null)
                {
                    var checkupRuleViewModel = new CheckupRuleViewModel(verificationRule, verify);
                    checkupRuleViewModel.OnPendingPropertiesChanged += CheckupRuleViewModelOnOnPendingPropertiesChanged;
                    _ruleError.Add(checkupRuleViewModel);
                }
            })).Task.Unwrap();
        }

        /// <summary>
        /// Only a view model still in the list whose rule is not pending is moved out, marked
        /// pending and announced; a view model no longer listed is ignored, and one whose rule is
        /// already pending throws.
        /// </summary>
        private void CheckupRuleViewModelOnOnPendingPropertiesChanged(object sender, CheckupRuleViewModel viewModel)
        {
            // Guards against events from view models removed by an earlier toggle or a new run.
            if (!_ruleError.Contains(viewModel))
            {
                return;
            }

            var checkupRule = viewModel.CheckupRule;
            if (checkupRule.IsPending == false)
            {
                viewModel.OnPendingPropertiesChanged -= CheckupRuleViewModelOnOnPendingPropertiesChanged;
                _ruleError.Remove(viewModel);
                checkupRule.IsPending = true;
                // Listeners are told only after the item is gone and IsPending is set, so they see
                // the final state.
                OnOnPendingRuleChanged(viewModel);
            }
            else
            {
                throw new InvalidOperationException();
            }
        }

        #region RuleErrorOnCollectionChanged

        private void RuleErrorOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The event arguments are not inspected; the count is simply re-read.
            ItemsCount = _ruleError.Count;
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Detaches all handlers but leaves the items in the list.
        /// </summary>
        public void Dispose()
        {
            _ruleError.CollectionChanged -= RuleErrorOnCollectionChanged;
            foreach (var checkupRuleViewModel in _ruleError)
            {
                checkupRuleViewModel.OnPendingPropertiesChanged -= CheckupRuleViewModelOnOnPendingPropertiesChanged;
            }
        }

        /// <summary>
        /// Lets any display that falls back to ToString show the localized category name.
        /// </summary>
        public override string ToString() => Name;

        #endregion

        #region Notify

        /// <summary>
        /// Protected and virtual so a derived category can change how the event is raised.
        /// </summary>
        protected virtual void OnOnPendingRuleChanged(CheckupRuleViewModel e)
        {
            OnPendingRuleChanged?.Invoke(this, e);
        }

        #endregion
    }
}
