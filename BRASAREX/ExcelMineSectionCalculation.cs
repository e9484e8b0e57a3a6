using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using BRASAREX.Enums;
using BRASAREX.AirflowProperties;

namespace BRASAREX
{
    /// <summary>
    /// Class that calculates air needed for a mine section
    /// </summary>
    class ExcelMineSectionCalculation
    {
        /// <summary>
        /// Leakage per seal Id from the last TotalSealLeakage run. It is cleared at the start of
        /// each run and when the section's leakage is user-defined.
        /// </summary>
        Dictionary<Guid, double> _sealLeakage = new Dictionary<Guid, double>();

        /// <summary>
        ///  Maximal count of leakage calculation
        /// </summary>
        public const int LeakageCalculationCount = 15;

        /// <summary>
        /// Keys into a component's CustomFields. Numeric values are parsed with the invariant
        /// culture, so the decimal separator is always '.'.
        /// </summary>
        public const string MineSectionQField = "MineSectionQ";
        public const string SealDefinitionTypeField = "SealDefinitionType";
        public const string SealDeltaPField = "SealDeltaP";
        public const string SealWallsField = "SealWalls";
        public const string SealTypeField = "SealType";
        public const string SealQField = "SealQ";

        Guid _auxiliaryFanIdValue = new Guid("5b6ce776-7c8c-4636-8afe-b8dbe0ecc281");
        /// <summary>
        /// Guid of auxiliary fan
        /// </summary>
        public Guid AuxiliaryFanIdValue
        {
            get { return _auxiliaryFanIdValue; }
        }

        Guid _automaticVentDoorIdValue = new Guid("d209904a-82f4-4bd3-b671-b96264e0e894");
        /// <summary>
        /// Guid of automatic vent door
        /// </summary>
        public Guid AutomaticVentDoorIdValue
        {
            get { return _automaticVentDoorIdValue; }
        }


        /// <summary>
        /// Section leakage coefficient
        /// </summary>
        public double LeakageCoefficient { get; private set; } = 1.0;

        /// <summary>
        /// Section leakage quantity
        /// </summary>
        public double LeakageQ { get; private set; }

        /// <summary>
        /// Maximal air consumption on a mine section
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        public static double MineSectionQ(IExcelAirComponent component)
        {
            if (component == null) throw new ArgumentNullException("component");

            // Default value
            var result = 100.0;

            // Custom field value
            var sQ = component.CustomFields[MineSectionQField];
            // An empty field gives the default of 100. Text that is not a number throws
            // FormatException; it does not fall back to the default.
            if (!string.IsNullOrEmpty(sQ)) { result = double.Parse(sQ, System.Globalization.CultureInfo.InvariantCulture); }

            return result;
        }

        /// <summary>
        /// Component type
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        public static IExcelAirComponentType ComponentType(IExcelAirComponent component)
        {
            if (component == null) throw new ArgumentNullException("component");

            var result = ExcelAirService.Default.ComponentType(component.TypeId);

            // If type is not found we return an unknown type
            return result ?? new ExcelUnknownComponentType();
        }

        // Components of the Seal type

        /// <summary>
        /// Seal definition type by DeltaP or Q
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        public static ExcelSealDefinitionTypes SealDefinitionType(IExcelAirComponent component)
        {
            if (component == null) throw new ArgumentNullException("component");

            var result = ExcelSealDefinitionTypes.ByDeltaP;

            // A missing or unrecognised value keeps ByDeltaP.
            switch (component.CustomFields[SealDefinitionTypeField])
            {
                case "0":
                    result = ExcelSealDefinitionTypes.ByDeltaP;
                    break;
                case "1":
                    result = ExcelSealDefinitionTypes.ByQ;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Seal type
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        public static ExcelSealTypes SealType(IExcelAirComponent component)
        {
            if (component == null) throw new ArgumentNullException("component");

            var result = ExcelSealTypes.Airlock;

            // A missing or unrecognised value keeps Airlock.
            switch (component.CustomFields[SealTypeField])
            {
                case "0":
                    result = ExcelSealTypes.Airlock;
                    break;
                case "1":
                    result = ExcelSealTypes.Crossing;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Discharge if seal is defined by Q
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        public static double SealQ(IExcelAirComponent component)
        {
            if (component == null) throw new ArgumentNullException("component");

            // Default value of Q
            var q = 0.0;
            var sQ = component.CustomFields[SealQField];
            if (!string.IsNullOrEmpty(sQ))
            {
                // if we have value in the Custom Field, parse it
                q = double.Parse(sQ, System.Globalization.CultureInfo.InvariantCulture);
            }

            return q;
        }

        /// <summary>
        /// DeltaP is seal is defined by DeltaP
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        public static double SealDeltaP(IExcelAirComponent component)
        {
            if (component == null) throw new ArgumentNullException("component");

            // Default DeltaP value.
            var deltaP = Conversions.FromPascalToMmWaterColumn(5.0);
            // The default is 5 Pa converted to mm water column. A stored value is used as is, with
            // no conversion.
            var sDeltaP = component.CustomFields[SealDeltaPField];
            if (!string.IsNullOrEmpty(sDeltaP))
            {
                // If we have value in Custom Field, parse it
                deltaP = double.Parse(sDeltaP, System.Globalization.CultureInfo.InvariantCulture);
            }

            return deltaP;
        }
        /// <summary>
        /// Enumerates walls of a seal
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        public static IEnumerable<ExcelSealWall> SealWalls(IExcelAirComponent component)
        {
            if (component == null) throw new ArgumentNullException("component");

            var result = new List<ExcelSealWall>();
            var sWalls = component.CustomFields[SealWallsField];
            if (!string.IsNullOrEmpty(sWalls))
            {
                // Walls are separated by '#' and fields by ';' in the order
                // id;name;type;deltaP;q;surface. Items with fewer than six fields are skipped and
                // extra fields are ignored. A malformed Guid or number throws.
                var sWallItems = sWalls.Split('#');
                foreach (var sWallItem in sWallItems)
                {
                    var words = sWallItem.Split(';');
                    if (words.Length >= 6)
                    {
                        var id = Guid.Parse(words[0]);
                        var displayName = words[1];
                        var wallType = (ExcelSealWallTypes)int.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture);
                        var deltaP = double.Parse(words[3], System.Globalization.CultureInfo.InvariantCulture);
                        var q = double.Parse(words[4], System.Globalization.CultureInfo.InvariantCulture);
                        var surface = (ExcelSealWallSurfaces)int.Parse(words[5], System.Globalization.CultureInfo.InvariantCulture);

                        // The initializer replaces the random Id the constructor assigns. Zero or
                        // negative DeltaP or Q are ignored by the setters, so the wall keeps its
                        // defaults.
                        result.Add(new ExcelSealWall() { Id = id, DisplayName = displayName, WallType = wallType, DeltaP = deltaP, Q = q, Surface = surface });
                    }
                }
            }

            return result;
        }
        // Components of the Seal type

        // Seal leakages

        private void RegisterSealLeakage(Guid sealId, double leakage)
        {
            // A negative value is not recorded, so the seal keeps whatever was stored for it
            // before.
            if (leakage < 0.0) { return; }

            if (!_sealLeakage.ContainsKey(sealId)) { _sealLeakage.Add(sealId, leakage); }
            else _sealLeakage[sealId] = leakage;
        }

        /// <summary>
        /// Leakage for a seal in m^3/s
        /// </summary>
        /// <param name="sealId"></param>
        /// <returns></returns>
        public double? SealLeakage(Guid sealId)
        {
            // Null means the seal was not part of the last TotalSealLeakage run, or the leakage
            // was user-defined.
            if (_sealLeakage.ContainsKey(sealId)) return _sealLeakage[sealId];
            return null;
        }

        private void ClearSealLeakages()
        {
            _sealLeakage.Clear();
        }
        // Seal leakages

        public double RecirculationQ { get; private set; }

        /// <summary>
        /// Output connections are processed first because they add the demand of downstream
        /// sections. Input connections then scale that total down.
        /// </summary>
        public ExcelAirConsumption Calculate(MineSection section, bool ignoreUserDefinedQ = false)
        {
            if (section == null) throw new ArgumentNullException("section");

            ExcelAirConsumption result = null;

            // A user-defined minimum Q replaces the whole calculation, connections included,
            // unless ignoreUserDefinedQ is set.
            if (!AirRequirementsMineSectionProps.MinQIsUserDefined(section) || ignoreUserDefinedQ)
            {
                result = ConsumptionWithoutInputConnections(section);

                result = ConsumptionWithInputConnections(section, result);
            }
            else
            {
                result = new ExcelAirConsumption();
                result.SetAllFactorQs(AirRequirementsMineSectionProps.UserDefinedMinQ(section));
            }

            // The cached value is written on both paths.
            MineSectionProps.SetCachedMinQ(section, result.MaxQ);

            return result;
        }

        /// <summary>
        /// Air Consumption of section components and child sections without any connections
        /// </summary>
        /// <param name="section"></param>
        /// <returns></returns>
        public ExcelAirConsumption SectionConsumption(MineSection section, bool ignoreUserDefinedQ = false)
        {
            // Child sections air requirements
            var cConsumption = ChildSectionsConsumption(section, ignoreUserDefinedQ);

            // Complete air requirements
            var consumption = ComponentsConsumption(section, 1000).ParallelVentilation(cConsumption);

            // Checkup
            var chkPoints = CheckupConsumption(section);

            // If checkup consumption is greater than the section consumption we use it instead
            if (chkPoints.MaxQ > consumption.MaxQ) { consumption = chkPoints; }

            // Apply variation factor
            consumption = consumption.Fraction(VariationFactor(section));

            // Apply leakage
            consumption = ApplyLeakage(section, consumption);

            // Apply recirculation
            consumption = ApplyRecirculation(section, consumption);

            // The steps run in a fixed order: variation factor, then leakage, then recirculation.
            // Leakage is sized from the flow after the variation factor, so reordering the steps
            // changes the totals.
            return consumption;
        }

        /// <summary>
        /// Sets LeakageQ and LeakageCoefficient as a side effect. They keep 0 and 1.0 until a
        /// calculation runs.
        /// </summary>
        private ExcelAirConsumption ApplyLeakage(MineSection section, ExcelAirConsumption consumption)
        {
            if (AirRequirementsMineSectionProps.LeakageIsUserDefined(section))
            {
                // LeakageQ is the extra flow above the base. For example, a coefficient of 1.2
                // passes a fraction of 0.2.
                LeakageQ = consumption.Fraction(AirRequirementsMineSectionProps.UserDefinedLeakage(section) - 1).MaxQ;
                LeakageCoefficient = AirRequirementsMineSectionProps.UserDefinedLeakage(section);

                // SetFactorQ changes consumption in place, which is why LeakageQ is read before
                // this call.
                consumption.SetFactorQ(ExcelSeparationFactor.IdValue, consumption.MaxQ * LeakageCoefficient);

                // While the coefficient is user-defined, SealLeakage returns null for every seal.
                ClearSealLeakages();
            }
            else
            {
                // Seal leakage is added in parallel. TotalSealLeakage also sets LeakageQ and
                // LeakageCoefficient.
                var leakage = TotalSealLeakage(section, consumption.MaxQ);

                consumption = consumption.ParallelVentilation(leakage);
            }

            return consumption;
        }

        /// <summary>
        /// Recirculation is applied only when no scheme is defined, or when the scheme allows it.
        /// An unrecognised RecirculationType leaves consumption unchanged.
        /// </summary>
        private ExcelAirConsumption ApplyRecirculation(MineSection section, ExcelAirConsumption consumption)
        {
            var ventMode = AirRequirementsMineSectionProps.VentMode(section);

            var consumptionBeforeRecirculation = consumption;

            if (ventMode == null)
            {
                // Ventilation scheme is not defined
                // Recirculation can't be calculated but we still can apply it
                consumption = consumption.Recirculation(AirRequirementsMineSectionProps.Recirculation(section));
            }
            else
            {
                // Scheme is defined
                // we can apply recirculation only if it allowed
                if (ventMode.AllowRecirculation)
                {
                    switch (ventMode.RecirculationType)
                    {
                        case ExcelRecirculationTypes.Factor:
                            consumption = consumption.Recirculation(AirRequirementsMineSectionProps.Recirculation(section));
                            break;
                        case ExcelRecirculationTypes.Quantity:
                            consumption = consumption.RecirculationQ(AirRequirementsMineSectionProps.RecirculationQ(section));
                            break;
                    }
                }
            }

            // The drop in MaxQ caused by recirculation, for example 40 before and 34 after gives
            // 6. It is 0 when nothing was applied.
            RecirculationQ = consumptionBeforeRecirculation.MaxQ - consumption.MaxQ;

            return consumption;
        }

        /// <summary>
        /// Each target is recomputed recursively with no visited check, so output connections must
        /// not form a cycle.
        /// </summary>
        ExcelAirConsumption ConsumptionWithoutInputConnections(MineSection section, bool ignoreUserDefinedQ = false)
        {
            var consumption = SectionConsumption(section, ignoreUserDefinedQ);

            var freshConsumption = new ExcelAirConsumption();
            var notFreshConsumption = new List<ExcelAirConsumption>();

            // Add target section consumption with 'out' connections
            var connections = AirRequirementsMineSectionProps.OutAirConnections(section).ToList();
            for (int i = 0; i < connections.Count; i++)
            {
                var connection = connections[i];

                var targetSection = IoC.MineSections.Section(connection.TargetSectionId);
                // Connections to sections that cannot be found are skipped.
                if (targetSection == null) continue;

                // A separate instance is used so the target's leakage and recirculation state does
                // not overwrite this one's.
                var targetConsumption = new ExcelMineSectionCalculation().ConsumptionWithoutInputConnections(targetSection, ignoreUserDefinedQ);
                // Take a fraction of a target consumption acccording a connection's Q
                targetConsumption = targetConsumption.Fraction(connection.QShare);
                // The target is scaled by this section's variation factor, not by the target's
                // own.
                targetConsumption = targetConsumption.Fraction(VariationFactor(section));

                // Air types other than Fresh and UsedAsFresh are ignored.
                switch (connection.AirType)
                {
                    case ExcelAirTypes.Fresh: freshConsumption = freshConsumption.ParallelVentilation(targetConsumption); break;
                    case ExcelAirTypes.UsedAsFresh: notFreshConsumption.Add(targetConsumption); break;
                }
            }

            // Sample not fresh consumprion is a summation of consumptions with using air
            var summationOfConnections = new ExcelAirConsumption();
            for (int i = 0; i < notFreshConsumption.Count; i++)
            {
                summationOfConnections = summationOfConnections.ParallelVentilation(notFreshConsumption[i]);
            }

            consumption = consumption.SequantialVentilation(summationOfConnections);

            double t_ = 0.0;
            // Now we split the consumption in proportion to each connection
            var sortedNotFreshConsumption = new List<ExcelAirConsumption>();
            for (int i = 0; i < notFreshConsumption.Count; i++)
            {
                var c = notFreshConsumption[i];

                // Each used-as-fresh connection takes its share of the combined flow. For example,
                // a total of 100 with connections of 30 and 20 gives t of 0.3 and 0.2, so t_ is
                // 0.5.
                var t = c.MaxQ / consumption.MaxQ;
                t_ = t + t_;

                var sortedNotFreshConsumpt = consumption.Fraction(t).SequantialVentilation(c);

                sortedNotFreshConsumption.Add(sortedNotFreshConsumpt);
            }

            // The remainder is the part not attributed to any connection. The per-connection parts
            // are then added back in parallel.
            consumption = consumption.Fraction(1 - t_);

            for (int i = 0; i < notFreshConsumption.Count; i++)
            {
                consumption = consumption.ParallelVentilation(sortedNotFreshConsumption[i]);
            }

            // Remove fresh air consumption of connected sections
            consumption = consumption.RemoveFreshAir(freshConsumption);


            return consumption;
        }

        /// <summary>
        /// Reduces the current section's consumption by the shares of its input connections
        /// </summary>
        /// <param name="section"></param>
        /// <param name="consumption"></param>
        /// <returns></returns>
        ExcelAirConsumption ConsumptionWithInputConnections(MineSection section, ExcelAirConsumption consumption)
        {
            // The shares are summed and capped at 1 so the fraction is never negative. For
            // example, 0.4 and 0.3 leave 0.3 of the flow, and a sum of 1.2 leaves 0. With no input
            // connections the flow is unchanged.
            var connections = AirRequirementsMineSectionProps.InAirConnections(section).ToList();
            double val = 0.0;
			for (int i = 0; i < connections.Count; i++)
			{
				var connection = connections[i];
                val += connection.QShare;
			}
            val = Math.Min(val, 1.0);
            consumption = consumption.Fraction(1.0 - val);

            return consumption;
        }

        ExcelAirConsumption InputConnectionAir(ExcelAirConnection connection, double totalQ)
        {
            var result = new ExcelAirConsumption();

            return result;
        }

        /// <summary>
        /// Air Consumption of child sections without any connections
        /// </summary>
        /// <param name="section"></param>
        /// <returns></returns>
        internal ExcelAirConsumption ChildSectionsConsumption(MineSection section, bool ignoreUserDefinedQ)
        {
            // Children are combined in parallel. Each child's Calculate also caches that child's
            // minimum Q. With no children the result is an empty consumption.
            var result = new ExcelAirConsumption();

            var childSections = section.ChildSections.ToList();
            for (int i = 0; i < childSections.Count; i++)
            {
                var childSection = childSections[i];

                var childConsumption = new ExcelMineSectionCalculation().Calculate(childSection, ignoreUserDefinedQ);
                result = result.ParallelVentilation(childConsumption);
            }

            return result;
        }

        /// <summary>
        /// Only types with CalculationOrderIndex below maxOrderIndex that the scheme enables are
        /// included. The sort puts components of the same type next to each other, and the check
        /// against the previous component relies on this.
        /// </summary>
        public ExcelAirConsumption ComponentsConsumption(MineSection section, double maxOrderIndex = 1000)
        {
            var result = new ExcelAirConsumption();

            var ventMode = AirRequirementsMineSectionProps.VentMode(section);

            // Sorted components
            var components = AirRequirementsMineSectionProps.Components(section).Where(c => ComponentType(c).CalculationOrderIndex < maxOrderIndex).
                Where(c => ventMode == null || (ventMode != null && ventMode.TypeIsEnabled(c.TypeId))).
                OrderBy(c => ComponentType(c).CalculationOrderIndex).ThenBy(c => c.TypeId).ToList();
            for (int i = 0; i < components.Count; i++)
            {
                var comp = components[i];

                var calc = ComponentCalculation(comp);
                if (calc != null)
                {
                    var consumption = calc.Calculate(comp, section);

                    // This is the previous component in the list, even when that component had no
                    // calculation.
                    IExcelAirComponent prevComp = null;
                    if (i > 0)
                    {
                        prevComp = components[i - 1];
                    }

                    var ccm = ComponentType(comp).CalculationMethod;
                    // && binds tighter than ||, so auxiliary fans always add in parallel whatever
                    // their method. MaximumOnSection components are skipped here and handled by
                    // CheckupConsumption.
                    if (prevComp?.TypeId == comp.TypeId && ccm == ExcelAirCalculations.Summation
                        || comp.TypeId == AuxiliaryFanIdValue) // We should always return sum of air for a group of auxiliary fans
                    {
                        // If the component is not the first one and their calculation type is Summation
                        result = consumption.ParallelVentilation(result);  // we make calculation as in parallel ventilation

                    }
                    else if (ccm != ExcelAirCalculations.MaximumOnSection)
                    {
                        // If component or calculation type is not of Summation type
                        // it will add air requirements with 'point usage'
                        result = consumption.SequantialVentilation(result); // we make sequential calculation

                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Calculates consumption in checkup points with Exceptional type
        /// </summary>
        /// <param name="section"></param>
        /// <returns></returns>
        ExcelAirConsumption CheckupConsumption(MineSection section)
        {
            // Only MaximumOnSection components are used. The result replaces the section
            // consumption only when its MaxQ is larger.
            var result = new ExcelAirConsumption();


            var ventMode = AirRequirementsMineSectionProps.VentMode(section);

            // Sorted components
            var components = AirRequirementsMineSectionProps.Components(section).
                Where(c => ventMode == null || (ventMode != null && ventMode.TypeIsEnabled(c.TypeId))).
                Where(c => ComponentType(c).CalculationMethod == ExcelAirCalculations.MaximumOnSection).
                OrderBy(c => ComponentType(c).CalculationOrderIndex).ThenBy(c => c.TypeId).ToList();

            for (int i = 0; i < components.Count; i++)
            {
                var comp = components[i];

                var calc = ComponentCalculation(comp);
                if (calc != null)
                {
                    var consumption = calc.Calculate(comp, section);

                    IExcelAirComponent prevComp = null;
                    if (i > 0)
                    {
                        prevComp = components[i - 1];
                    }


                    if (prevComp?.TypeId == comp.TypeId)
                    {
                        // If the component is not the first one and has the same type as the previous one
                        result = consumption.ParallelVentilation(result);  // we make calculation as in parallel ventilation

                    }
                    else
                    {
                        // Otherwise it will add air requirements with 'point usage'
                        result = consumption.SequantialVentilation(result); // we make sequential calculation

                    }
                }
            }


            return result;
        }

        public IExcelAirComponentCalculation ComponentCalculation(IExcelAirComponent component)
        {
            // The applicable calculation with the highest Priority wins. OrderBy is stable, so
            // among equal priorities the last one registered wins. The result is null when none
            // applies.
            var result = ExcelAirService.Default.ComponentCalculations.
                Where(c => c.IsApplicable(component)).OrderBy(c => c.Priority).LastOrDefault();

            return result;
        }

        /// <summary>
        /// Variation factor for a section
        /// </summary>
        /// <param name="section"></param>
        /// <returns></returns>
        public double VariationFactor(MineSection section)
        {
            // Choose user defined value if it's user defined
            if (AirRequirementsMineSectionProps.VariationFactorIsUserDefined(section))
            {
                // A user-defined factor takes precedence over the parent check and the door check
                // below.
                return AirRequirementsMineSectionProps.UserDefinedVariationFactor(section);
            }

            // Variation factor is always 1 if section is not in UV/IV pair
            // This means that it's not in a last horizon section
            if (section.Parent() == null || section.Parent().Parent() != null) return 1;

            // There can be an Avto ventilation door
            var ventMode = AirRequirementsMineSectionProps.VentMode(section);
            // When no scheme is defined, the door type counts as enabled.
            var hasVentDoor = ventMode == null || ventMode.TypeIsEnabled(AutomaticVentDoorIdValue);

            bool containsVentDoor = false;
            if (hasVentDoor && AirRequirementsMineSectionProps.Components(section).Any(c => c.TypeId == AutomaticVentDoorIdValue))
            { containsVentDoor = true; }

            // Number of sections in the parent
            var nSections = section.Parent().ChildSections.Count();

            // nSections counts all children of the parent, this section included.
            return ExcelAirService.Default.Method().VariationFactor(nSections, containsVentDoor);
        }

        /// <summary>
        /// Leakage depends on the flow through the section, and that flow includes the leakage, so
        /// a fixed 15 passes are made with no convergence test.
        /// </summary>
        ExcelAirConsumption TotalSealLeakage(MineSection section, double sectionQ)
        {
            // Cleared first so that seals removed since the last run do not keep stale values.
            ClearSealLeakages();

            var result = new ExcelAirConsumption();

            var seals = AirRequirementsMineSectionProps.Components(section).Where(c => c.TypeId == ExcelSeal.IdValue).ToList();

            var leakageQ = sectionQ;
            double leakage = 0.0;

            // Loop through iterative calculation
            for (int i = 0; i < LeakageCalculationCount; i++) // Max iteration count is 15
            {
                leakage = 0.0;

                for (int j = 0; j < seals.Count; j++)
                {
                    var l = SealLeakage(seals[j], leakageQ);
                    leakage += l;
                    RegisterSealLeakage(seals[j].Id, l);
                }

                // The main formula!
                leakageQ = sectionQ + leakage;
            }

            // After the last pass leakageQ minus leakage equals sectionQ. The coefficient is
            // therefore (sectionQ + leakage) / sectionQ, for example (50 + 10) / 50 = 1.2. A
            // sectionQ of zero gives 1.0.
            result.SetFactorQ(ExcelSeparationFactor.IdValue, leakage);
            if (Math.Abs(leakageQ - leakage) > double.Epsilon)
            {
                LeakageCoefficient = leakageQ / (leakageQ - leakage);
            }
            else
            {
                LeakageCoefficient = 1.0;
            }

            LeakageQ = leakage;

            return result;
        }

        double SealLeakage(IExcelAirComponent seal, double sectionQ)
        {
            double result = 0.0;

            // The seal's own reference flow (default 100), at which its DeltaP or Q was given.
            var mineSectionQ = MineSectionQ(seal);
            var definitionType = SealDefinitionType(seal);
            switch (definitionType)
            {
                case ExcelSealDefinitionTypes.ByDeltaP:

                    var sealDeltaP = SealDeltaP(seal);

                    // DeltaP of the whole section related to mineSectionQ
                    var sectionDeltaP = sectionQ * sectionQ / (mineSectionQ * mineSectionQ) * sealDeltaP;
                    
                    var walls = SealWalls(seal).ToList();
                    
                    double sum = 0.0;
                    for (int i = 0; i < walls.Count; i++)
                    {
                        var wall = walls[i];

                        var wallQ = wall.Q;

                        // Only Polyurethane surfaces divide the wall Q by the permeability.
                        if (wall.Surface == ExcelSealWallSurfaces.Polyurethane) { wallQ /= ExcelAirService.Default.Method().SealSurfacePermeability(wall.WallType, wall.Surface); }

                        var wallDeltaP = wall.DeltaP;

                        var sealType = SealType(seal);

                        switch (sealType)
                        {
                            case ExcelSealTypes.Airlock:
                                // Airlock walls act in series: their resistances ΔP/Q² add, and
                                // leakage = √(sectionDeltaP / ΣR). For example, two walls of ΔP 5
                                // and Q 1 give ΣR 10, and a sectionDeltaP of 0.4 gives 0.2. The
                                // result is recomputed after each wall, so the last value covers
                                // all walls.
                                var sum_ = wallDeltaP / (wallQ * wallQ);
                                sum += sum_;

                                if (sum > 0.0) { result = Math.Sqrt(sectionDeltaP / sum); }
                                break;

                            case ExcelSealTypes.Crossing:
                                // A crossing leaks 1.25 × wall Q, summed over the walls and
                                // independent of pressure. A seal with no walls leaks 0.
                                result = result + (wallQ * 1.25);
                                break;
                        }
                    }


                    break;

                case ExcelSealDefinitionTypes.ByQ:
                    var q = SealQ(seal);
                    // Q is capped at the reference flow, then scaled linearly with the section
                    // flow. For example, q 8 at 100 and a flow of 50 gives 4.
                    q = Math.Min(q, mineSectionQ);
                    result = sectionQ / mineSectionQ * q;
                    break;
            }

            return result;
        }
        // Seal leakages
    }
}
