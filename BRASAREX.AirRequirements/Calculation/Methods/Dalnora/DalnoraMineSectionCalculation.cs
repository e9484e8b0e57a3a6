/*
 * Computes the required air quantity for a tree of mine sections by recursion. For each section,
 * Calculate first computes every child section, combines the children in parallel, and merges in
 * the section's own component demands. It then applies a leakage coefficient chosen by section
 * type, raises the result for certain auxiliary fans, and subtracts recirculated air. A
 * user-defined minimum replaces that whole path, and a section of Unknown type yields an empty
 * result. Each finished section's maximum quantity is cached on the section. RecirculationQ is
 * shared state that every recirculation step overwrites.
 */
using System;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Annotations;

namespace BRASAREX.AirRequirements.Calculation.Methods.Dalnora
{
    internal sealed class DalnoraMineSectionCalculation
    {
        /// <summary>
        /// Holds the drop in MaxQ caused by the most recent recirculation step. Children are
        /// calculated before their parent, so after Calculate it describes the outer section. If
        /// that section is Unknown or has a user-defined minimum, the step does not run and the
        /// earlier value stays.
        /// </summary>
        public double RecirculationQ { get; private set; }

        public AirConsumption Calculate([NotNull] MineSection mineSection)
        {
            // Child sections are reached through Calculate itself, so this check also guards every
            // recursive call.
            if (mineSection == null)
            {
                throw new ArgumentNullException(nameof(mineSection));
            }

            var result = new AirConsumption();

            // An Unknown section returns the empty consumption without touching its children or
            // the cached value.
            if (MineSectionProps.MineSectionType(mineSection) == MineSectionTypes.Unknown)
            {
                return result;
            }

            if (!MineSectionProps.MinQIsUserDefined(mineSection))
            {
                // The order matters. The leakage coefficient is applied inside this call, before
                // the fan minimum. The fan minimum is therefore compared against the
                // coefficient-adjusted MaxQ, and recirculation is subtracted last.
                result = CalculateMineSectionConsumption(mineSection, result);
                CorrectConsumptionWithFanIfNeeded(mineSection, result);
                result = CorrectWithRecirculationIfNeeded(mineSection, result);
            }
            else
            {
                // With a user-defined minimum, the child sections are never calculated, so their
                // cached values are not refreshed by this call.
                result.SetAllFactorQs(MineSectionProps.UserDefinedMinQ(mineSection));
            }

            AirflowProperties.MineSectionProps.SetCachedMinQ(mineSection, result.MaxQ);

            return result;
        }

        private AirConsumption CorrectWithRecirculationIfNeeded(MineSection mineSection, AirConsumption consumption)
        {
            // Reset first, so that recirculation type and section type combinations with no
            // recirculation leave the property at 0.
            RecirculationQ = 0;

            var resultConsumption = consumption;
            switch (MineSectionProps.MineSectionType(mineSection))
            {
                case MineSectionTypes.Block:
                case MineSectionTypes.Panel:
                case MineSectionTypes.Direction:
                    var recirculationType = MineSectionProps.GetRecirculationType(mineSection);
                    // An absolute-value type subtracts a fixed quantity. A coefficient type scales
                    // by a factor. Any other type leaves the consumption unchanged.
                    if (recirculationType is AbsoluteValueRecirculationType)
                    {
                        consumption = consumption.RecirculationAllFactorsQ(MineSectionProps.RecirculationQ(mineSection));
                    }
                    else if (recirculationType is CoefficientRecirculationType)
                    {
                        var kr = MineSectionProps.Recirculation(mineSection);
                        consumption = consumption.RecirculationAllFactors(kr);
                    }

                    // The before value minus the after value. For example, MaxQ 10 before and 8
                    // after gives RecirculationQ 2.
                    RecirculationQ = resultConsumption.MaxQ - consumption.MaxQ;
                    break;

                // Wing is excluded here, although it does receive the leakage coefficient.
                case MineSectionTypes.Unknown:
                case MineSectionTypes.Mine:
                case MineSectionTypes.MainFanUnit:
                case MineSectionTypes.Wing:
                case MineSectionTypes.WorkArea:
                case MineSectionTypes.Camera:
                case MineSectionTypes.Workplace:
                case MineSectionTypes.ActiveRib:
                    break;
            }

            return consumption;
        }

        private AirConsumption CalculateMineSectionConsumption(MineSection mineSection, AirConsumption consumption)
        {
            // Children are merged onto the passed consumption. In Calculate this is the fresh
            // empty result, so the seed adds nothing.
            var childSectionsConsumption = ChildMineSectionsConsumption(mineSection, consumption);
            var mineSectionsComponentsConsumption = MineSectionsComponentsConsumption(mineSection)
                .ParallelVentilation(childSectionsConsumption);
            return CorrectConsumptionWithCoefficientIfNeeded(mineSection, mineSectionsComponentsConsumption);
        }

        private void CorrectConsumptionWithFanIfNeeded(MineSection mineSection, AirConsumption consumption)
        {
            // Only the first auxiliary fan component is considered. Sections without one are left
            // unchanged.
            var fanComponent =
                MineSectionProps.Components(mineSection).FirstOrDefault(c => c.TypeId == AuxiliaryFan.IdValue);

            if (fanComponent == null)
            {
                return;
            }

            AirflowProperties.FanTemplate fanTemplate;
            // Force and Combined both use the force template. Any other ventilation method throws.
            switch (AirComponentProps.StopeVentMethod(fanComponent))
            {
                case StopeVentMethods.Force:
                case StopeVentMethods.Combined:
                    fanTemplate = AirComponentProps.ForceFanTemplate(fanComponent);
                    break;
                case StopeVentMethods.Exhaust:
                    fanTemplate = AirComponentProps.ExhaustFanTemplate(fanComponent);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Works on the passed object and returns nothing. For the three named fan templates,
            // it lifts the separation factor to a fixed minimum whenever MaxQ is below it. Other
            // template names, including any spelling variation, change nothing.
            if (fanTemplate != null)
            {
                if (fanTemplate.Name == "ВМЭ-4")
                {
                    if (consumption.MaxQ < 1.6666666666666667)
                    {
                        consumption.SetFactorQ(SeparationFactor.IdValue, 1.6666666666666667);
                    }
                }
                else if (fanTemplate.Name == "ВМЭ-5М")
                {
                    if (consumption.MaxQ < 2.1666666666666665)
                    {
                        consumption.SetFactorQ(SeparationFactor.IdValue, 2.1666666666666665);
                    }
                }
                else if (fanTemplate.Name == "ВМ-6М")
                {
                    if (consumption.MaxQ < 3.4166666666666665)
                    {
                        consumption.SetFactorQ(SeparationFactor.IdValue, 3.4166666666666665);
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same path as Calculate but omits this section's leakage coefficient. It also
        /// skips the Unknown and user-defined checks and does not cache the result. Child sections
        /// still go through Calculate, so their coefficients are applied and their cache is
        /// updated.
        /// </summary>
        public AirConsumption MineSectionConsumptionWithoutCoefficient(MineSection mineSection)
        {
            var result = new AirConsumption();
            var childSectionsConsumption = ChildMineSectionsConsumption(mineSection, result);
            var mineSectionsComponentsConsumption = MineSectionsComponentsConsumption(mineSection)
                .ParallelVentilation(childSectionsConsumption);
            CorrectConsumptionWithFanIfNeeded(mineSection, mineSectionsComponentsConsumption);
            return CorrectWithRecirculationIfNeeded(mineSection, mineSectionsComponentsConsumption);
        }

        private AirConsumption CorrectConsumptionWithCoefficientIfNeeded(MineSection mineSection, AirConsumption consumption)
        {
            var resultConsumption = consumption;
            // The leakage value is read for every type, even those that do not use it.
            var kl = MineSectionProps.GetLeakageValue(mineSection);

            switch (MineSectionProps.MineSectionType(mineSection))
            {
                case MineSectionTypes.Block:
                case MineSectionTypes.Panel:
                case MineSectionTypes.Wing:
                case MineSectionTypes.Direction:
                    {
                        // For these four types, the coefficient is skipped when an ancestor below
                        // the mine level already accounts for leakage from project data. This
                        // keeps leakage from being applied twice along one branch.
                        var hasOnProjectDataLeakageTypeParent = AnyParentHasOnProjectDataLeakageType(mineSection);
                        if (!hasOnProjectDataLeakageTypeParent)
                        {
                            resultConsumption = consumption.Fraction(kl);
                        }
                        break;
                    }

                case MineSectionTypes.Mine:
                    {
                        resultConsumption = consumption.Fraction(kl);
                        break;
                    }

                case MineSectionTypes.MainFanUnit:
                    // The main fan unit applies the product of leakage and irregularity. For
                    // example, kl 1.2 and kk 1.1 give a single Fraction of 1.32.
                    var kk = MineSectionProps.GetMainFanCoefficientIrregularity(mineSection).Coefficient;
                    resultConsumption = consumption.Fraction(kl * kk);
                    break;
                case MineSectionTypes.Unknown:
                case MineSectionTypes.WorkArea:
                case MineSectionTypes.Camera:
                case MineSectionTypes.Workplace:
                case MineSectionTypes.ActiveRib:
                    break;
            }

            return resultConsumption;
        }

        public static bool AnyParentHasOnProjectDataLeakageType(MineSection mineSection)
        {
            // Walks upward recursively. The walk stops with false at the root or at a Mine or
            // MainFanUnit parent, and the leakage type of that parent itself is not checked.
            var parent = mineSection.Parent();
            if (parent == null)
            {
                return false;
            }

            var mineSectionType = MineSectionProps.MineSectionType(parent);
            if (mineSectionType == MineSectionTypes.Mine ||
                mineSectionType == MineSectionTypes.MainFanUnit)
            {
                return false;
            }

            return MineSectionProps.GetLeakageType(parent) == (int)CoefficientLakeTypes.OnProjectData ||
                   AnyParentHasOnProjectDataLeakageType(parent);
        }

        private AirConsumption ChildMineSectionsConsumption(MineSection mineSection, AirConsumption airConsumption)
        {
            var result = airConsumption;

            // Each child is fully calculated, with its coefficients, fan minimum and
            // recirculation, before being combined in parallel with its siblings.
            var childSections = mineSection.ChildSections.ToArray();
            foreach (var childSection in childSections)
            {
                var childSectionConsumption = Calculate(childSection);
                result = result.ParallelVentilation(childSectionConsumption);
            }

            return result;
        }

        private AirConsumption MineSectionsComponentsConsumption(MineSection mineSection)
        {
            var result = new AirConsumption();
            var ventMode = MineSectionProps.VentMode(mineSection);
            // Components with an order index of 1000 or more are left out. A null vent mode
            // enables every type. Sorting by type after the order index keeps components of the
            // same type adjacent, which the summation rule below depends on.
            var components = MineSectionProps.Components(mineSection)
                .Where(c => AirComponentProps.ComponentType(c).CalculationOrderIndex < 1000)
                .Where(c => ventMode == null || ventMode.TypeIsEnabled(c.TypeId))
                .OrderBy(c => AirComponentProps.ComponentType(c).CalculationOrderIndex)
                .ThenBy(c => c.TypeId)
                .ToList();

            for (var index = 0; index < components.Count; index++)
            {
                var component = components[index];
                // OrderBy followed by LastOrDefault picks the calculation with the highest
                // Priority. Components with no applicable calculation add nothing.
                var calculation = AirService.Default.ComponentCalculations
                    .Where(c => c.IsApplicable(component))
                    .OrderBy(c => c.Priority)
                    .LastOrDefault();

                if (calculation != null)
                {
                    var componentConsumption = calculation.Calculate(component, mineSection);
                    IAirComponent previousComponent = null;
                    if (index > 0)
                    {
                        // The previous component is the neighbour in the sorted list, whether or
                        // not it had a calculation of its own.
                        previousComponent = components[index - 1];
                    }

                    var calculationMethod = AirComponentProps.ComponentType(component).CalculationMethod;
                    // In a run of Summation components of one type, the first combines
                    // sequentially with the running result and the rest combine in parallel. For
                    // example, in A, A, A the first is sequential and the second and third are
                    // parallel. Auxiliary fans are always parallel. MaximumOnSection components
                    // that match neither rule are computed but not combined.
                    if (((previousComponent?.TypeId == component.TypeId) && calculationMethod == AirCalculations.Summation) ||
                        component.TypeId == AuxiliaryFan.IdValue)
                    {
                        result = componentConsumption.ParallelVentilation(result);
                    }
                    else if (calculationMethod != AirCalculations.MaximumOnSection)
                    {
                        result = componentConsumption.SequantialVentilation(result);
                    }
                }
            }

            return result;
        }
    }
}
