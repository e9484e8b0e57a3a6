using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    /// <summary>
    /// Модель представления окна редактирования породного массива: модели схемы и их распределения
    /// температур, которые можно рассчитать и просмотреть.
    /// </summary>
    internal class RockHeatEditorVM : ViewModelBase
    {
        private RelayCommand _calculateCommand, _viewCommand;

        public IEnumerable<RockHeatModel> HeatModels => RockHeatModelService.Default.HeatModels.ToList();

        /// <summary>
        /// Рассчитывает распределение (параметр команды) методом модуля теплофизического расчета.
        /// </summary>
        public ICommand CalculateCommand => _calculateCommand ?? (_calculateCommand = new RelayCommand(args =>
        {
            var distribution = (RockHeatDistribution)args;
            var model = RockHeatModelService.Default.HeatModels.First(m => m.HeatDistributions.Contains(distribution));
            IoC.Default.GetAll<IExternalMethod>().FirstOrDefault(m => m.MethodName == "Heat.RockHeatCalculation")
                ?.Execute(Tuple.Create(model, distribution));
        }));

        public ICommand ViewCommand => _viewCommand ?? (_viewCommand = new RelayCommand(args => RockHeatDistributionVM.OpenViewForm((RockHeatDistribution)args)));
    }
}
