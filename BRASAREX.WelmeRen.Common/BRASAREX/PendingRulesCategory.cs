/*
 * A category built over a caller-supplied collection of rule view models whose rules are pending.
 * It attaches its toggle handler to each item present at construction, attaches it to items added
 * later through CollectionChanged, and detaches it on removal. When an item's command fires and
 * its rule is pending, the item is removed, the rule is set active and OnPendingRuleChanged is
 * raised. CheckupAsync does nothing and AddAndCheckRuleAsync always throws, so items enter only
 * through the shared collection.
 */
namespace BRASAREX
{
    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Threading;
    using System.Threading.Tasks;
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.WelmeRen.Common.Annotations;

    public sealed class PendingRulesCategory : NotifyObject, ICheckupCategory
    {
        [NotNull]
        private readonly ObservableCollection<CheckupRuleViewModel> _pendingRulesObservableCollection;

        private int _itemsCount;

        public event EventHandler<CheckupRuleViewModel> OnPendingRuleChanged;

        public int ItemsCount
        {
            get => _itemsCount;
            private set => SetProperty(ref _itemsCount, value);
        }

        public string Name { get; }

        public ReadOnlyObservableCollection<CheckupRuleViewModel> RuleError { get; }

        public PendingRulesCategory(string name, [NotNull] ObservableCollection<CheckupRuleViewModel> pendingRules)
        {
            // Unlike CheckupCategory, the name is not checked for null.
            Name = name;
            // The collection is used as given, not copied, so the caller's adds and removes show
            // through RuleError and drive the subscriptions.
            _pendingRulesObservableCollection = pendingRules ??
                                                throw new ArgumentNullException(nameof(pendingRules));

            // Items already present are hooked here because CollectionChanged reports only later
            // changes.
            foreach (var viewModel in _pendingRulesObservableCollection)
            {
                viewModel.OnPendingPropertiesChanged += CheckupRuleViewModelOnOnPendingPropertiesChanged;
            }

            _pendingRulesObservableCollection.CollectionChanged += PendingRulesObservableCollectionOnCollectionChanged;

            RuleError = new ReadOnlyObservableCollection<CheckupRuleViewModel>(_pendingRulesObservableCollection);
            // Set directly because no change event has fired yet.
            ItemsCount = RuleError.Count;
        }

        /// <summary>
        /// This category cannot verify rules; callers must add view models to the shared collection
        /// instead.
        /// </summary>
        public Task AddAndCheckRuleAsync(ICheckupRule checkupRule, CancellationToken token)
        {
            throw new InvalidOperationException();
        }

        /// <summary>
        /// The mirror of CheckupCategory's handler: only a pending rule is accepted, and an event
        /// from a rule that is not pending throws.
        /// </summary>
        private void CheckupRuleViewModelOnOnPendingPropertiesChanged(object sender, CheckupRuleViewModel viewModel)
        {
            var checkupRule = viewModel.CheckupRule;
            if (checkupRule.IsPending)
            {
                // The Remove event detaches this handler before IsPending is cleared and listeners
                // are told.
                _pendingRulesObservableCollection.Remove(viewModel);
                checkupRule.IsPending = false;
                OnOnPendingRuleChanged(viewModel);
            }
            else
            {
                throw new InvalidOperationException();
            }
        }

        private void PendingRulesObservableCollectionOnCollectionChanged(object sender,
            NotifyCollectionChangedEventArgs e)
        {
            // Add and Remove read only index 0 of NewItems or OldItems, then jump through goto to
            // the shared count update; the other actions only refresh ItemsCount.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    ((CheckupRuleViewModel) e.NewItems[0]).OnPendingPropertiesChanged +=
                        CheckupRuleViewModelOnOnPendingPropertiesChanged;
                    goto case NotifyCollectionChangedAction.Replace;
                case NotifyCollectionChangedAction.Remove:
                    ((CheckupRuleViewModel) e.OldItems[0]).OnPendingPropertiesChanged -=
                        CheckupRuleViewModelOnOnPendingPropertiesChanged;
                    goto case NotifyCollectionChangedAction.Replace;
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                case NotifyCollectionChangedAction.Reset:
                    ItemsCount = RuleError.Count;
                    break;
                default:
                    // All five defined actions are listed above, so this arm runs only for an
                    // undefined action value.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Nothing to verify; the completed task lets callers await this alongside other
        /// categories.
        /// </summary>
        public Task CheckupAsync(bool fullSearch, CancellationToken token = default)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Detaches from the current items and from the collection, leaving the collection's
        /// contents as they are.
        /// </summary>
        public void Dispose()
        {
            foreach (var viewModel in _pendingRulesObservableCollection)
            {
                viewModel.OnPendingPropertiesChanged -= CheckupRuleViewModelOnOnPendingPropertiesChanged;
            }

            _pendingRulesObservableCollection.CollectionChanged -=
                PendingRulesObservableCollectionOnCollectionChanged;
        }

        private void OnOnPendingRuleChanged(CheckupRuleViewModel e)
        {
            OnPendingRuleChanged?.Invoke(this, e);
        }
    }
}
