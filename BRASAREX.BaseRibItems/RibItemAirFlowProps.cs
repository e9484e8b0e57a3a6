/*
 * Extension methods that keep a rib item's airflow side in its custom fields under one key and
 * read it back as a nullable bool.
 */
using System;
using System.Globalization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.BaseRibItems
{
    internal static class RibItemAirFlowProps
    {
        public const string AirFlowPosition = "BoolFlowPositionOnRib";

        /// <summary>
        /// Accepts any text that bool.TryParse parses, and also "1" or "0". Any other stored value
        /// yields null.
        /// </summary>
        public static bool? GetAirFlowPosition(this IRibItem AirFlow)
        {
            if (AirFlow == null) throw new ArgumentNullException("AirFlow");

            var storedValue = AirFlow.CustomFields[AirFlowPosition];
            if (bool.TryParse(storedValue, out var FlowPos))
            {
                return FlowPos;
            }

            if (storedValue == "1") return true;
            if (storedValue == "0") return false;

            return null;
        }

        /// <summary>
        /// Writes "1" for true and "0" for both false and null, formatted with the invariant
        /// culture.
        /// </summary>
        public static void SetAirFlowPosition(this IRibItem AirFlow, bool? FlowPosition)
        {
            if (AirFlow == null) throw new ArgumentNullException("AirFlow");
            var FlowPos = 0;
            if (FlowPosition == true)
            {
                FlowPos = 1;
            }
            AirFlow.CustomFields[AirFlowPosition] = FlowPos.ToString(CultureInfo.InvariantCulture);
        }
    }
}
