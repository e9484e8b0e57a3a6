/*
 * Extension methods that keep an accident explosion pressure on a rib end node as an
 * invariant-culture string in its CustomFields, under the fixed key declared below.
 */
using System;
using System.Globalization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    public static class RibEndNodeProperties
    {
        public const string AccidentExplosionPressureProperty = "Accident.ExplosionPressure";

        public static Double AccidentExplosionPressure(this IRibEndNode ribEndNode)
        {
            if (ribEndNode == null) throw new ArgumentNullException(nameof(ribEndNode));

            // A node without the field reads as 0, and a field holding null is parsed as "0", so
            // both give 0. Other non-numeric text makes Double.Parse throw.
            if (ribEndNode.CustomFields.HasField(AccidentExplosionPressureProperty))
            {
                return Double.Parse(ribEndNode.CustomFields[AccidentExplosionPressureProperty] ?? "0", CultureInfo.InvariantCulture);
            }
            return 0;

        }

        public static void SetAccidentExplosionPressure(this IRibEndNode ribEndNode, Double value)
        {
            if (ribEndNode == null) throw new ArgumentNullException(nameof(ribEndNode));

            // The invariant culture matches the parse above, so 0.004 is stored as "0.004" on any
            // locale.
            ribEndNode.CustomFields[AccidentExplosionPressureProperty] = value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
