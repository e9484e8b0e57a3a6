/*
 * Connects the heat model service to document save and load. After loading, the ribbon's heat
 * model list is rebuilt first and then the view-mode check runs.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    class HeatModelSaveHandler : ISaveHandler
    {
        public void Save(IDataProvider dataProvider)
        {
            HeatModelService.Default.Save(dataProvider);
        }
    }

    class HeatModelLoadHandler : ILoadHandler
    {
        public void Load(IDataProvider dataProvider, bool mergeOption)
        {
            HeatModelService.Default.Load(dataProvider, mergeOption);
            RibbonHeatTabVM.Default.PopulateHeatModels();
            RibbonHeatTabVM.Default.CheckViewModeCanBeTurnedOn();
        }
    }
}
