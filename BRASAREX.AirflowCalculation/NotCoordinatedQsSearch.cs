using System.Linq;
using System.Collections.Generic;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Lists every rib whose calculated and measured flows run in opposite directions; it enables
    /// no display mode before scanning.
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
                if (RibWithNotCoordinatedQsTemplate.HasNotCoordinatedQs(rib))
                {
                    result.Add(rib);
                }
            }
            return result;
        }
    }
}
