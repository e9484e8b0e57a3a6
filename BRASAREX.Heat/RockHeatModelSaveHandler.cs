/*
 * Connects the rock heat model service to document save and load. Unlike the heat model load
 * handler, loading here refreshes no ribbon state.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    class RockHeatModelSaveHandler : ISaveHandler
    {
        public void Save(IDataProvider dataProvider)
        {
            RockHeatModelService.Default.Save(dataProvider);
        }
    }

    class RockHeatModelLoadHandler : ILoadHandler
    {
        public void Load(IDataProvider dataProvider, bool mergeOption)
        {
            RockHeatModelService.Default.Load(dataProvider, mergeOption);
        }
    }
}
