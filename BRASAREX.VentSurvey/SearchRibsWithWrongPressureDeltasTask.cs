/*
 * Counts the ribs that RibProperties.HasWrongMeasuredAirPDelta flags. It checks either every rib
 * in the scene or only the visible ones, depending on UseVisibleRibsOnly.
 */
using System.Collections.Generic;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
    internal class SearchRibsWithWrongPressureDeltasTask
    {
        public bool UseVisibleRibsOnly { get; set; }    

        public int Search()
        {
            var count = 0;

            IList<IRib> ribs;
            
            if (!UseVisibleRibsOnly)
            {
                // ToList turns the enumeration into an indexable list for the loop.
                ribs = IoC.Scene.Ribs().ToList();
            }
            else
            {
                ribs = IoC.Scene.VisibleRibs();
            }

            for (var i = 0; i < ribs.Count; i++)
            {
                if (RibProperties.HasWrongMeasuredAirPDelta(ribs[i]))
                {
                    count++;
                }
            }

            // An empty rib set yields zero.
            return count;
        }
    }
}
