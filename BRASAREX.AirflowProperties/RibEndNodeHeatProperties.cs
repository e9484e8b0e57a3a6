/*
 * Extension methods on IRibEndNode that read and write heat data for a junction. Measured air
 * temperature and relative humidity come from the latest entry in IoC.Measurements. Before that
 * lookup, a value still held in the matching legacy custom field is turned into a new measurement,
 * and the field is cleared. Wall temperature and the manual gas concentration are kept as
 * invariant-culture strings in custom fields. The Tgd methods and GasConcentration read the
 * current heat model at the current time only while the heat-model display mode is on. They mix
 * the per-rib profile values of adjacent ribs, weighting each inflow by the absolute value of its
 * flow.
 */
using System;
using System.Globalization;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Heat-related values for junctions. Readings come from stored measurements or custom fields,
    /// and modelled values come from the current heat-model results.
    /// </summary>
    public static class RibEndNodeHeatProperties
    {
        /// <summary>
        /// These strings are custom-field keys. Values already stored under a key are no longer
        /// read if the key is renamed.
        /// </summary>
        public const string MeasuredAirTField = "Heat.ActualAirT";
        public const string WallTField = "Heat.WallTemperature";
        public const string HumidityField = "Heat.AirRelativeHumidity";
        public const string GasConcentrationField = "Heat.GasConcentration";
        /// <summary>
        /// The display mode checked with IoC.Scene.HasDisplayModeEnabled. It switches the humidity
        /// and gas readers between stored values and heat-model results.
        /// </summary>
        public static readonly Guid HeatModelViewModeId = new Guid(
            "627d0ce7-2eb4-459e-b136-4b38f722a9bb"
            );


        /// <summary>
        /// Returns the latest air-temperature measurement for the node, or null when there is none.
        /// Calling it can write to the measurement store and to the custom field.
        /// </summary>
        public static double? MeasuredAirT(this IRibEndNode endNode)
        {
            if (endNode == null) throw new ArgumentNullException(nameof(endNode));
            // Any legacy custom-field value is moved into the measurement store first, so the
            // latest measurement includes it.
            ReadLegacyAirT(endNode);
            var measurement = IoC.Measurements.LastMeasurement(endNode.Id, AirTemperatureQuantity.IdValue);
            return measurement?.MeasuredValue();
        }
        private static double? MeasuredAirTObsolete(this IRibEndNode endNode)
        {
            if (endNode == null) throw new ArgumentNullException(nameof(endNode));
            // Parsing uses the invariant culture, matching SetMeasuredAirT, so a stored value
            // reads back the same under any locale. A non-numeric string makes double.Parse throw.
            var value = endNode.CustomFields[MeasuredAirTField];
            if (!string.IsNullOrEmpty(value))
            {
                return double.Parse(value, CultureInfo.InvariantCulture);
            }
            return null;
        }

        private static void ReadLegacyAirT(this IRibEndNode endNode)
        {
            // Migration side effect: the stored reading is added and the custom field is cleared,
            // so it runs at most once per value.
            var legacy = endNode.MeasuredAirTObsolete();
            if (legacy != null)
            {
                // The measurement is added before the custom field is cleared. If adding fails,
                // the legacy value stays in place and is migrated again on the next read.
                var newValue = new Measurement()
                {
                    ObjectId = endNode.Id,
                    TypeId = AirTMeasurementType.IdValue
                };
                MeasurementProps.SetTemperature(newValue, legacy.Value);
                IoC.Measurements.AddMeasurement(new[] { newValue });
                endNode.CustomFields[MeasuredAirTField] = null;
            }
        }

        /// <summary>
        /// Writes only the legacy custom field, and null clears it. The next MeasuredAirT call
        /// moves a written value into the measurement store.
        /// </summary>
        [Obsolete]
        public static void SetMeasuredAirT(this IRibEndNode ribEndNode, double? actualAirT)
        {
            if (ribEndNode == null) throw new ArgumentNullException("ribEndNode");
            if (actualAirT.HasValue)
                ribEndNode.CustomFields[MeasuredAirTField] = actualAirT.Value.ToString(CultureInfo.InvariantCulture);
            else
                ribEndNode.CustomFields[MeasuredAirTField] = null;
        }

        public static double CalculateMixedAirT(this IRibEndNode node)
        {
            // Flow-weighted mix of the air arriving at this junction. Each inflow contributes the
            // upstream temperature plus that rib's temperature change.
            var ribEnds = node.AdjacentRibs.ToList();
            var ribEndsCount = ribEnds.Count;

            double denominator = 0.0;
            double numerator = 0.0;

            for (int i = 0; i < ribEndsCount; i++)
            {
                var rib = ribEnds[i];

                // Ribs with no survey flow carry no air and are skipped, so they add nothing to
                // either sum.
                var tsurveyQ = RibHeatProperties.TSurveyQ(rib);
                if (Math.Abs(tsurveyQ) < double.Epsilon)
                    continue;

                var initialAirT = 0.0;

                // Positive flow runs FromNode to ToNode, so only ribs whose flow enters this node
                // are counted.
                if (rib.ToNode == node)
                {
                    // Seen from the ToNode side, the flow enters this node only when it is
                    // positive.
                    if (tsurveyQ <= 0) continue;
                    initialAirT = RibEndNodeProperties.AirT(rib.FromNode);
                }

                if (rib.FromNode == node)
                {
                    // Seen from the FromNode side, the flow enters this node only when it is
                    // negative. Zero was already skipped above.
                    if (tsurveyQ > 0) continue;
                    initialAirT = RibEndNodeProperties.AirT(rib.ToNode);
                }

                var tsurveyDeltaT = RibHeatProperties.TSurveyAirTDelta(rib);

                // Example: an inflow of Q = 10 from a node at 20 °C with a rib change of +2, plus
                // a reversed Q = -5 from a node at 30 °C with a change of -1, gives (10*22 + 5*29)
                // / 15 = 365 / 15, about 24.3 °C.
                numerator += Math.Abs(tsurveyQ) * (initialAirT + tsurveyDeltaT);
                denominator += Math.Abs(tsurveyQ);

            }
            if (denominator > 0)
            {
                return numerator / denominator;
            }
            // With no inflow, for example zero flow everywhere, the junction's own temperature is
            // used.
            return RibEndNodeProperties.AirT(node);
        }

        /// <summary>
        /// Only a null field counts as unset. Otherwise the stored string is parsed with the
        /// invariant culture written by SetWallT.
        /// </summary>
        public static double WallT(this IRibEndNode ribEndNode)
        {
            if (ribEndNode == null) throw new ArgumentNullException("ribEndNode");
            if (ribEndNode.CustomFields[WallTField] != null)
                return double.Parse(ribEndNode.CustomFields[WallTField], CultureInfo.InvariantCulture);
            return HeatOptions.Default.DefaultWallTemperature;
        }
        public static void SetWallT(this IRibEndNode ribEndNode, double temperature)
        {
            if (ribEndNode == null) throw new ArgumentNullException("ribEndNode");
            ribEndNode.CustomFields[WallTField] = temperature.ToString(CultureInfo.InvariantCulture);
        }


        /// <summary>
        /// Works like MeasuredAirT: the legacy humidity field is migrated first, then the latest
        /// humidity measurement is returned, or null.
        /// </summary>
        public static double? RelativeHumidity(this IRibEndNode endNode)
        {
            if (endNode == null) throw new ArgumentNullException(nameof(endNode));
            ReadLegacyHumidity(endNode);
            var measurement = IoC.Measurements.LastMeasurement(endNode.Id, AirRelativeHumidityQuantity.IdValue);
            return measurement?.MeasuredValue();

        }
        public static double? TgdRelativeHumidity(this IRibEndNode endNode)
        {

            if (endNode == null) throw new ArgumentNullException("endNode");
            // When the heat-model view is off, the measured humidity is used.
            if (!IoC.Scene.HasDisplayModeEnabled(HeatModelViewModeId))
                return endNode.RelativeHumidity();


            var model = HeatModelResults.CurrentHeatModel;
            // With no model or no time selected, the result is 0 rather than null.
            if (model == null) return 0.0;

            var currentTime = HeatModelResults.CurrentTime;
            if (!currentTime.HasValue) return 0.0;

            var generalAbsoluteHumidity = 0.0;
            var generalQ = 0.0;
            var ribEnds = endNode.AdjacentRibs;

            for (int i = 0; i < ribEnds.Count; i++)
            {
                var rib = ribEnds[i];
                // A rib is skipped when the model has no data for it, has nothing for the current
                // time, or has an empty humidity profile.
                if (model.Data.ContainsKey(rib.Id))
                {
                    var tgdRibData = model.Data[rib.Id].ForTime(currentTime.Value);
                    if (tgdRibData != null)
                    {
                        if (tgdRibData.AbsoluteHumidity.Count > 0)
                        {
                            // Only inflows count. The rib's end profile value is used for positive
                            // flow and its start value for reversed flow, each weighted by |Q|.
                            if (tgdRibData.Q >= 0 && rib.ToNode == endNode)
                            {
                                generalQ += tgdRibData.Q;
                                generalAbsoluteHumidity += tgdRibData.AbsoluteHumidity.Last() * tgdRibData.Q;
                            }
                            else if (tgdRibData.Q < 0 && rib.FromNode == endNode)
                            {
                                generalQ += Math.Abs(tgdRibData.Q);
                                generalAbsoluteHumidity += tgdRibData.AbsoluteHumidity.First() * Math.Abs(tgdRibData.Q);
                            }
                        }
                    }
                }
            }
            if (generalQ > 0)
            {
                // The node temperature is read only when there is inflow, because it is needed
                // only for the conversion to percent.
                var tgdNodeT = endNode.TgdAirT();
                // The mixed absolute humidity is converted to percent at the junction's modelled
                // temperature, so the result can exceed 100.
                return HeatPhysicsHelper.RelativeHumidity(generalAbsoluteHumidity / generalQ, tgdNodeT);

            }

            // Junctions with only outgoing flow that open to the atmosphere take the model's inlet
            // humidity.
            if (endNode.HasAtmosphere)
            {
                return model.InputAirHumidity;
            }
            // Null means no inflow in the model and no opening to the atmosphere, which differs
            // from the 0 returned when no model or time is set.
            return null;
        }
        private static double? AirRelativeHumidityObsolete(this IRibEndNode endNode)
        {
            if (endNode == null) throw new ArgumentNullException(nameof(endNode));
            var value = endNode.CustomFields[HumidityField];
            if (!string.IsNullOrEmpty(value))
            {
                return double.Parse(value, CultureInfo.InvariantCulture);
            }
            return null;
        }
        private static void ReadLegacyHumidity(this IRibEndNode endNode)
        {
            var legacy = endNode.AirRelativeHumidityObsolete();
            if(legacy != null)
            {
                var newValue = new Measurement()
                {
                    ObjectId = endNode.Id,
                    TypeId = HumidityMeasurementType.IdValue
                };
                MeasurementProps.SetRelativeHumidity(newValue, legacy.Value);
                IoC.Measurements.AddMeasurement(new[] { newValue });
                endNode.CustomFields[HumidityField] = null;
            }
        }

        [Obsolete]
        public static void SetAirRelativeHumidity(this IRibEndNode ribEndNode, double? airRelativeHumidity)
        {
            if (ribEndNode == null) throw new ArgumentNullException("ribEndNode");
            if (airRelativeHumidity.HasValue)
                ribEndNode.CustomFields[HumidityField] = airRelativeHumidity.Value.ToString(CultureInfo.InvariantCulture);
            else
                ribEndNode.CustomFields[HumidityField] = null;
        }

        /// <summary>
        /// Uses the same inflow mixing as TgdRelativeHumidity, but every fallback returns 0. When
        /// the view is off it returns 0, not the stored manual value.
        /// </summary>
        public static double TgdGasC(this IRibEndNode endNode)
        {
            if (endNode == null) throw new ArgumentNullException("endNode");

            if (!IoC.Scene.HasDisplayModeEnabled(HeatModelViewModeId))
            {
                return 0;
            }

            var model = HeatModelResults.CurrentHeatModel;
            if (model == null) return 0;

            var currentTime = HeatModelResults.CurrentTime;
            if (!currentTime.HasValue) return 0;

            var generalC = 0.0;
            var generalQ = 0.0;
            var ribEnds = endNode.AdjacentRibs;

            for (int i = 0; i < ribEnds.Count; i++)
            {
                var rib = ribEnds[i];
                if (model.Data.ContainsKey(rib.Id))
                {
                    var tgdRibData = model.Data[rib.Id].ForTime(currentTime.Value);
                    if (tgdRibData != null)
                    {
                        if (tgdRibData.GasConcentration.Count > 0)
                        {
                            // Example: an inflow of Q = 4 with an end value of 0.01, plus a
                            // reversed Q = -6 with a start value of 0.02, gives generalC = 0.04 +
                            // 0.12 = 0.16 and generalQ = 10. That is 0.016, or 1.6 after scaling.
                            if (tgdRibData.Q >= 0 && rib.ToNode == endNode)
                            {
                                generalQ += tgdRibData.Q;
                                generalC += tgdRibData.GasConcentration.Last() * tgdRibData.Q;
                            }
                            else if (tgdRibData.Q < 0 && rib.FromNode == endNode)
                            {
                                generalQ += Math.Abs(tgdRibData.Q);
                                generalC += tgdRibData.GasConcentration.First() * Math.Abs(tgdRibData.Q);
                            }
                        }
                    }
                }
            }
            if (generalQ > 0)
            {
                // The flow-weighted fraction is scaled by 100 to give percent.
                return generalC / generalQ * 100;
            }

            if (endNode.HasAtmosphere)
            {
                // The model's inlet concentration is returned as stored, without the scaling by
                // 100 used for mixed values.
                return model.InputGasConcentration;
            }
            return 0;

        }

        public static double GasConcentration(this IRibEndNode endNode)
        {
            if (endNode == null) throw new ArgumentNullException("endNode");

            // When the heat-model view is off, the manually stored value is returned, with 0 when
            // unset.
            if (!IoC.Scene.HasDisplayModeEnabled(HeatModelViewModeId))
            {
                var value = endNode.CustomFields[GasConcentrationField];
                if (string.IsNullOrEmpty(value)) return 0;
                return double.Parse(value, CultureInfo.InvariantCulture);
            }

            var model = HeatModelResults.CurrentHeatModel;
            if (model == null) return 0;

            var currentTime = HeatModelResults.CurrentTime;
            if (!currentTime.HasValue) return 0;

            var ribEnds = endNode.AdjacentRibs;
            // Starting from 0 means that with no usable data the result is 0, and it is never
            // below 0.
            var res = 0.0;

            // Unlike TgdGasC, this takes the maximum over all adjacent rib ends, whatever the flow
            // direction. It uses the start value where the rib leaves this node.
            foreach(var rib in ribEnds)
            {
                if(model.Data.ContainsKey(rib.Id))
                {
                    var tgdRibData = model.Data[rib.Id].ForTime(currentTime.Value);
                    if(tgdRibData != null && tgdRibData.GasConcentration.Count > 0)
                    {
                        // Node identity is compared by Id here, while the Tgd methods compare node
                        // references.
                        var value = (rib.FromNode.Id == endNode.Id) ?
                            tgdRibData.GasConcentration.First() * 100 :
                            tgdRibData.GasConcentration.Last() * 100;
                        res = Math.Max(res, value);

                    }
                }
            }

            // Rounds to two decimals. Example: 1.23456 becomes 1.23.
            return Math.Round(res,2);
        }

        /// <summary>
        /// Stores the value that GasConcentration returns while the heat-model view is off. Both 0
        /// and 100 are accepted.
        /// </summary>
        public static void SetGasConcentration(this IRibEndNode endNode, double gasConcentration)
        {
            if (endNode == null) throw new ArgumentNullException("endNode");
            // Values outside 0 to 100 are silently ignored, and the previous value is kept.
            if (gasConcentration < 0 || gasConcentration > 100) return;
            endNode.CustomFields[GasConcentrationField] = gasConcentration.ToString(CultureInfo.InvariantCulture);
        }
    }
}
