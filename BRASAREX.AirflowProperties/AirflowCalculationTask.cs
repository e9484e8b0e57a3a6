/*
 * Builds an airflow network from scene ribs and solves it with the configured calculation method.
 * The constructor captures the working and visible rib sets on the dispatcher. BuildNetConnections
 * turns each rib into an AiredRib with resistance, geometry, fans, node temperatures, elevations
 * and weight pressure. It also links the ends of ribs that open to the atmosphere to one shared
 * atmosphere node. Run records current flows, builds the net and solves each fully connected
 * subnet. It then writes guaranteed flows and new Q values back to the scene ribs, which are
 * linked to their aired ribs through RibProperties.SetAirRib.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using BRASAREX.WelmeRen.Common;
using Application = System.Windows.Application;
using Point = System.Windows.Point;

#pragma warning disable 612

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Run should be called once per instance, because _previousRibQs is filled with
    /// Dictionary.Add, which throws for a rib id that is already recorded.
    /// </summary>
    public class AirflowCalculationTask : TaskBase
    {
        #region Public Fields and Properties

        /// <summary>
        /// Высота узла, который соединяет все висячие ветви с атмосферой
        /// </summary>
        public const double AtmosphereNodeElevation = 8271;

        /// <summary>
        /// Длина ветви, которая соединяет все висячие ветви с атмосферой
        /// </summary>
        public const double AtmosphereRibLength = 20000;

        /// <summary>
        /// Id узла, который соединяет все висячие ветви с атмосферой
        /// </summary>
        public static readonly Guid AtmosphereNodeId = new Guid("807f999c-b84d-4296-94f8-d4d7f8220f18");

        /// <summary>
        /// Used by ClearNet, by TargetRibs when the whole net is wanted, and by SaveResults. It
        /// stays null when Application.Current.Dispatcher is null, because it is only assigned
        /// inside the dispatcher call.
        /// </summary>
        private IRib[] _workingRibs;

        /// <summary>
        /// Read only by TargetRibs when visible ribs alone are to be calculated.
        /// </summary>
        private IRib[] _workingVisibleRibs;

        /// <summary>
        /// Результирующая погрешность расчётов
        /// </summary>
        public double ResultError => _method.ResultError;

        /// <summary>
        /// Фактическое количество итераций в расчёте
        /// </summary>
        public int ActualIterationCount => _method.ActualIterationCount;

        /// <summary>
        /// Сообщение об ошибке, возникшей в расчёте
        /// </summary>
        public string ErrorMessage => _method.ErrorMessage;

        #endregion

        /// <summary>
        /// Fixed at construction from the default properties, so a settings change affects only
        /// tasks created afterwards. ResultError, ActualIterationCount and ErrorMessage read
        /// straight from it.
        /// </summary>
        private readonly IAirCalculationMethod _method = AirflowCalculationProperties.Default.FindCalculationMethod();

        /// <summary>
        /// Flows of scene ribs taken before the build, keyed by rib id. SaveRibGuaranteeQ compares
        /// them with the new flows.
        /// </summary>
        private readonly Dictionary<Guid, double> _previousRibQs = new Dictionary<Guid, double>();

        public AirflowCalculationTask(IRib[] workingRibs = null, IRib[] workingVisibleRibs = null)
        {
            if (Application.Current.Dispatcher != null)
            {
                // Dispatcher.Invoke runs synchronously, so both rib arrays are set before the
                // constructor returns and scene access happens on the dispatcher thread.
                Application.Current.Dispatcher.Invoke(
                    () =>
                    {
                        // Null arguments fall back to the full scene rib list and the visible rib
                        // list.
                        _workingRibs = workingRibs ?? IoC.Scene.Ribs().ToArray();
                        _workingVisibleRibs = workingVisibleRibs ?? IoC.Scene.VisibleRibs().ToArray();
                    }
                );
            }
        }

        /// <summary>
        /// Detaches the previous aired rib from every working rib before a rebuild. Ribs that the
        /// new build skips (too resistive, self-loops or outside the target set) then carry no
        /// stale network rib, and SaveResults leaves their Q unchanged.
        /// </summary>
        private void ClearNet()
        {
            foreach (var rib in _workingRibs)
            {
                RibProperties.SetAirRib(rib, null);
            }
        }

        private IEnumerable<IRib> TargetRibs(bool useVisibleRibsOnly)
        {
            if (!useVisibleRibsOnly) return _workingRibs;

            return _workingVisibleRibs;
        }

        /// <summary>
        /// Starts from RibProperties.CalculateR and adds bulkhead and heater resistance according
        /// to the settings. Seal bulkheads count only with UseSeals, and other bulkheads only with
        /// UseVentWindowBulkheads. Each bulkhead is capped, while heaters are summed uncapped. For
        /// example, base 2 with non-seal bulkheads of 3000 and 6000 gives 2 + 3000 + 5098.58… =
        /// 8100.58, which BuildNetConnections then excludes.
        /// </summary>
        private static double RibAirResistance(IRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException(nameof(rib));

            var calculationProperties = AirflowCalculationProperties.Default;
            double r = RibProperties.CalculateR(rib);

            var bulkheads =
                rib.Items.Where(i => i.Template != null && i.Template.HasPropertyEnabled(RibItemTemplateBase.IsBulkheadProperty))
                    .ToList();

            // The same literal is the exclusion threshold in BuildNetConnections. One bulkhead at
            // this cap plus any positive base resistance is therefore enough to keep the rib out
            // of the net.
            const double maxBulkheadRValue = 5098.581064889641;
            for (int i = 0; i < bulkheads.Count; i++)
            {
                if (bulkheads[i].Template.HasPropertyEnabled(RibItemTemplateBase.IsSealProperty))
                {
                    if (calculationProperties.UseSeals)
                    {
                        double delta = BulkheadProperties.CalculateBulkheadR(bulkheads[i]);
                        r += (delta > maxBulkheadRValue) ? maxBulkheadRValue : delta;
                    }
                }
                else if (calculationProperties.UseVentWindowBulkheads)
                {
                    double delta = BulkheadProperties.CalculateBulkheadR(bulkheads[i]);
                    r += (delta > maxBulkheadRValue) ? maxBulkheadRValue : delta;
                }
            }

            if (calculationProperties.UseHeaters)
            {
                double heaterResistance = rib.Items
                    .Where(i => i.Template != null && i.Template.HasPropertyEnabled(RibItemTemplateBase.IsHeaterProperty))
                    .Sum(heater => HeaterProperties.CalculateHeaterR(heater));
                r += heaterResistance;
            }

            return r;
        }

        private Net<RibType, NodeType> BuildNetInternal<RibType, NodeType>(
            bool? useVisibleRibsOnly = null,
            IRibAirWeightPressureCalculateService calculateService = null)
            where RibType : AiredRib, new()
            where NodeType : AiredNode, new()
        {
            var net = new Net<RibType, NodeType>();
            // ClearNet must run before the connections are built, because BuildNetConnections
            // re-attaches an aired rib only to the ribs it actually adds.
            ClearNet();
            // A null useVisibleRibsOnly falls back to the UseVisibleRibsOnly setting.
            BuildNetConnections(
                net,
                useVisibleRibsOnly ?? AirflowCalculationProperties.Default.UseVisibleRibsOnly,
                calculateService);

            return net;
        }

        public static Net<RibType, NodeType> BuildNet<RibType, NodeType>(
            bool? useVisibleRibsOnly = null,
            IRibAirWeightPressureCalculateService calculateService = null)
            where RibType : AiredRib, new()
            where NodeType : AiredNode, new()
        {
            // A fresh task captures the current scene ribs through its constructor. Building
            // through it also clears and re-attaches the aired ribs stored on those scene ribs.
            var task = new AirflowCalculationTask();
            return task.BuildNetInternal<RibType, NodeType>(useVisibleRibsOnly, calculateService);
        }

        private void BuildNetConnections<RibType, NodeType>(
            Net<RibType, NodeType> net,
            bool useVisibleRibsOnly,
            IRibAirWeightPressureCalculateService calculateService = null)
            where RibType : AiredRib, new()
            where NodeType : AiredNode, new()
        {
            // Each target rib yields at most one net rib plus up to two atmosphere links. A link
            // is added for an atmosphere end only if that node is not yet connected to
            // AtmosphereNodeId, so many ribs sharing a node produce one link.
            var ribs = TargetRibs(useVisibleRibsOnly).ToList();
            for (int i = 0; i < ribs.Count; i++)
            {
                var rib = ribs[i];
                var r = RibAirResistance(rib);
                // Ribs above the resistance threshold are left out entirely. They add no
                // atmosphere links, get no aired rib and keep their old Q after Run.
                if (r > 5098.581064889641)
                    continue;

                // При необходимости подключаем ветви, выходящие в атмосферу
                if (rib.FromNode.HasAtmosphere && !net.NodesAreConnected(AtmosphereNodeId, rib.FromNode.Id))
                {
                    // The link runs from the rib's start node to the atmosphere node. For an end
                    // node the direction is reversed below, so both links point along the rib's
                    // own direction through the atmosphere.
                    var atmosphereConnectionRib = (AiredRib)net.AddRib(rib.FromNode.Id, AtmosphereNodeId);
                    atmosphereConnectionRib.IsAtmosphere = true;
                    atmosphereConnectionRib.Length = AtmosphereRibLength;
                    if (calculateService != null)
                    {
                        atmosphereConnectionRib.CalculatedTemperature = RibProperties.GetAirflowStabilityCalculatedTemperature(rib);
                    }
                    // The parameterless call gives the atmosphere temperature, or the fixed
                    // fire-mode value, to both ends of the link.
                    atmosphereConnectionRib.FromNode.AirT = GetRibEndNodeTemperature();
                    atmosphereConnectionRib.ToNode.AirT = GetRibEndNodeTemperature();
                    atmosphereConnectionRib.FromNode.Elevation = rib.FromNode.Elevation;
                    // With the real node's elevation on one end and AtmosphereNodeElevation on the
                    // other, the weight pressure of the link is driven by that height difference.
                    atmosphereConnectionRib.ToNode.Elevation = AtmosphereNodeElevation;
                    // A supplied service replaces the built-in SetRibAirWeightPressure for every
                    // rib in the net, including atmosphere links.
                    if (calculateService != null)
                    {
                        calculateService.AirWeightPressureCalculate(atmosphereConnectionRib);
                    }
                    else
                    {
                        SetRibAirWeightPressure(atmosphereConnectionRib);
                    }
                }
                if (rib.ToNode.HasAtmosphere && !net.NodesAreConnected(AtmosphereNodeId, rib.ToNode.Id))
                {
                    var atmosphereConnectionRib = (AiredRib)net.AddRib(AtmosphereNodeId, rib.ToNode.Id);
                    atmosphereConnectionRib.IsAtmosphere = true;
                    atmosphereConnectionRib.Length = AtmosphereRibLength;
                    if (calculateService != null)
                    {
                        atmosphereConnectionRib.CalculatedTemperature = RibProperties.GetAirflowStabilityCalculatedTemperature(rib);
                    }
                    atmosphereConnectionRib.FromNode.AirT = GetRibEndNodeTemperature();
                    atmosphereConnectionRib.ToNode.AirT = GetRibEndNodeTemperature();
                    atmosphereConnectionRib.FromNode.Elevation = AtmosphereNodeElevation;
                    atmosphereConnectionRib.ToNode.Elevation = rib.ToNode.Elevation;
                    if (calculateService != null)
                    {
                        calculateService.AirWeightPressureCalculate(atmosphereConnectionRib);
                    }
                    else
                    {
                        SetRibAirWeightPressure(atmosphereConnectionRib);
                    }
                }

                var from = rib.FromNode.Id;
                var to = rib.ToNode.Id;
                // Self-loops are dropped only after their atmosphere links have been added, so an
                // atmosphere node still gets connected.
                if (from == to)
                    continue;

                // The net rib reuses the scene rib's id. Net.Rib lookups in Run and the id
                // matching in SaveRibGuaranteeQ depend on this.
                var airRib = (AiredRib)net.AddRib(rib.Id, from, to);
                if (calculateService != null)
                {
                    airRib.CalculatedTemperature = RibProperties.GetAirflowStabilityCalculatedTemperature(rib);
                }

                // The full resistance, including bulkheads and heaters, is clamped into the
                // MinResistance to MaxResistance range.
                airRib.FixedResistance = Math.Min(Math.Max(r, MinResistance), MaxResistance);
                airRib.CrossArea = RibProperties.CrossSectionArea(rib);
                airRib.Perimeter = RibProperties.CalculatePerimeter(rib);
                airRib.Length = rib.RealLength();
                // Uses only the base CalculateR, without bulkheads or heaters. For example, R
                // 0.01, area 10, perimeter 12 and length 100 give 0.01 × 1000 / 12 / 100 ≈
                // 0.00833.
                airRib.ResistanceCoefficient = RibProperties.CalculateR(rib) *
                                               Math.Pow(RibProperties.CrossSectionArea(rib), 3.0) /
                                               RibProperties.CalculatePerimeter(rib) / rib.RealLength();
                // The first item whose template code is 217 supplies the fire temperature. If
                // there is no such item, FireTemperature is not set here.
                var fire = rib.Items.FirstOrDefault(r2 => r2.Template.Code == 217);
                if (fire != null)
                    airRib.FireTemperature = FireProperties.CalculateFireTemperature(fire);
                SetFans(rib, airRib);

                // A node shared by several ribs is reassigned each time it appears. The values
                // come from the same scene node, so they do not change.
                var aiRibFromNode = net.Node(rib.FromNode.Id);
                var aiRibToNode = net.Node(rib.ToNode.Id);

                aiRibFromNode.AirT = GetRibEndNodeTemperature(rib.FromNode);
                aiRibToNode.AirT = GetRibEndNodeTemperature(rib.ToNode);
                aiRibFromNode.Elevation = rib.FromNode.Elevation;
                aiRibToNode.Elevation = rib.ToNode.Elevation;

                // Direction vectors are set only when geolocation is available. X and Y come from
                // the NorthEast projection and Z from the elevation difference.
                if (IoC.Geolocation != null)
                {

                    Point from1 = IoC.Geolocation.NorthEast(rib.FromNode.Location, rib.FromNode.Elevation);
                    Point to2 = IoC.Geolocation.NorthEast(rib.ToNode.Location, rib.ToNode.Elevation);
                    // A straight rib uses its full chord for both ends. Otherwise the first
                    // segment gives the direction at the start node and the last segment the
                    // direction at the end node.
                    if (rib.InnerNodes.Count == 0)
                    {
                        airRib.FromNodeDirection.X = to2.X - from1.X;
                        airRib.FromNodeDirection.Y = to2.Y - from1.Y;
                        airRib.FromNodeDirection.Z = rib.ToNode.Elevation - rib.FromNode.Elevation;

                        airRib.ToNodeDirection.X = to2.X - from1.X;
                        airRib.ToNodeDirection.Y = to2.Y - from1.Y;
                        airRib.ToNodeDirection.Z = rib.ToNode.Elevation - rib.FromNode.Elevation;
                    }
                    else
                    {
                        from1 = IoC.Geolocation.NorthEast(rib.FirstSegment.FromNode.Location, rib.FirstSegment.FromNode.Elevation);
                        to2 = IoC.Geolocation.NorthEast(rib.FirstSegment.ToNode.Location, rib.FirstSegment.ToNode.Elevation);

                        airRib.FromNodeDirection.X = to2.X - from1.X;
                        airRib.FromNodeDirection.Y = to2.Y - from1.Y;
                        airRib.FromNodeDirection.Z = rib.FirstSegment.ToNode.Elevation - rib.FirstSegment.FromNode.Elevation;

                        from1 = IoC.Geolocation.NorthEast(rib.LastSegment.FromNode.Location, rib.LastSegment.FromNode.Elevation);
                        to2 = IoC.Geolocation.NorthEast(rib.LastSegment.ToNode.Location, rib.LastSegment.ToNode.Elevation);

                        airRib.ToNodeDirection.X = to2.X - from1.X;
                        airRib.ToNodeDirection.Y = to2.Y - from1.Y;
                        airRib.ToNodeDirection.Z = rib.LastSegment.ToNode.Elevation - rib.LastSegment.FromNode.Elevation;
                    }
                }


                // These flags are only ever set to true, so one rib with an atmosphere end is
                // enough to mark a node shared with other ribs.
                if (rib.FromNode.HasAtmosphere)
                {
                    aiRibFromNode.HasAtmosphere = true;
                }
                if (rib.ToNode.HasAtmosphere)
                {
                    aiRibToNode.HasAtmosphere = true;
                }

                if (calculateService != null)
                {
                    calculateService.AirWeightPressureCalculate(airRib);
                }
                else
                {
                    SetRibAirWeightPressure(airRib);
                }
                // This link is what SaveResults later reads through RibProperties.AiredRib.
                RibProperties.SetAirRib(rib, airRib);
            }
        }

        /// <summary>
        /// Does nothing unless air weights are enabled or the fire algorithm applies to a rib with
        /// a fire temperature. Zero-length ribs are also skipped. Otherwise it follows the same
        /// steps as StandardRibAirWeightPressureCalculateService, including a fire variant.
        /// </summary>
        public static void SetRibAirWeightPressure(AiredRib rib)
        {
            var settings = AirflowCalculationProperties.Default;

            var fireCalculationByAirflowAlgorithm = settings.FireCalculationByAirflowAlgorithm && rib.FireTemperature.HasValue;
            if (!settings.CalculateAirWeights && !fireCalculationByAirflowAlgorithm)
                return;

            if (Math.Abs(rib.Length) < 0.00001)
                return;

            double tdensity = AirOptions.Default.AirDensity;
            double densityAbsT = Math.Abs(AirOptions.Default.AirDensityTemperature - AbsoluteTemperatureZero);

            var from = rib.FromNode;
            var to = rib.ToNode;

            double ahs = from.Elevation;
            double ahf = to.Elevation;

            double avtemp = Math.Abs((from.AirT + to.AirT) / 2 - AbsoluteTemperatureZero);
            double t = tdensity * (densityAbsT / avtemp);
            double p;
            if (fireCalculationByAirflowAlgorithm)
            {
                var fireTemperature = rib.FireTemperature.GetValueOrDefault();
                // The fire temperature is weighted twice against the two node temperatures. For
                // example, nodes at 20 and 20 with a fire at 220 give (20 + 20 + 440) / 4 = 120 as
                // the mean temperature.
                double avtemp1 = Math.Abs((from.AirT + to.AirT + 2 * fireTemperature) / 4 - AbsoluteTemperatureZero);
                double k1 = tdensity * (densityAbsT / avtemp1);
                p = (ahs - ahf) * k1;
            }
            else
            {
                p = (ahs - ahf) * t;
            }
            rib.AdditionalPressureDelta = p;
        }

        private static void SetFans(IRib rib, AiredRib airRib)
        {
            var fanPressures = new SequantialFanChainPressure(rib.Id);
            // Fans are gathered from the items of every segment. Fans whose FanPressure returns
            // null are ignored.
            foreach (var ribItem in rib.Segments.SelectMany(seg => seg.Items))
            {
                if (!ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsFanProperty))
                    continue;

                var fanPressure = FanProperties.FanPressure(ribItem);
                if (fanPressure != null)
                    fanPressures.AddFan(fanPressure);
            }

            // Two or more fans are assigned as the sequential chain and exactly one as itself.
            // With none, FanPressure is not assigned here.
            if (fanPressures.Fans.Count() > 1)
            {
                airRib.FanPressure = fanPressures;
                return;
            }

            if (fanPressures.Fans.Count() == 1)
            {
                airRib.FanPressure = fanPressures.Fans.First();
            }
        }

        private void ClearQs()
        {
            // Resets Q on AllRibs, which is a different scene query from the Ribs list used for
            // _previousRibQs.
            foreach (var rib in IoC.Scene.AllRibs())
            {
                rib.Q = default;
            }
        }

        /// <summary>
        /// Order matters: previous flows are recorded before the build, and flows are cleared only
        /// when not running the fire algorithm or a fire run with its own calculate service (on
        /// working ribs), since those may depend on current flows.
        /// </summary>
        public void Run(
            Action<bool> afterAction = null,
            Func<int?> continueAction = null,
            IRibAirWeightPressureCalculateService calculateService = null)
        {
            // This is assigned inside the first action and read in the second, so the first action
            // must have completed before the calculation starts.
            Net<AiredRib, AiredNode> net = null;

            DoActionOnUiThread(() =>
            {
                foreach (var rib in IoC.Scene.Ribs())
                {
                    // Flows are recorded before the build and before any clearing, so
                    // SaveRibGuaranteeQ compares against the state the user saw.
                    _previousRibQs.Add(rib.Id, rib.Q);
                }

                net = BuildNetInternal<AiredRib, AiredNode>(null, calculateService);

                if (!AirflowCalculationProperties.Default.FireCalculationByAirflowAlgorithm && calculateService == null)
                {
                    ClearQs();
                }
            });
            DoActionOnCalculationThread(() =>
            {
                // Solver limits are copied from the current settings on every run.
                _method.MaxIterationCount = AirflowCalculationProperties.Default.MaxIterationCount;
                _method.MaxError = AirflowCalculationProperties.Default.MaxError;
                _method.ContourFlowMethodFactorStep = AirflowCalculationProperties.Default.ContourFlowMethodFactorStep;
                _method.CalculateLocalResistances = AirflowCalculationProperties.Default.CalculateLocalResistances;
                _method.AirDensity = AirOptions.Default.AirDensity;

                // Each fully connected subnet is solved on its own. The first failure stops the
                // loop, leaving later subnets unsolved and success false.
                var subNets = net.FullyConnectedSubnets().ToList();
                bool success = true;
                for (int i = 0; i < subNets.Count; i++)
                {
                    var subNet = subNets[i];
                    success &= _method.Calculate(subNet, continueAction);

                    if (!success)
                        break;

                    // Solved flows are copied back to the full net by rib id. Subnet ribs with no
                    // counterpart in the net are skipped.
                    var ribsToCopy = subNet.Ribs.ToList();
                    for (int j = 0; j < ribsToCopy.Count; j++)
                    {
                        var subNetRib = ribsToCopy[j];
                        var netRib = net.Rib(subNetRib.Id);
                        if (netRib != null)
                            netRib.Q = subNetRib.Q;
                    }
                }

                DoActionOnUiThread(() =>
                {
                    // Results are written only when every subnet succeeded. afterAction runs
                    // either way and receives the flag.
                    if (success)
                    {
                        SaveRibGuaranteeQ(net);
                        SaveResults();
                    }

                    if (afterAction != null)
                        afterAction(success);
                });
            });
        }

        /// <summary>
        /// The guaranteed flow is the smaller of the previous and new signed Q. For example, a
        /// previous 12 and a new 9 give 9, while a new -3 gives -3. Net ribs with no matching scene
        /// rib or no recorded previous flow are skipped.
        /// </summary>
        private void SaveRibGuaranteeQ(Net<AiredRib, AiredNode> net)
        {
            var ribs = IoC.Scene.Ribs();

            foreach (var netItem in net.Ribs)
            {
                var q = netItem.Q;
                var rib = ribs.FirstOrDefault(r => r.Id == netItem.Id);
                if (rib != null && _previousRibQs.ContainsKey(rib.Id))
                {
                    var guaranteeQ = Math.Min(_previousRibQs[rib.Id], q);
                    RibProperties.SetGuaranteedQ(rib, guaranteeQ);
                }
            }
        }


        /// <summary>
        /// Copies Q only to working ribs that received an aired rib in this build, and resets their
        /// deviation and recirculation flags. Ribs excluded from the net keep their values.
        /// </summary>
        private void SaveResults()
        {
            foreach (var rib in _workingRibs.ToArray())
            {
                var airRib = RibProperties.AiredRib(rib);
                if (airRib != null)
                {
                    rib.Q = airRib.Q;
                    RibProperties.SetQDeviation(rib, 0d);
                    RibProperties.SetHasRecirculation(rib, false);
                }
            }
        }

        /// <summary>
        /// With the fire algorithm on and air weights off, the fixed value 20 is returned.
        /// Otherwise a null node gives the atmosphere temperature and a real node gives its own
        /// AirT.
        /// </summary>
        private static double GetRibEndNodeTemperature(IRibEndNode endNode = null)
        {
            var calcProperties = AirflowCalculationProperties.Default;
            if (calcProperties.FireCalculationByAirflowAlgorithm && !calcProperties.CalculateAirWeights)
            {
                return 20;
            }

            return endNode == null ? calcProperties.AtmosphereTemperature : RibEndNodeProperties.AirT(endNode);
        }
    }
}
