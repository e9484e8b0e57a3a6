using System.Linq;
using System.Collections.Generic;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Lists every rib that fails HasWrongMeasuredAirPDelta; it enables no display mode before
    /// scanning.
    /// </summary>
    class NotCoordinatedQsSearch:VentilationSearch
    {
        public override string DisplayName => _mode.DisplayName;

        public override string Description => _mode.Description;

        private DisplayRibsNotCoordinatedQsMode _mode = new DisplayRibsNotCoordinatedQsMode();
        public override IList<ITextSearchable> Search()
        {
            List<ITextSearchable> result = new List<ITextSearchable>();
            List<IRib> items = IoC.Scene.Ribs().ToList();
            for (int index = 0; index < items.Count; index++)
            {
                IRib rib = items[index];
                // This uses the same test as WrongPressureDeltasSearch, so both entries return the
                // same ribs.
                if (RibProperties.HasWrongMeasuredAirPDelta(rib))
                {
                    result.Add(rib);
                }
            }
            return result;
        }
    }
}
