/*
 * View model for the schema check panel. It runs the enabled verification rules and turns their
 * results into a flat list (Results) and a tree of top-level categories (TopCategories).
 * StartCheck queues each rule's work as an idle callback, and each callback rebuilds both
 * displayed collections from one results list that grows from callback to callback. Results of two
 * rule types, IndividualTypeNotDefined and NotCorrectPositionOfVentSupplySubnet, also get one
 * extra entry per error object in both the tree and the flat list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;
using System.Collections.ObjectModel;
using System.Linq;
using Ninject;

namespace BRASAREX
{
    public class SchemaControlPanelVM : ViewModelBase
    {
        private readonly SmartCollection<SchemaControlTreeVM> _topCategories = new SmartCollection<SchemaControlTreeVM>();
        /// <summary>
        /// Each get returns a new read-only wrapper over _topCategories; the wrapper still reflects
        /// later changes to the underlying collection.
        /// </summary>
        public ReadOnlyObservableCollection<SchemaControlTreeVM> TopCategories => new ReadOnlyObservableCollection<SchemaControlTreeVM>(_topCategories);

        private readonly SmartCollection<SchemaControlTreeVM> _allCategories = new SmartCollection<SchemaControlTreeVM>();

        /// <summary>
        /// Сообщения
        /// </summary>
        private SmartCollection<SchemaControlCheckResultVM> _results = new SmartCollection<SchemaControlCheckResultVM>();
        

        private SchemaControlTreeVM _selectedCategory;
        private RelayCommand _startCheckCommand;
        private RelayCommand _showOptions;
        public ICommand StartCheckCommand => _startCheckCommand ?? (_startCheckCommand = new RelayCommand(args => StartCheck()));
        public ICommand ShowOptions => _showOptions ?? (_showOptions = new RelayCommand(args => StartShowOptions()));
        public ReadOnlyObservableCollection<SchemaControlCheckResultVM> Results => new ReadOnlyObservableCollection<SchemaControlCheckResultVM>(_results);




        /// <summary>
        /// Класс отображение проверки параметров схемы вентиляции
        /// </summary>
        public SchemaControlPanelVM()
        {
        }


        /// <summary>
        /// Запуск проверки
        /// </summary>
        public void StartCheck()
        {
            _results.Clear();
            _topCategories.Clear();
            // Only rules flagged IsNewVerification whose RuleId is listed in
            // SchemaControlOptions.Default.RulesId are run. ToList fixes that set before any
            // callback is queued.
            var rules = IoC.Default.GetAll<IVerificationRule>().Where(w => w.IsNewVerification && SchemaControlOptions.Default.RulesId.Contains(w.RuleId)).ToList();
            // This list is shared by every queued callback. Each callback adds its rule's results
            // to it, so the last callback to run sees the results of all rules.
            List<VerificationResult> results = new List<VerificationResult>();
            foreach (var rule in rules)
            {
                // Verify runs inside the idle callback, and it is the clears in here that make
                // each rebuild start from empty.
                UIHelpers.InvokeOnIdle(() =>
                {
                    _results.Clear();
                    _topCategories.Clear();
                    results.AddRange(rule.Verify());
                    // Only the first Error-type result is checked. When its ErrorMessage is
                    // non-empty, IndividualTypeNotDefined results are removed from the shared
                    // list, so later callbacks no longer see them either.
                    if (!string.IsNullOrEmpty(results.FirstOrDefault(a => a.Inspector.RuleType == VerificationRuleTypes.Error)
                        ?.ErrorMessage))
                    {
                        results = results.Where(w => w.Inspector.RuleType != VerificationRuleTypes.IndividualTypeNotDefined).ToList();
                    }
                    // Same pattern for General: a non-empty message on the first General result
                    // drops every Warning and Comment result.
                    if (!string.IsNullOrEmpty(results.FirstOrDefault(a => a.Inspector.RuleType == VerificationRuleTypes.General)
                        ?.ErrorMessage))
                    {
                        results = results.Where(w => w.Inspector.RuleType != VerificationRuleTypes.Warning && w.Inspector.RuleType != VerificationRuleTypes.Comment).ToList();
                    }
                    // Results are ordered by the declared order of the Severity enum, and each one
                    // then becomes a top-level node with no children yet.
                    _results.AddRange(results.OrderBy(r => r.Severity).Select(r => new SchemaControlCheckResultVM(r)));
                    foreach (var resultxCategoriesVm in _results)
                    {
                        _topCategories.Add(new SchemaControlTreeVM()  { ErrorMessage = resultxCategoriesVm.ErrorMessage,CommentMessage = resultxCategoriesVm.CommentMessage,Inspector = resultxCategoriesVm.Result.Inspector, Severity = resultxCategoriesVm.Result.Severity });
                    }   
                    if (results.Any(w => w.Inspector.RuleType == VerificationRuleTypes.IndividualTypeNotDefined))
                    {
                        // Only the first matching result and node are used. A matching category
                        // exists whenever result is found, because every entry already in _results
                        // got a top-level node in the loop above.
                        var result = _results.FirstOrDefault(w =>
                            w.Result.Inspector.RuleType == VerificationRuleTypes.IndividualTypeNotDefined);
                        var category = _topCategories.FirstOrDefault(f =>
                            f.Inspector.RuleType == VerificationRuleTypes.IndividualTypeNotDefined);
                        if (result != null)
                        {
                            var ribs = IoC.Scene.Ribs().ToList();
                            foreach (Guid errorObject in result.ErrorObjects)
                            {
                                // Error objects are rib ids looked up among the scene's ribs. A
                                // found name gets a trailing comma, so rib "A" gives "Для
                                // выработки A, не задан тип", while an unknown id leaves the name
                                // blank.
                                var ribName = ribs.FirstOrDefault(f => f.Id == errorObject)?.Name;
                                ribName = !string.IsNullOrEmpty(ribName) ? ribName + "," : string.Empty;
                                category.AddChildCategory(new SchemaControlCheckResultVM()
                                {CommentMessage = string.Empty, HiddenField = errorObject, ErrorMessage = $"Для выработки {ribName} не задан тип", Result = result.Result });
                                _results.Add(new SchemaControlCheckResultVM()
                                { Result = result?.Result, ErrorMessage = $"Для выработки {ribName} не задан тип", HiddenField = errorObject });
                            }
                        }
                    }

                    if (results.Any(w => w.Inspector.RuleType == VerificationRuleTypes.NotCorrectPositionOfVentSupplySubnet))
                    {
                        var result = _results.FirstOrDefault(w =>
                            w.Result.Inspector.RuleType == VerificationRuleTypes.NotCorrectPositionOfVentSupplySubnet);
                        var category = _topCategories.FirstOrDefault(f =>
                            f.Inspector.RuleType == VerificationRuleTypes.NotCorrectPositionOfVentSupplySubnet);
                        if (result != null)
                        {
                            // AddChildCategory inserts at the front, so walking backwards puts the
                            // tree children in ascending order. With three objects the tree shows
                            // Подсеть 1, 2, 3, while the flat list receives them as 3, 2, 1.
                            for (var i = result.ErrorObjects.Count-1; i >=0 ; i--)
                            {
                                var errorObject = result.ErrorObjects[i];
                                category.AddChildCategory(new SchemaControlCheckResultVM()
                                    {CommentMessage = string.Empty, HiddenField = errorObject, ErrorMessage = $"Подсеть {i+1}", Result = result.Result});
                                _results.Add(new SchemaControlCheckResultVM()
                                { Result = result?.Result, ErrorMessage = $"Подсеть {i + 1}", HiddenField = errorObject });
                            }
                        }
                    }
                });
            }       
        }


        public void StartShowOptions()
        {
            // Opens a modal dialog owned by the shell's dialog owner window.
            new SchemaControlOptionsForm() { Owner = IoC.Shell.OwnerForDialogs }.ShowDialog();
        }
        
       
    }
}
