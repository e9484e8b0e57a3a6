/*
 * Extension setters that store rib end node values as strings in the node's CustomFields map. Each
 * call replaces whatever was stored under its key.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AeroNetDataProvider
{
    internal static class RibEndNodeProperties
    {
        public static void SetHasAtmosphereConnection(this IRibEndNode ribEndNode, bool value)
        {
            if (ribEndNode == null)
            {
                throw new ArgumentNullException("ribEndNode");
            }

            // bool.ToString writes "True" or "False".
            ribEndNode.CustomFields["HasAtmosphereConnection"] = value.ToString();
        }

        public static void SetReducedAirPressure(this IRibEndNode ribEndNode, double value)
        {
            if (ribEndNode == null)
            {
                throw new ArgumentNullException("ribEndNode");
            }

            // Invariant culture keeps a '.' decimal separator, so 101.3 is stored as "101.3" under
            // any locale.
            ribEndNode.CustomFields["ReducedAirPressure"] = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
