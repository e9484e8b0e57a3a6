/*
 * View model of the rock mass editor window. The model list comes from the shared
 * RockHeatModelService and is copied on every read. The selected model drives the vent scheme and
 * heat distribution lists, which are copies as well, so commands raise change notifications after
 * editing to make the bound lists reread. Calculation goes to an external method looked up by
 * name, and viewing goes to RockHeatDistributionVM.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    /// <summary>
    /// Модель представления окна редактирования породного массива: модели схемы (добавление, удаление,
    /// значения выбранной модели, её схемы проветривания) и их распределения температур, которые можно
    /// добавить, рассчитать и просмотреть.
    /// </summary>
    internal class RockHeatEditorVM : ViewModelBase
    {
        private RelayCommand _calculateCommand, _viewCommand, _addHeatModelCommand, _removeHeatModelCommand,
            _addVentSchemeCommand, _removeVentSchemeCommand, _addHeatDistributionCommand, _removeHeatDistributionCommand;
        private RockHeatModel _selectedHeatModel;

        /// <summary>
        /// A new list on every read, so the view sees additions or removals only after HeatModels
        /// is raised.
        /// </summary>
        public IEnumerable<RockHeatModel> HeatModels => RockHeatModelService.Default.HeatModels.ToList();

        /// <summary>
        /// Выбранная модель: её значения, схемы проветривания и распределения редактируются в окне.
        /// </summary>
        public RockHeatModel SelectedHeatModel
        {
            get => _selectedHeatModel;
            set
            {
                _selectedHeatModel = value;
                RaisePropertyChanged();
                RaisePropertyChanged(nameof(VentSchemes));
                RaisePropertyChanged(nameof(HeatDistributions));
                // Only the commands whose CanExecute depends on the selection are refreshed. A
                // command the view has not requested yet is still null and is skipped.
                foreach (var command in new[] { _removeHeatModelCommand, _addVentSchemeCommand, _addHeatDistributionCommand })
                    command?.RefreshCanExecute();
            }
        }

        /// <summary>
        /// Null when no model is selected.
        /// </summary>
        public IEnumerable<RockVentilationScheme> VentSchemes => SelectedHeatModel?.VentSchemes.ToList();

        public IEnumerable<RockHeatDistribution> HeatDistributions => SelectedHeatModel?.HeatDistributions.ToList();

        /// <summary>
        /// Добавляет новую модель (значения по умолчанию) и выбирает её.
        /// </summary>
        public ICommand AddHeatModelCommand => _addHeatModelCommand ?? (_addHeatModelCommand = new RelayCommand(args =>
        {
            var model = new RockHeatModel();
            RockHeatModelService.Default.AddHeatModel(model);
            RaisePropertyChanged(nameof(HeatModels));
            // HeatModels is raised first so that the list already contains the new model when it
            // becomes selected.
            SelectedHeatModel = model;
        }));

        public ICommand RemoveHeatModelCommand => _removeHeatModelCommand ?? (_removeHeatModelCommand = new RelayCommand(args => SelectedHeatModel != null, args =>
        {
            RockHeatModelService.Default.RemoveHeatModel(SelectedHeatModel.Id);
            // The selection is cleared before the list is reread, so the view does not keep a
            // removed model selected.
            SelectedHeatModel = null;
            RaisePropertyChanged(nameof(HeatModels));
        }));

        public ICommand AddVentSchemeCommand => _addVentSchemeCommand ?? (_addVentSchemeCommand = new RelayCommand(args => SelectedHeatModel != null, args =>
        {
            SelectedHeatModel.AddVentScheme(new RockVentilationScheme());
            RaisePropertyChanged(nameof(VentSchemes));
        }));

        /// <summary>
        /// Удаляет схему проветривания (параметр команды) из выбранной модели.
        /// </summary>
        public ICommand RemoveVentSchemeCommand => _removeVentSchemeCommand ?? (_removeVentSchemeCommand = new RelayCommand(args =>
        {
            // Needs a selected model and a RockVentilationScheme parameter; otherwise the call or
            // the cast throws.
            SelectedHeatModel.RemoveVentScheme((RockVentilationScheme)args);
            RaisePropertyChanged(nameof(VentSchemes));
        }));

        public ICommand AddHeatDistributionCommand => _addHeatDistributionCommand ?? (_addHeatDistributionCommand = new RelayCommand(args => SelectedHeatModel != null, args =>
        {
            SelectedHeatModel.AddHeatDistribution(new RockHeatDistribution());
            RaisePropertyChanged(nameof(HeatDistributions));
        }));

        /// <summary>
        /// Удаляет распределение (параметр команды) из выбранной модели.
        /// </summary>
        public ICommand RemoveHeatDistributionCommand => _removeHeatDistributionCommand ?? (_removeHeatDistributionCommand = new RelayCommand(args =>
        {
            // Needs a selected model and a RockHeatDistribution parameter; otherwise the call or
            // the cast throws.
            SelectedHeatModel.RemoveHeatDistribution((RockHeatDistribution)args);
            RaisePropertyChanged(nameof(HeatDistributions));
        }));

        /// <summary>
        /// Рассчитывает распределение (параметр команды) методом модуля теплофизического расчета.
        /// </summary>
        public ICommand CalculateCommand => _calculateCommand ?? (_calculateCommand = new RelayCommand(args =>
        {
            var distribution = (RockHeatDistribution)args;
            // The owning model is found by searching all models for the distribution, not only the
            // selected one. First throws if no model holds the distribution.
            var model = RockHeatModelService.Default.HeatModels.First(m => m.HeatDistributions.Contains(distribution));
            // The external method named "Heat.RockHeatCalculation" receives the model and the
            // distribution as a tuple. If no such method is registered, nothing happens.
            IoC.Default.GetAll<IExternalMethod>().FirstOrDefault(m => m.MethodName == "Heat.RockHeatCalculation")
                ?.Execute(Tuple.Create(model, distribution));
        }));

        /// <summary>
        /// Opening the view form is left to RockHeatDistributionVM.
        /// </summary>
        public ICommand ViewCommand => _viewCommand ?? (_viewCommand = new RelayCommand(args => RockHeatDistributionVM.OpenViewForm((RockHeatDistribution)args)));
    }
}
