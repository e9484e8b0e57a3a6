/*
 * Drives the scheme checkup panel. It builds one category per rule family enabled in
 * SchemaCheckupOptions, adds a final category for pending rules, and then runs every category's
 * check concurrently. Search always calls CleanUp and then Initialize, so each run rebuilds the
 * categories from the IoC rule registrations and from the pending rules stored by the shell's data
 * provider. Categories raise OnPendingRuleChanged when a rule is put off or reactivated. The
 * handler then moves the rule to the pending list or to its family category and writes the pending
 * set back to the data provider.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;
using Ninject;

namespace BRASAREX
{
    public sealed class SchemeCheckupPanelViewModel : NotifyObject, IDisposable
    {
        /// <summary>
        /// Rule view models shown in the pending category. The collection is replaced on each
        /// Initialize and is also the source written back to the data provider after every pending
        /// change.
        /// </summary>
        private ObservableCollection<CheckupRuleViewModel> _pendingRules;
         
        /// <summary>
        /// Read-only wrapper over _categories, so the view sees adds and clears but cannot change
        /// the collection itself.
        /// </summary>
        public ReadOnlyObservableCollection<ICheckupCategory> Categories { get; }

        private object _treeViewSelectedItem;
        public object TreeViewSelectedItem
        {
            get => _treeViewSelectedItem;
            set => SetProperty(ref _treeViewSelectedItem, value);
        }

        public ICommand SearchCommand { get; }
        public ICommand ShowOptionsCommand { get; }

        public ICommand MakeRulePendingCommand { get; }

        public ICommand MakeRuleActiveCommand { get; }
        

        /// <summary>
        /// Cancels the running search. It is null from CleanUp until the next Search creates a new
        /// one.
        /// </summary>
        CancellationTokenSource _searchingCts;

        private readonly SchemaCheckupOptions _checkupOptions;
        private readonly ObservableCollection<ICheckupCategory> _categories;
        

        public SchemeCheckupPanelViewModel()
        {
            _checkupOptions = SchemaCheckupOptions.Default;

            _categories = new ObservableCollection<ICheckupCategory>();
            Categories = new ReadOnlyObservableCollection<ICheckupCategory>(_categories);


            SearchCommand = new RelayCommand(o => Search(true));
            ShowOptionsCommand = new RelayCommand(ShowOptions);

            MakeRulePendingCommand = new RelayCommand(MakeRulePending);
            MakeRuleActiveCommand = new RelayCommand(MakeRuleActive);
        }

        /// <summary>
        /// The selected node must be a pending rule's view model. Any other node type makes the
        /// cast throw, and an active rule throws InvalidOperationException.
        /// </summary>
        private void MakeRuleActive(object c)
        {
            var item = (CheckupRuleViewModel) TreeViewSelectedItem;

            if (!item.CheckupRule.IsPending)
            {
                throw new InvalidOperationException();
            }

            item.CancelAsPendingCommand.Execute(null);
        }

        /// <summary>
        /// Mirror of MakeRuleActive: the selected rule must currently be active, or the method
        /// throws.
        /// </summary>
        private void MakeRulePending(object c)
        {
            var item = (CheckupRuleViewModel)TreeViewSelectedItem;
            
            if (item.CheckupRule.IsPending)
            {
                throw new InvalidOperationException();
            }

            
            item.SetUsPendingCommand.Execute(null);
        }

        private void ShowOptions(object c)
        {
            var form = new SchemaCheckupOptionsForm
            {
                Owner = IoC.Shell.OwnerForDialogs
            };
            form.ShowDialog();

        }

        /// <summary>
        /// Example: Search(true) cancels and disposes the previous token source, disposes the old
        /// categories, builds fresh ones, and awaits all their CheckupAsync calls with a new token.
        /// A later Search or CleanUp cancels this run through that token.
        /// </summary>
        public async void Search(bool fullSearch = false)
        {
            CleanUp();
            Initialize();

            _searchingCts = new CancellationTokenSource();

            var searchingCtsToken = _searchingCts.Token;

            // All categories are started before any of them is awaited, so they run side by side.
            // An empty category list completes at once.
            await Task.WhenAll(_categories.Select(c => c.CheckupAsync(fullSearch, searchingCtsToken)));

        }

        /// <summary>
        /// Must run after CleanUp has emptied _categories, because this method only appends to it.
        /// </summary>
        private void Initialize()
        {
            var allRules = IoC.Default.GetAll<ICheckupRule>().ToArray();

            // With a file-based provider whose file name is blank, the pending flag is first
            // cleared on every registered rule. After that, only the provider's pending list below
            // can mark rules as pending.
            if (IoC.Shell.DataProvider is IFileDataProvider fileDataProvider &&
                string.IsNullOrWhiteSpace(fileDataProvider.FileName))
            {
                foreach (var checkupRule in allRules)
                {
                    checkupRule.IsPending = false;
                }
            }

            var pendingRules = IoC.Shell.DataProvider.GetPendingCheckupRules().ToArray();

            foreach (var pendingRule in pendingRules)
            {
                pendingRule.IsPending = true;
            }

            // Exclusion is by exact runtime type. If a pending rule is of type X, every registered
            // rule whose type is exactly X drops out of the active set, while subclasses of X
            // stay.
            var allPendingTypes = pendingRules.Select(p => p.GetType());

            var activeRules = allRules.Where(r => allPendingTypes.All(t => t != r.GetType())).ToArray();


            // Each enabled option adds one category holding the active rules of its family. A
            // disabled option leaves its family out entirely, so its rules are neither checked nor
            // found again when they are reactivated.
            if (_checkupOptions.SchemeBuilding)
            {
                var schemeBuildingRules = activeRules.OfType<SchemeBuildingRule>().ToArray();
                var schemeBuilding = new SchemeBuildingCheckupCategory(schemeBuildingRules);
                _categories.Add(schemeBuilding);
            }

            if (_checkupOptions.ModelBuilding)
            {
                var schemeBuildingRules = activeRules.OfType<ModelBuildingRule>().ToArray();
                var schemeBuilding = new ModelBuildingCheckupCategory(schemeBuildingRules);
                _categories.Add(schemeBuilding);
            }

            if (_checkupOptions.Modeling)
            {
                var schemeBuildingRules = activeRules.OfType<ModelingRule>().ToArray();
                var schemeBuilding = new ModelingCheckupCategory(schemeBuildingRules);
                _categories.Add(schemeBuilding);
            }

            if (_checkupOptions.MineSites)
            {
                var schemeBuildingRules = activeRules.OfType<MineSitesRule>().ToArray();
                var schemeBuilding = new MineSitesCheckupCategory(schemeBuildingRules);
                _categories.Add(schemeBuilding);
            }

            if (_checkupOptions.EmergencyResponsePlan)
            {
                var schemeBuildingRules = activeRules.OfType<EmergencyResponsePlanRule>().ToArray();
                var schemeBuilding = new EmergencyResponsePlanCheckupCategory(schemeBuildingRules);
                _categories.Add(schemeBuilding);
            }

            if (_checkupOptions.AirQuantityCalculation)
            {
                var amountAirCalculationRules = activeRules.OfType<AmountAirCalculationRule>().ToArray();
                var schemeBuilding = new AmountAirCalculationCheckupCategory(amountAirCalculationRules);
                _categories.Add(schemeBuilding);
            }

            if (_checkupOptions.MilestonesCheckupCategory)
            {
                var milestonesRules = activeRules.OfType<MilestonesRule>().ToArray();
                var milestonesCheckupCategory = new MilestonesCheckupCategory(milestonesRules);
                _categories.Add(milestonesCheckupCategory);
            }


            var errorCategoryName = IoC.Language.IsEnglish ? "Pending verification" : "Отложенные правила";

            foreach (var checkupRule in pendingRules)
            {
                checkupRule.SetupPendingErrorName();
            }

            // Pending rules get empty verification lists because they are not checked.
            _pendingRules = new ObservableCollection<CheckupRuleViewModel>
            (
                pendingRules.Select(r => new CheckupRuleViewModel(r, new Verifications(new VerificationItem[0])))
            );

            // Added after all the family categories, so it is always last.
            var pendingCategory = new PendingRulesCategory(errorCategoryName, _pendingRules);
            _categories.Add(pendingCategory);

            // Every category is subscribed, the pending one included. CleanUp removes these
            // subscriptions before disposing the categories.
            foreach (var checkupCategory in _categories)
            {
                checkupCategory.OnPendingRuleChanged += CategoryOnOnPendingRuleChanged;
            }
        }

        /// <summary>
        /// A rule that becomes pending has its verification items cleared, gets its pending error
        /// name, and joins _pendingRules. A reactivated rule is handed to the first category
        /// matching its family type and is rechecked without cancellation.
        /// </summary>
        private async void CategoryOnOnPendingRuleChanged(object sender, CheckupRuleViewModel viewModel)
        {
            var checkupRule = viewModel.CheckupRule;
            
            if (checkupRule.IsPending)
            {
                viewModel.VerificationItems.Clear();

                checkupRule.SetupPendingErrorName();

                _pendingRules.Add(viewModel);
            }
            else
            {
                ICheckupCategory category = null;

                switch (checkupRule)
                {
                    case SchemeBuildingRule _:
                        category = _categories.FirstOrDefault(c => c is SchemeBuildingCheckupCategory);
                        break;
                    case MineSitesRule _:
                        category = _categories.FirstOrDefault(c => c is MineSitesCheckupCategory);
                        break;
                    case ModelBuildingRule _:
                        category = _categories.FirstOrDefault(c => c is ModelBuildingCheckupCategory);
                        break;
                    case ModelingRule _:
                        category = _categories.FirstOrDefault(c => c is ModelingCheckupCategory);
                        break;
                    case EmergencyResponsePlanRule _:
                        category = _categories.FirstOrDefault(c => c is EmergencyResponsePlanCheckupCategory);
                        break;
                    case AmountAirCalculationRule _:
                        category = _categories.FirstOrDefault(c => c is AmountAirCalculationCheckupCategory);
                        break;
                    case MilestonesRule _:
                        category = _categories.FirstOrDefault(c => c is MilestonesCheckupCategory);
                        break;
                }

                // The category is null when its family's option is off, and then the rule is not
                // added to any category.
                if (category != null)
                {
                    await category.AddAndCheckRuleAsync(checkupRule, CancellationToken.None);
                }
            }

            // Runs in both branches, after any recheck has completed, and stores the current
            // pending rule set in the data provider.
            IoC.Shell.DataProvider.AddPendingCheckupRules
            (
                _pendingRules.Select(p => p.CheckupRule).ToArray()
            );
        }

        /// <summary>
        /// Can be called more than once: the token source is set to null after disposal, and the
        /// category list ends up empty.
        /// </summary>
        public void CleanUp()
        {
            if (_searchingCts != null)
            {
                _searchingCts.Cancel();
                _searchingCts.Dispose();
                _searchingCts = null;
            }


            // Because handlers are removed before disposal, events that categories raise during or
            // after Dispose no longer reach this view model.
            foreach (var checkupCategory in _categories)
            {
                checkupCategory.OnPendingRuleChanged -= CategoryOnOnPendingRuleChanged;
            }

            foreach (var category in _categories)
            {
                category.Dispose();
            }
            
            _categories.Clear();
        }

        public void Dispose()
        {
            CleanUp();
        }
    }
}
