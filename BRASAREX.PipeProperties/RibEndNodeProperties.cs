/*
 * Stores and reads the hydraulic properties of a pipe-network end node, and derives flow
 * quantities at the node from its adjacent ribs. Typed properties go through FieldValue and
 * SetFieldValue. A setter writes the value both as invariant-culture text in CustomFields and as a
 * typed object through the node's indexer. A getter returns the typed object if present, else
 * parses the text, else returns a per-property default. CalculateWaterBalance sums signed rib
 * flows at the node, and the consumer velocity and output pressure build on that balance and on
 * OutletHoleDiameter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeProperties
{
    public static class RibEndNodeProperties
    {
        /// <summary>
        /// Keys used both in CustomFields and in the node's indexer. Each getter and setter pair
        /// must use the same key and the same text format, or text written by one will not parse in
        /// the other.
        /// </summary>
        public const string NodeTypeField = "Pipe.NodeType";
        public const string ConsumerTypeField = "Pipe.ConsumerType";
        public const string FlowDemandField = "Pipe.FlowDemand";
        public const string IsTurnedOnField = "Pipe.IsTurnedOn";
        public const string WaterPField = "Pipe.WaterP";
        public const string NodeTypeResistanceField = "Pipe.NodeTypeResistance";
        public const string HydraulicResistanceSpecificField = "Pipe.HydraulicResistanceSpecific";
        public const string HydraulicResistanceLocalField = "Pipe.HydraulicResistanceLocal";
        private const string OutletHoleDiameterField = "Pipe.OutletHoleDiameter";
        /// <summary>
        /// Returned by GetResistanceCommon when neither a typed value nor non-empty text is stored,
        /// so an unset common resistance reads as 0.0 rather than null.
        /// </summary>
        public const double DefaultSpecificNodeR = 0.0;
        private const string ResistanceCommonField = "Pipe.ResistanceCommon";
        public const string DescriptionField = "Pipe.Description";


        public static double? GetResistanceCommon(this IRibEndNode endNode)
        {
            return endNode.FieldValue(ResistanceCommonField,
                FromStrToDouble,
                DefaultSpecificNodeR);
        }

        public static void SetResistanceCommon(this IRibEndNode endNode, double? value)
        {
            if (endNode == null)
                throw new ArgumentNullException(nameof(endNode));

            // A null value compares false here, so null passes and clears the stored text. Only
            // negative numbers are dropped without error, keeping the previous value.
            if (value < 0)
                return;

            endNode.SetFieldValue(ResistanceCommonField,
                value,
                FromDoubleToStr);
        }

        public static double? WaterP(this IRibEndNode endNode)
        {
            // No default is given, so an absent pressure reads back as null.
            return endNode.FieldValue(WaterPField,
                str => FromStrToDouble(str));
        }

        public static void SetWaterP(this IRibEndNode endNode, double? pressure)
        {
            if (endNode == null)
                throw new ArgumentNullException(nameof(endNode));
            endNode.SetFieldValue(WaterPField,
                pressure,
                FromDoubleToStr);
        }

        public static bool IsTurnedOn(this IRibEndNode endNode)
        {
            // Matches the text written by bool.ToString, "True" or "False". Any other text, such
            // as "true", reads as false.
            return endNode.FieldValue(IsTurnedOnField,
                str => str == "True",
                false);
        }

        public static void SetIsTurnedOn(this IRibEndNode endNode, bool isTurnedOn)
        {
            if (endNode == null)
                throw new ArgumentNullException(nameof(endNode));

            endNode.SetFieldValue(IsTurnedOnField,
                isTurnedOn,
                v => v.ToString());
        }

        public static double FlowDemand(this IRibEndNode endNode)
        {
            // This parses the text directly, not through FromStrToDouble, so stored text must be a
            // number. Empty text falls back to 0.0.
            return endNode.FieldValue(FlowDemandField,
                str => double.Parse(str, CultureInfo.InvariantCulture),
                0.0);
        }

        public static void SetFlowDemand(this IRibEndNode endNode, double demand)
        {
            if (endNode == null)
                throw new ArgumentNullException(nameof(endNode));
            // Negative demand is ignored without error, and the previous value stays.
            if (demand < 0)
                return;
            // Cast to double? so the setter shares FromDoubleToStr. A boxed non-null double? is a
            // boxed double, which FieldValue can cast back to double.
            endNode.SetFieldValue(FlowDemandField,
                (double?) demand,
                FromDoubleToStr);
        }

        public static ConsumerTypes ConsumerType(this IRibEndNode endNode)
        {
            // Enum values are stored as their integer in invariant text. An absent field reads as
            // FireValve.
            return endNode.FieldValue(ConsumerTypeField,
                str => (ConsumerTypes) int.Parse(str, CultureInfo.InvariantCulture),
                ConsumerTypes.FireValve);
        }

        public static void SetConsumerType(this IRibEndNode endNode, ConsumerTypes consumerType)
        {
            if (endNode == null)
                throw new ArgumentNullException(nameof(endNode));
            endNode.SetFieldValue(ConsumerTypeField,
                consumerType,
                noeType =>
                    ((int) consumerType).ToString(CultureInfo.InvariantCulture));
        }

        public static NodeTypes NodeType(this IRibEndNode endNode)
        {
            // An absent type reads as PipeJoint. Nodes never given a type therefore count as
            // non-consumers in the velocity, pressure and plug methods.
            return endNode.FieldValue(NodeTypeField,
                str => (NodeTypes) int.Parse(str, CultureInfo.InvariantCulture),
                NodeTypes.PipeJoint);
        }

        public static void SetNodeType(this IRibEndNode endNode, NodeTypes nodeType)
        {
            if (endNode == null)
                throw new ArgumentNullException(nameof(endNode));
            endNode.SetFieldValue(NodeTypeField,
                nodeType, noeType =>
                    ((int) nodeType).ToString(CultureInfo.InvariantCulture));
        }

        public static NodeResistanceTypes NodeResistanceType(this IRibEndNode endNode)
        {
            // Absent reads as DesignData, the case PlugIsClosed tests for.
            return endNode.FieldValue(NodeTypeResistanceField,
                str => (NodeResistanceTypes) int.Parse(str, CultureInfo.InvariantCulture),
                NodeResistanceTypes.DesignData);
        }

        public static void SetNodeResistanceType(this IRibEndNode endNode, NodeResistanceTypes nodeTypeResistance)
        {
            if (endNode == null)
                throw new ArgumentNullException(nameof(endNode));
            endNode.SetFieldValue(NodeTypeResistanceField,
                nodeTypeResistance, nodeTypeResistanceVal =>
                    ((int) nodeTypeResistance).ToString(CultureInfo.InvariantCulture));
        }

        public static string Description(this IRibEndNode endNode)
        {
            // Reads CustomFields only, skipping the typed slot. SetDescription writes only there
            // too, so the two agree. Missing or null text comes back as an empty string.
            var value = endNode.CustomFields[DescriptionField];
            if (!string.IsNullOrEmpty(value))
                return value;
            return string.Empty;
        }

        public static void SetDescription(this IRibEndNode endNode, string value)
        {
            if (endNode == null)
                throw new ArgumentNullException(nameof(endNode));

            endNode.CustomFields[DescriptionField] = value;
        }

        public static double? HydraulicResistanceSpecific(this IRibEndNode endNode)
        {
            // An absent or cleared value reads as 0.0.
            return endNode.FieldValue(HydraulicResistanceSpecificField,
                FromStrToDouble,
                0.0);
        }

        public static void SetHydraulicResistanceSpecific(this IRibEndNode endNode, double? specificR)
        {
            if (endNode == null)
                throw new ArgumentNullException(nameof(endNode));
            if (specificR < 0)
                return;
            endNode.SetFieldValue(HydraulicResistanceSpecificField,
                specificR,
                FromDoubleToStr);
        }

        public static double? OutletHoleDiameter(this IRibEndNode endNode)
        {
            // The default is the largest inner diameter (outer diameter minus twice the wall
            // thickness) among adjacent ribs carrying a water pipe. It is used only when no value
            // is stored. For ribs of 0.1 with wall 0.005 and 0.05 with wall 0.003, it is max(0,
            // 0.09, 0.044) = 0.09.
            var diameter = 0.0;
            var ribs = endNode.AdjacentRibs.Where(r => RibProperties.HasWaterPipe(r)).ToList();
            if (ribs.Any())
            {
                // Prepend(0) keeps the result at 0 or more even if every inner diameter comes out
                // negative.
                diameter = ribs.Select(rib => RibProperties.PipeDiameter(rib) - 2 * RibProperties.PipeWallThickness(rib))
                    .Prepend(0).Max();
            }

            return endNode.FieldValue(OutletHoleDiameterField,
                FromStrToDouble,
                diameter);
        }

        public static void SetOutletHoleDiameter(this IRibEndNode endNode, double? value)
        {
            if (endNode == null)
                throw new ArgumentNullException(nameof(endNode));
            // Null passes this check and clears the stored diameter. After that the getter falls
            // back to the rib-derived default.
            if (value < 0)
                return;
            endNode.SetFieldValue(OutletHoleDiameterField,
                value,
                FromDoubleToStr);
        }

        public static double? HydraulicResistanceLocal(this IRibEndNode endNode)
        {
            return endNode.FieldValue(HydraulicResistanceLocalField,
                FromStrToDouble, 0.0);
        }

        public static void SetHydraulicResistanceLocal(this IRibEndNode endNode, double? value)
        {
            if (endNode == null)
                throw new ArgumentNullException(nameof(endNode));
            // Only values from 0 to 100 inclusive are stored. Out-of-range values leave the old
            // value, and null clears it.
            if (value < 0 || value > 100)
                return;
            endNode.SetFieldValue(HydraulicResistanceLocalField,
                value,
                FromDoubleToStr);
        }

        /// <summary>
        /// Returns the net inflow at the node: flow directed into the node adds its magnitude, and
        /// flow directed out subtracts it. Ribs without a water pipe are skipped.
        /// </summary>
        public static double CalculateWaterBalance(this IRibEndNode endNode)
        {
            if (endNode == null)
                throw new ArgumentNullException(nameof(endNode));

            var balance = 0.0;
            IList<IRib> ribs = endNode.AdjacentRibs;
            for (int i = 0; i < ribs.Count; i++)
            {
                IRib rib = ribs[i];
                if (!RibProperties.HasWaterPipe(rib))
                    continue;
                var q = RibProperties.WaterFlow(rib);
                // A positive flow runs from FromNode to ToNode. So q > 0 with this node as ToNode,
                // or q < 0 with it as FromNode, is inflow. Example: q = 3 into the node, q = -1
                // with the node as FromNode, and q = 2 with the node as FromNode give 3 + 1 - 2 =
                // 2.
                if (q > 0 && ReferenceEquals(rib.ToNode, endNode)
                    || q < 0 && ReferenceEquals(rib.FromNode, endNode))
                {
                    balance += Math.Abs(q);
                }
                else
                {
                    // Everything else is subtracted, including a q of zero, which changes nothing.
                    balance -= Math.Abs(q);
                }
            }

            return balance;
        }

        /// <summary>
        /// Скорость в отверстии
        /// </summary>
        public static double CalculateConsumerWaterVelocity(this IRibEndNode endNode)
        {
            if (endNode == null)
                throw new ArgumentNullException(nameof(endNode));
            // Non-consumers get 0.
            if (endNode.NodeType() != NodeTypes.Consumer)
                return 0;

            var q = CalculateWaterBalance(endNode);
            // Uses the stored or rib-derived diameter. A null diameter is treated as 0, which the
            // area check below turns into a velocity of 0.
            var d = endNode.OutletHoleDiameter() ?? 0;
            var s = Math.PI * d * d / 4;
            // Guards the division, so a zero diameter gives 0 instead of infinity.
            if (s.CompareTo(double.Epsilon) < 0)
                return 0;

            // The sign follows the balance, so net outflow gives a negative velocity. Example: a
            // balance of 0.001 through d = 0.02 gives s ≈ 3.1416e-4 and v ≈ 3.18.
            var v = q / s;

            return v;
        }

        public static double CalculateConsumerOutputPressure(this IRibEndNode endNode)
        {
            if (endNode == null)
                throw new ArgumentNullException(nameof(endNode));
            if (endNode.NodeType() != NodeTypes.Consumer)
                return 0;

            double density = PipeOptions.Default.LiquidDensity;
            double v = endNode.CalculateConsumerWaterVelocity();
            // Dynamic pressure ρv²/2; squaring drops the sign of v. With a density of 1000 and v ≈
            // 3.18, this is about 5060.
            var p = density * v * v / 2;
            return p;
        }

        private static double? FromStrToDouble(string valueStr)
        {
            // Empty text means a cleared value and maps to null. Any other text must be an
            // invariant-culture number, or double.Parse throws FormatException.
            if (string.IsNullOrEmpty(valueStr))
                return null;
            return double.Parse(valueStr, CultureInfo.InvariantCulture);
        }

        private static string FromDoubleToStr(double? value)
        {
            // Null becomes empty text, which FromStrToDouble maps back to null, so values
            // round-trip.
            if (value == null)
                return "";
            return value.Value.ToString(CultureInfo.InvariantCulture);
        }

        private static T FieldValue<T>(this IRibEndNode endNode, string fieldName, Func<string, T> converter,
            T defaultValue = default(T))
        {
            if (endNode == null)
                throw new ArgumentNullException(nameof(endNode));
            if (fieldName == null)
                throw new ArgumentNullException(nameof(fieldName));
            if (converter == null)
                throw new ArgumentNullException(nameof(converter));

            // The typed slot wins over the text, so a value set through SetFieldValue comes back
            // without parsing. The cast expects the object the setter stored, such as a boxed
            // double for the double? properties.
            if (endNode[fieldName] != null)
                return (T) (endNode[fieldName]);

            var valueStr = endNode.CustomFields[fieldName];
            // Null or empty text means nothing is stored, so the caller's default is used.
            if (!string.IsNullOrEmpty(valueStr))
                return converter(valueStr);
            return defaultValue;
        }

        private static void SetFieldValue<T>(this IRibEndNode endNode, string fieldName, T fieldValue,
            Func<T, string> converter)
        {
            if (endNode == null)
                throw new ArgumentNullException(nameof(endNode));
            if (fieldName == null)
                throw new ArgumentNullException(nameof(fieldName));
            if (converter == null)
                throw new ArgumentNullException(nameof(converter));

            // Both stores are written, so later reads see the same value whether they take the
            // typed slot or the text.
            endNode.CustomFields[fieldName] = converter(fieldValue);
            endNode[fieldName] = fieldValue;
        }

        /// <summary>
        /// True only for a consumer whose resistance type is DesignData and whose outlet diameter
        /// is zero or less. An unset diameter falls back to the adjacent ribs' largest inner
        /// diameter. So closing normally needs an explicit 0, unless no adjacent water pipe has a
        /// positive inner diameter.
        /// </summary>
        public static bool PlugIsClosed(this IRibEndNode endNode)
        {
            if (endNode.NodeType() != NodeTypes.Consumer)
                return false;

            if (endNode.NodeResistanceType() == NodeResistanceTypes.DesignData)
                return (endNode.OutletHoleDiameter() ?? 0).CompareTo(0) <= 0;
            return false;
        }

        private static double SetResistanceCommon(IRibEndNode endNode, double value)
        {
            endNode.SetFieldValue(ResistanceCommonField, (double?) value, FromDoubleToStr);
            return value;
        }

        /// <summary>
        /// Сопротивленияе узла без сопротивленя трубопровода
        /// </summary>
        public static double GetFixedResistance(this IRibEndNode endNode)
        {
            return 0;
        }

        /// <summary>
        /// Сопротивление тарцбопровода
        /// </summary>
        private static double GetRibResistance(this IRibEndNode endNode, IRib rib)
        {
            NodeResistanceTypes nodeResistance = endNode.NodeResistanceType();
            double resistance = 0.0;

            //Specific
            if (nodeResistance != NodeResistanceTypes.DesignData)
            {
                resistance = endNode.FieldValue(HydraulicResistanceSpecificField,
                    FromStrToDouble,
                    0.0).GetValueOrDefault();
            }
            else
            {
                //InletDiameter
                var innerDiameter = Math.Max(RibProperties.PipeDiameter(rib) - 2 * RibProperties.PipeWallThickness(rib), 0);
                if (innerDiameter.CompareTo(0) == 0)
                    return SetResistanceCommon(endNode, 0);

                var innerArea = Math.PI * Math.Pow(innerDiameter / 2, 2);

                //OutletHoleDiameter
                var outletHoleDiameter = endNode.OutletHoleDiameter().GetValueOrDefault();
                var outletHoleArea = Math.PI * Math.Pow(outletHoleDiameter / 2, 2);

                var punk = Math.Pow(outletHoleDiameter, 2) / Math.Pow(innerDiameter, 2);
                if (punk.CompareTo(0) == 0)
                    return SetResistanceCommon(endNode, 0);

                var resolver = new DichotomySolver();
                if (!resolver.Solve(angle =>
                    Math.Tan(angle) * (1 + 4 * angle / (Math.PI * Math.Tan(2 * angle))) - (outletHoleArea / innerArea),
                    1E-05, Math.PI/2-1e-5))
                    return SetResistanceCommon(endNode, 0);

                var betta = Math.PI / (Math.PI + 2 * (2 * resolver.Root) / Math.Tan(2 * resolver.Root));
                if (betta.CompareTo(0) == 0)
                    return SetResistanceCommon(endNode, 0);
                var pow = 1 / (punk * betta) - 1;
                resistance = Math.Pow(pow, 2) * PipeOptions.Default.LiquidDensity
                             / (2 * Math.Pow(Math.PI * Math.Pow(innerDiameter, 2) / 4, 2));
            }

            var hydraulicResistanceLocal =
                endNode.FieldValue(HydraulicResistanceLocalField,
                FromStrToDouble,
                0.0).GetValueOrDefault();

            return resistance * (Math.Abs(hydraulicResistanceLocal) < 0.1 ? 1 : hydraulicResistanceLocal);
        }

        private static double GetResistanceOnIdelchik(double heightPlug)
        {
            var polynom = new double[]
                {3.229274, -7.258083, -44.79518, 337.6749, -967.6142, 1404.989, -1022.797, 295.2782};
            var result = polynom.Select((t, i) => t * Math.Pow(heightPlug, i)).Sum();
            return Math.Exp(result * 2.3);
        }
    }
}
