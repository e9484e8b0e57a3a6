/*
 * Works out how much air a mine section needs, as an AirConsumption holding a Q per factor.
 * Calculate is the entry point. It either hands off to the Dalnora calculation, uses a
 * user-defined minimum Q, or runs the full pipeline. That pipeline combines the section's
 * components and child sections, then applies the variation factor, leakage, safety factor and
 * recirculation in turn. It then accounts for outgoing air connections recursively and subtracts
 * the shares of incoming ones. Child and target sections are each computed by a new instance, so
 * LeakageQ, LeakageCoefficient, RecirculationQ and the seal-leakage map describe only the last
 * section this instance processed. Many branches change behaviour when the global
 * IoC.MethodCalculatingAmountAir is one of the methods in _availableCalculationMethods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;
using BRASAREX.AirRequirements.Calculation.Methods.Dalnora;

namespace BRASAREX.AirRequirements
{
    class MineSectionCalculation
    {
        /// <summary>
        /// The extra air lost to leakage in the last ApplyLeakage call outside the listed methods.
        /// It is MaxQ times (coefficient - 1) when leakage is user-defined, otherwise the summed
        /// seal leakage. The listed-method path leaves it unchanged.
        /// </summary>
        public double LeakageQ { get; private set; }

        /// <summary>
        /// The fixed number of refinement passes in TotalSealLeakage. Each pass recomputes seal
        /// leakage from the flow that includes the previous pass's leakage.
        /// </summary>
        public const int LeakageCalculationCount = 15;

        #region Для хранения данных в расчетах аварийных режимов

        /// <summary>
        /// When the current method is in this list, the variation factor, leakage and safety factor
        /// come from stored per-section-type values, and work areas skip recirculation.
        /// VMinCalculation keeps an identical list.
        /// </summary>
        private readonly List<Guid> _availableCalculationMethods = new List<Guid>()
        {
            TalnahskoeMethod.IdValue,
            OctyabrskoeMethod.IdValue,
            Galravex1Method.IdValue,
            GorozubovskoeMethod.IdValue,
            KalargonskoeMethod.IdValue,
        };


        /// <summary>
        /// Leakage per seal id from the latest TotalSealLeakage run. It is emptied at the start of
        /// that run and also when leakage is user-defined, so lookups never return stale per-seal
        /// values after a user override.
        /// </summary>
        private Dictionary<Guid, double> _sealLeakage = new Dictionary<Guid, double>();

        /// <summary>
        /// The ratio of flow including leakage to flow without it. It stays 1 until ApplyLeakage
        /// sets it outside the listed methods, and the listed-method path never changes it.
        /// </summary>
        public double LeakageCoefficient { get; private set; } = 1;

        /// <summary>
        /// Negative values are dropped without being recorded. A repeat id overwrites the earlier
        /// value, so after the iteration loop each seal holds its last-pass leakage.
        /// </summary>
        void RegisterSealLeakage(Guid sealId, double leakage)
        {
            if (leakage < 0) return;
            if (!_sealLeakage.ContainsKey(sealId)) _sealLeakage.Add(sealId, leakage);
            else _sealLeakage[sealId] = leakage;
        }


        /// <summary>
        /// Returns null for a seal that was not evaluated in this instance's last leakage run, or
        /// that was cleared by a user-defined leakage.
        /// </summary>
        public double? SealLeakage(Guid sealId)
        {
            if (_sealLeakage.ContainsKey(sealId)) return _sealLeakage[sealId];
            return null;
        }

        void ClearSealLeakages()
        {
            _sealLeakage.Clear();
        }

        #endregion

        /// <summary>
        /// How much MaxQ fell when recirculation was applied, or the value the Dalnora calculation
        /// reports when that method is active.
        /// </summary>
        public double RecirculationQ { get; private set; }

        public AirConsumption Calculate(MineSection section, Boolean ignoreUserDefinedQ = false)
        {
            if (section == null) throw new ArgumentNullException("section");

            // The Dalnora method replaces the whole calculation, and the cached minimum Q below is
            // not updated.
            if (IoC.MethodCalculatingAmountAir == BRASAREX.AirRequirements.Calculation.Methods.Dalnora.DalnoraMethod.IdValue)
            {
                var dalnoraCalculation = new DalnoraMineSectionCalculation();
                var dalnoraConsumption = dalnoraCalculation.Calculate(section);
                this.RecirculationQ = dalnoraCalculation.RecirculationQ;
                return dalnoraConsumption;
            }


            AirConsumption consumption = null;

            // Only this section's user-defined Q is bypassed by the flag. The pipeline is called
            // with false, so child and target sections still honour their own user-defined Q.
            if (!MineSectionProps.MinQIsUserDefined(section) || ignoreUserDefinedQ)
            {
                consumption = ConsumptionWithoutInputConnections(section, false);
                consumption = ConsumptionWithInputConnections(section, consumption);
            }
            else
            {
                consumption = new AirConsumption();
                // A user-defined minimum skips components, leakage and connections entirely, and
                // the whole consumption is built from that single value.
                consumption.SetAllFactorQs(MineSectionProps.UserDefinedMinQ(section));
            }

            // Both the pipeline and the user-defined path store the resulting MaxQ on the section.
            AirflowProperties.MineSectionProps.SetCachedMinQ(section, consumption.MaxQ);
            return consumption;
        }

        /// <summary>
        /// The order matters. Leakage is computed on flow already scaled by the variation factor,
        /// the safety factor multiplies the flow including leakage, and recirculation comes last so
        /// RecirculationQ measures the drop from the fully adjusted flow.
        /// </summary>
        public AirConsumption SectionConsumption(MineSection section, Boolean ignoreUserDefinedQ = false)
        {
            var c = this.SimpleSectionConsumption(section, ignoreUserDefinedQ);
            c = c.Fraction(this.VariationFactor(section));
            c = this.ApplyLeakage(section, c);
            c = this.ApplySafetyFactor(section, c);
            c = this.ApplyRecirculation(section, c);
            return c;
        }

        

        /// <summary>
        /// Component and child-section demands are combined in parallel. The MaximumOnSection check
        /// result replaces that combination only when its MaxQ is strictly larger.
        /// </summary>
        public AirConsumption SimpleSectionConsumption(MineSection section, Boolean ignoreUserDefinedQ = false)
        {
            var childSectionsConsumption = ChildSectionsConsumption(section, ignoreUserDefinedQ);
            var componentsConsumption = this.ComponentsConsumption(section);
            var consumption = componentsConsumption.ParallelVentilation(childSectionsConsumption);
            var checkupConsumption = CheckupConsumption(section);
            if (checkupConsumption.MaxQ > consumption.MaxQ)
            {
                consumption = checkupConsumption;
            }
            return consumption;
        }

        /// <summary>
        /// This path is used only for the listed methods. Work areas use their stored safety
        /// factor, and values below 0.0001 are treated as unset and become 1.2, so a stored 0 turns
        /// a MaxQ of 100 into 120. Other section types get 1, and other methods leave the
        /// consumption unchanged.
        /// </summary>
        private AirConsumption ApplySafetyFactor(MineSection section, AirConsumption consumption)
        {
            if (_availableCalculationMethods.Contains(IoC.MethodCalculatingAmountAir))
            {
                MineSectionTypes t = MineSectionProps.MineSectionType(section);
                double q = 1;

                if (t == MineSectionTypes.WorkArea)
                {
                    q = MineSectionProps.GetSafetyFactorValue(section);
                    q = q < 0.0001 ? 1.2 : q;
                }
                return consumption.Fraction(q);
            }
            return consumption;
        }

        private AirConsumption ApplyLeakage(MineSection section, AirConsumption consumption)
        {
            if (_availableCalculationMethods.Contains(IoC.MethodCalculatingAmountAir))
            {
                MineSectionTypes t = MineSectionProps.MineSectionType(section);
                // For the listed methods only Site and MainFanUnit sections read a stored leakage
                // value. Every other type, and any value at or below zero, ends as a factor of 1,
                // so the consumption is unchanged.
                double q = 0;
                switch (t)
                {
                    case MineSectionTypes.Site:
                        q = MineSectionProps.GetLeakageValue(section);
                        break;
                    case MineSectionTypes.MainFanUnit:
                        q = MineSectionProps.GetLeakageMainFanValue(section);
                        break;
                }
                q = q <= 0 ? 1 : q;
                return consumption.Fraction(q);
            }

            if (MineSectionProps.LeakageIsUserDefined(section))
            {
                // Example: MaxQ 100 and a user leakage of 1.15 give LeakageQ 15,
                // LeakageCoefficient 1.15 and a SeparationFactor Q of 115.
                LeakageQ = consumption.Fraction(MineSectionProps.UserDefinedLeakage(section) - 1).MaxQ;
                LeakageCoefficient = MineSectionProps.UserDefinedLeakage(section);
                consumption.SetFactorQ(SeparationFactor.IdValue, consumption.MaxQ * LeakageCoefficient);

                ClearSealLeakages();
            }
            else
            {
                // Seal leakage is estimated from the current MaxQ and added as a parallel stream.
                // TotalSealLeakage also sets LeakageQ, LeakageCoefficient and the per-seal map.
                var totalLeakageConsumption = this.TotalSealLeakage(section, consumption.MaxQ);
                consumption = consumption.ParallelVentilation(totalLeakageConsumption);
            }

            return consumption;
        }


        private AirConsumption ApplyRecirculation(MineSection section, AirConsumption consumption)
        {
            // For the listed methods, work areas return early, so RecirculationQ keeps whatever
            // value it had before.
            if (_availableCalculationMethods.Contains(IoC.MethodCalculatingAmountAir))
            {
                MineSectionTypes t = MineSectionProps.MineSectionType(section);
                if (MineSectionTypes.WorkArea == t)
                {
                    return consumption;
                }
            }
            var ventMode = MineSectionProps.VentMode(section);
            var initialConsumption = consumption;
            // With no vent mode, the section's recirculation factor applies. A mode that disallows
            // recirculation, or has another recirculation type, leaves the flow unchanged and
            // RecirculationQ becomes 0.
            if (ventMode == null)
            {
                consumption = consumption.Recirculation(MineSectionProps.Recirculation(section));
            }
            else if (ventMode.AllowRecirculation == true)
            {
                if (ventMode.RecirculationType == RecirculationTypes.Factor)
                {
                    consumption = consumption.Recirculation(MineSectionProps.Recirculation(section));
                }
                else if (ventMode.RecirculationType == RecirculationTypes.Quantity)
                {
                    consumption = consumption.RecirculationQ(MineSectionProps.RecirculationQ(section));
                }
            }

            // Example: MaxQ 100 reduced to 90 by recirculation gives RecirculationQ = 10.
            RecirculationQ = initialConsumption.MaxQ - consumption.MaxQ;
            return consumption;
        }

        /// <summary>
        /// Recursive over outgoing connections. Each target section is computed by a new instance,
        /// scaled by the connection's QShare and this section's variation factor, and then sorted
        /// by air type. Fresh streams are combined and removed at the end. UsedAsFresh streams are
        /// set against the section's own demand.
        /// </summary>
        AirConsumption ConsumptionWithoutInputConnections(MineSection section, Boolean ignoreUserDefinedQ)
        {
            var consumption = this.SectionConsumption(section, ignoreUserDefinedQ);
            var freshConsumption = new AirConsumption();
            var outConsumption = new List<AirConsumption>();
            // ToList takes a snapshot of the connections before recursion starts. A connection
            // whose target id resolves to no section is skipped.
            foreach (var connection in MineSectionProps.OutAirConnections(section).ToList())
            {
                var targetSection = IoC.MineSections.Section(connection.TargetSectionId);
                if (targetSection != null)
                {
                    var cons = (new MineSectionCalculation()).ConsumptionWithoutInputConnections(targetSection, ignoreUserDefinedQ);
                    cons = cons.Fraction(connection.QShare);
                    cons = cons.Fraction(this.VariationFactor(section));
                    switch (connection.AirType) { 
                        case AirTypes.Fresh:
                            freshConsumption = freshConsumption.ParallelVentilation(cons);
                            break;
                        case AirTypes.UsedAsFresh:
                            outConsumption.Add(cons);
                            break;
                    }
                }
            }

            // Рассчитаем суммарный расход вин потоков
            var subConsumption = new AirConsumption();
            for (int i = 0; i < outConsumption.Count; i++)
            {
                subConsumption = subConsumption.ParallelVentilation(outConsumption[i]);
            }

            // Вычтем подточки из сечения
            consumption = consumption.SequantialVentilation(subConsumption);

            // Определены подточки
            // Относим загрязненный воздух на основную вентиляцию
            var usedQ = 0.0;
            var outCons = new List<AirConsumption>();
            for (int i = 0; i < outConsumption.Count; i++)
            {
                var oCons = outConsumption[i];
                // Each reused stream claims the part of the section's flow equal to its MaxQ over
                // the section MaxQ. For example, a stream of 30 in a section of 100 takes 0.3 and
                // leaves 0.7. The claimed shares add up in usedQ.
                var qShare = oCons.MaxQ / consumption.MaxQ;
                usedQ = qShare + usedQ;
                var oc = consumption.Fraction(qShare).SequantialVentilation(oCons);
                outCons.Add(oc);
            }
            // вычитаем из общего расхода расходы основные
            consumption = consumption.Fraction(1 - usedQ);
            for (int i = 0; i < outConsumption.Count; i++)
            {
                consumption = consumption.ParallelVentilation(outCons[i]);
            }


            consumption = consumption.RemoveFreshAir(freshConsumption);
            return consumption;
        }

        /// <summary>
        /// Sums the QShare of every incoming connection, caps the sum at 1 and keeps only the rest
        /// of the demand. For example, shares 0.3 and 0.5 leave 0.2, while 0.7 and 0.6 are capped
        /// and leave 0.
        /// </summary>
        AirConsumption ConsumptionWithInputConnections(MineSection section, AirConsumption consumption)
        {
            var q = consumption.MaxQ;
            var inConnections = MineSectionProps.InAirConnections(section).ToList();

            var qShare = 0.0;
            for (int i = 0; i < inConnections.Count; i++)
            {
                var connection = inConnections[i];
                qShare += connection.QShare;
            }

            qShare = Math.Min(qShare, 1);
            consumption = consumption.Fraction(1 - qShare);

            return consumption;
        }

        AirConsumption InputConnectionAir(AirConnection connection, double totalQ)
        {
            return new AirConsumption();
        }

        /// <summary>
        /// Each child goes through the full Calculate on its own instance, so its cached minimum Q
        /// is updated as a side effect. The results are combined in parallel, and a section with no
        /// children yields an empty consumption.
        /// </summary>
        internal AirConsumption ChildSectionsConsumption(MineSection section, Boolean ignoreUserDefinedQ)
        {
            var consumption = new AirConsumption();

            List<MineSection> childSections = section.ChildSections.ToList();

            for (int i = 0; i < childSections.Count; i++)
            {
                var childSect = childSections[i];
                var childAirConsumption = (new MineSectionCalculation()).Calculate(childSect, ignoreUserDefinedQ);
                consumption = consumption.ParallelVentilation(childAirConsumption);
            }

            return consumption;
        }

        public AirConsumption ComponentsConsumption(MineSection section, double maxOrderIndex = 1000)
        {
            var consumption = new AirConsumption();

            var ventMode = MineSectionProps.VentMode(section);
            // Sorting by order index and then by type id puts equal types next to each other,
            // which the previous-component check below relies on. A component without a
            // calculation is skipped, but it still counts as the previous entry for the next one.
            var components = MineSectionProps.Components(section)
                .Where(c => AirComponentProps.ComponentType(c).CalculationOrderIndex < maxOrderIndex)
                .Where(c => ventMode == null || ventMode != null && ventMode.TypeIsEnabled(c.TypeId))
                .OrderBy(c => AirComponentProps.ComponentType(c).CalculationOrderIndex)
                .ThenBy(c => c.TypeId)
                .ToList();

            for (int i = 0; i < components.Count; i++)
            {
                IAirComponent component = components[i];
                var calculation = this.ComponentCalculation(component);
                if (calculation != null)
                {
                    var consump = calculation.Calculate(component, section);
                    // Определим предыдущий компонент
                    IAirComponent prev = null;
                    if (i > 0)
                    {
                        prev = components[i - 1];
                    }

                    // Получим способ вычислений
                    AirCalculations calcMethod = AirComponentProps.ComponentType(component).CalculationMethod;
                    // Repeated components of the same Summation type, and every auxiliary
                    // fan, run in parallel. All others run in sequence, except MaximumOnSection
                    // components, which are left to CheckupConsumption.
                    if ((prev != null && prev.TypeId == component.TypeId
                        && calcMethod == AirCalculations.Summation)
                        || component.TypeId == AuxiliaryFan.IdValue
                        )
                    {
                        consumption = consump.ParallelVentilation(consumption);
                    }
                    else if (calcMethod != AirCalculations.MaximumOnSection)
                    {
                        consumption = consump.SequantialVentilation(consumption);
                    }
                }
            }

            return consumption;
        }

        /// <summary>
        /// Add components (only by CalcOrder index) to new consumption value
        /// </summary>
        /// <param name="section"></param>
        /// <returns></returns>
        private AirConsumption CheckupConsumption(MineSection section)
        {
            // Only MaximumOnSection components are used, with no order-index cutoff. Adjacent
            // components of the same type combine in parallel and all others in sequence.
            // SimpleSectionConsumption uses the result only if it beats the regular component
            // result.
            var consumption = new AirConsumption();

            var ventMode = MineSectionProps.VentMode(section);
            var components = MineSectionProps.Components(section)
                .Where(c => ventMode == null || ventMode != null && ventMode.TypeIsEnabled(c.TypeId))
                .Where(c => AirComponentProps.ComponentType(c).CalculationMethod == AirCalculations.MaximumOnSection)
                .OrderBy(c => AirComponentProps.ComponentType(c).CalculationOrderIndex)
                .ThenBy(c => c.TypeId)
                .ToList();

            for (int i = 0; i < components.Count; i++)
            {
                IAirComponent component = components[i];
                var calculation = this.ComponentCalculation(component);
                if (calculation != null)
                {
                    var consump = calculation.Calculate(component, section);
                    // Определим предыдущий компонент
                    IAirComponent prev = null;
                    if (i > 0)
                    {
                        prev = components[i - 1];
                    }

                    if (prev != null && prev.TypeId == component.TypeId)
                    {
                        consumption = consump.ParallelVentilation(consumption);
                    }
                    else
                    {
                        consumption = consump.SequantialVentilation(consumption);
                    }
                }
            }

            return consumption;
        }

        /// <summary>
        /// OrderBy is stable, so among calculations with equal top Priority the last one registered
        /// wins. If none applies, null is returned and callers skip the component.
        /// </summary>
        public IAirComponentCalculation ComponentCalculation(IAirComponent component)
        {
            var component_calculations = AirService.Default.ComponentCalculations
                .Where(c => c.IsApplicable(component))
                .OrderBy(c => c.Priority)
                .LastOrDefault();

            return component_calculations;
        }

        #region VariationFactor



        /// <summary>
        /// Коэффициент неравномерности распределения расхода
        /// </summary>
        public double VariationFactor(MineSection section)
        {
            // For the listed methods, only Site sections read a stored unevenness value. Values at
            // or below zero, and every other section type, give 1.
            if (_availableCalculationMethods.Contains(IoC.MethodCalculatingAmountAir))
            {
                MineSectionTypes t = MineSectionProps.MineSectionType(section);
                double q = 0;
                if (t == MineSectionTypes.Site)
                    q = MineSectionProps.GetCoefficientUnevennessValue(section);
                return q <= 0 ? 1 : q;
            }




            // Outside the listed methods, a user-defined value wins. Otherwise only sections whose
            // parent has no parent get a computed factor, and all other sections, including the
            // root, use 1.
            if (MineSectionProps.VariationFactorIsUserDefined(section))
                return MineSectionProps.UserDefinedVariationFactor(section);

            if (section.Parent() == null || section.Parent().Parent() != null)
                return 1;

            var ventMode = MineSectionProps.VentMode(section);
            // A section counts as a simple lock only if automatic vent doors are enabled by its
            // vent mode (or there is no vent mode) and the section actually contains one.
            Boolean isSimpleLockEnabled = ventMode == null || ventMode.TypeIsEnabled(AutomaticVentDoor.IdValue);
            Boolean isSimpleLock = false;
            if (isSimpleLockEnabled)
            {
                if (MineSectionProps.Components(section).Any(c => c.TypeId == AutomaticVentDoor.IdValue))
                {
                    isSimpleLock = true;
                }
            }

            // The count includes this section itself, because it is one of its parent's children.
            var sectionsCount = section.Parent().ChildSections.Count();
            return AirService.Default.Method().VariationFactor(sectionsCount, isSimpleLock);
        }

        #endregion



        #region Leakage

        /// <summary>
        /// Вычисляет суммарную утечку для сечения вентиляции
        /// </summary>
        /// <param name="section">Сечение вентиляции</param>
        /// <param name="sectionQ">Запланированный расход воздуха</param>
        private AirConsumption TotalSealLeakage(MineSection section, double sectionQ)
        {
            // Leakage depends on the flow through the seals, and that flow includes the leakage.
            // So each pass re-evaluates all seals at sectionQ plus the previous pass's total. An
            // empty seal list leaves the total at 0.
            ClearSealLeakages();

            var consumption = new AirConsumption();

            var seals = MineSectionProps.Components(section)
                            .Where(c => c.TypeId == Seal.IdValue)
                            .ToList();

            var availableQ = sectionQ;
            var totalSealsLeakage = 0.0;
            for (int i = 0; i < LeakageCalculationCount; i++)
            {
                totalSealsLeakage = 0;
                for (int j = 0; j < seals.Count; j++)
                {
                    var leakage = SealLeakage(seals[j], availableQ);
                    totalSealsLeakage = totalSealsLeakage + leakage;
                    RegisterSealLeakage(seals[j].Id, leakage);
                }

                availableQ = sectionQ + totalSealsLeakage;
            }

            consumption.SetFactorQ(SeparationFactor.IdValue, totalSealsLeakage);

            // After the final pass, availableQ minus the total equals sectionQ, so the coefficient
            // is (sectionQ + leakage) / sectionQ. For example, 100 with 10 of leakage gives 1.1. A
            // zero sectionQ falls back to 1.
            if (Math.Abs(availableQ - totalSealsLeakage) > double.Epsilon)
            {
                LeakageCoefficient = availableQ / (availableQ - totalSealsLeakage);
            }
            else
            {
                LeakageCoefficient = 1.0;
            }

            LeakageQ = totalSealsLeakage;

            return consumption;
        }

        /// <summary>
        /// Вычисляет суммарную утечку для перемычки
        /// </summary>
        /// <param name="seal">Перемычка</param>
        /// <param name="sectionQ">Запланированный расход воздуха</param>
        private double SealLeakage(IAirComponent seal, double sectionQ)
        {
            // Scales the seal's leakage from the section flow it was defined at (mineSectionQ) to
            // the current sectionQ. A definition type that is not handled yields 0.
            var leak = 0.0;
            var mineSectionQ = AirComponentProps.MineSectionQ(seal);

            var type = AirComponentProps.SealDefinitionType(seal);

            switch (type)
            {
                case SealDefinitionTypes.ByDeltaP:
                    var deltaP = AirComponentProps.SealDeltaP(seal);
                    // The pressure drop scales with the square of the flow ratio. For example,
                    // half the reference flow gives a quarter of deltaP.
                    var totalQ = (sectionQ * sectionQ) / (mineSectionQ * mineSectionQ) * deltaP;

                    var walls = AirComponentProps.SealWalls(seal).ToList();
                    var wallsCount = walls.Count;

                    var factor = 0.0;
                    for (int i = 0; i < walls.Count; i++)
                    {
                        var wall = walls[i];
                        var wq = wall.Q;
                        if (wall.Surface == SealWallSurfaces.Polyurethane)
                        {
                            wq = wq / AirService.Default.Method().SealSurfacePermeability(wall.WallType, wall.Surface);
                        }
                        var wDeltaP = wall.DeltaP;

                        switch (AirComponentProps.SealType(seal))
                        {
                            case SealTypes.Airlock:
                                // Each wall's ΔP/Q² adds to a running total, and the leak is
                                // recomputed after every wall, so the final value uses all walls.
                                // For example, totalQ 100 and two walls of ΔP 50 at Q 1 give a
                                // factor of 100 and a leak of 1.
                                var wfactor = wDeltaP / (wq * wq);
                                factor += wfactor;

                                if (factor > 0)
                                {
                                    leak = Math.Sqrt(totalQ / factor);
                                }

                                break;

                            case SealTypes.Crossing:
                                // Crossing seals add a fixed 1.25 times each wall's Q, whatever
                                // the current section flow is.
                                leak += wq * 1.25;
                                break;
                        }
                    }

                    break;

                case SealDefinitionTypes.ByQ:
                    var sealQ = AirComponentProps.SealQ(seal);
                    // The seal's flow is capped at the reference flow and then scaled linearly.
                    // For example, mineSectionQ 200, sealQ 10 and sectionQ 100 give 5.
                    sealQ = Math.Min(sealQ, mineSectionQ);
                    leak = sectionQ / mineSectionQ * sealQ;
                    break;
            }

            return leak;
        }

        #endregion
    }
}
