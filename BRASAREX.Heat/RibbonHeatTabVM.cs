using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    /// <summary>
    /// Модель представления вкладки ленты: список теплофизических моделей схемы и режим просмотра
    /// результатов.
    /// </summary>
    internal class RibbonHeatTabVM : ViewModelBase
    {
        public static RibbonHeatTabVM Default { get; } = new RibbonHeatTabVM();

        private bool _viewModeIsApplied;

        public ObservableCollection<HeatModelVM> HeatModels { get; } = new ObservableCollection<HeatModelVM>();

        /// <summary>
        /// Перестраивает список по моделям схемы.
        /// </summary>
        public void PopulateHeatModels()
        {
            HeatModels.Clear();
            foreach (var model in HeatModelService.Default.HeatModels)
                HeatModels.Add(new HeatModelVM(model));
        }

        /// <summary>
        /// Просмотр возможен, когда хотя бы у одной модели есть результаты расчета.
        /// </summary>
        public bool ViewModeCanBeTurnedOn { get; private set; }

        public void CheckViewModeCanBeTurnedOn()
        {
            ViewModeCanBeTurnedOn = HeatModelService.Default.HeatModels.Any(m => m.Data.Count > 0);
            RaisePropertyChanged(nameof(ViewModeCanBeTurnedOn));
        }

        /// <summary>
        /// Включает и выключает режим просмотра; без выбранной модели показывается первая, у которой
        /// есть результаты.
        /// </summary>
        public bool ViewModeIsApplied
        {
            get => _viewModeIsApplied;
            set
            {
                if (value == _viewModeIsApplied)
                    return;

                _viewModeIsApplied = value;
                if (value)
                {
                    if (HeatModelResults.CurrentHeatModel == null)
                        HeatModelResults.CurrentHeatModel = HeatModelService.Default.HeatModels.FirstOrDefault(m => m.Data.Count > 0);
                    HeatModelTimeLine.Default.Refresh();
                    IoC.Scene.EnableDisplayMode(HeatModelViewMode.ModeId);
                }
                else
                    IoC.Scene.DisableDisplayMode(HeatModelViewMode.ModeId);

                RaisePropertyChanged(nameof(ViewModeIsApplied));
            }
        }

        /// <summary>
        /// Отмечает режим просмотра выключенным, когда он выключен на схеме.
        /// </summary>
        public void TurnViewModeOff()
        {
            _viewModeIsApplied = false;
            RaisePropertyChanged(nameof(ViewModeIsApplied));
        }
    }

    /// <summary>
    /// Одна теплофизическая модель в списке вкладки.
    /// </summary>
    internal class HeatModelVM : ViewModelBase
    {
        private RelayCommand _calculateCommand, _continueCommand, _viewModelResultsCommand, _editCommand;

        public HeatModelVM(HeatModel heatModel)
        {
            HeatModel = heatModel;
        }

        public HeatModel HeatModel { get; }

        public string DisplayName => HeatModel.DisplayName;

        /// <summary>
        /// Расчет модели с начала (метод модуля теплофизического расчета).
        /// </summary>
        public ICommand CalculateCommand => _calculateCommand ?? (_calculateCommand = new RelayCommand(args => RunMethod("Heat.HeatCalculation")));

        /// <summary>
        /// Продолжение расчета модели.
        /// </summary>
        public ICommand ContinueCommand => _continueCommand ?? (_continueCommand = new RelayCommand(args => RunMethod("Heat.ContinueHeatCalculation")));

        public ICommand EditCommand => _editCommand ?? (_editCommand = new RelayCommand(args => HeatModelParamsForm.EditHeatModel(HeatModel)));

        /// <summary>
        /// Показывает результаты этой модели на схеме.
        /// </summary>
        public ICommand ViewModelResultsCommand => _viewModelResultsCommand ?? (_viewModelResultsCommand = new RelayCommand(args =>
        {
            if (HeatModel.Data.Count == 0)
                return;

            HeatModelResults.CurrentHeatModel = HeatModel;
            var tab = RibbonHeatTabVM.Default;
            if (tab.ViewModeIsApplied)
            {
                HeatModelTimeLine.Default.Refresh();
                IoC.Scene.Refresh();
            }
            else
                tab.ViewModeIsApplied = true;
        }));

        private void RunMethod(string methodName)
        {
            var method = IoC.Default.GetAll<IExternalMethod>().FirstOrDefault(m => m.MethodName == methodName);
            if (method == null || !method.Execute(HeatModel))
                return;

            RibbonHeatTabVM.Default.CheckViewModeCanBeTurnedOn();
        }
    }
}
