/*
 * Shows the recirculated air quantity of each mine section, as computed by MineSectionCalculation,
 * in the air-quantity unit. It lists three recalculation events: property changes, completion of
 * the model Q calculation, and air-consumer relocation. The relocation event is the one raised by
 * the scene handlers in MinQIndicator. Sections whose minimum Q is user defined show zero instead
 * of a calculated value.
 */
using System;
using System.Collections.Generic;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    public sealed class RecirculationIndicator : MineSectionQuantityIndicator
    {
        public static readonly Guid IdValue =
            new Guid("ED2FE5E4-3169-4904-A73B-061C2B6A48C9");

        /// <summary>
        /// These ids repeat the values declared in MinQIndicator. Keeping them equal is what ties
        /// both indicators to the same events.
        /// </summary>
        public static readonly Guid ModelQCalculationCompletedEventId =
            new Guid("E7D8CBA6-0C08-46BD-9DF1-22C23B891D35");

        public static readonly Guid MineSectionPropsChangedEventId =
            new Guid("E1D953B7-F939-42DD-B951-438EFA665157");

        public static readonly Guid AirConsumerRelocationEventId =
            new Guid("F50C4A43-6617-405C-AEB1-9A9FC23D351E");

        public override Guid Id
        {
            get
            {
                return IdValue;
            }
        }

        public override IEnumerable<Guid> RecalculationEventIds
        {
            get
            {
                yield return MineSectionPropsChangedEventId;
                yield return ModelQCalculationCompletedEventId;
                yield return AirConsumerRelocationEventId;
            }
        }

        public override string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish == false)
                {
                    return "Рециркуляция";
                }
                return "Recirculation";
            }
        }

        public override string ColumnHeader
        {
            get
            {
                if (IoC.LanguageIsEnglish == false)
                {
                    return "Q рец";
                }
                return "Q rec";
            }
        }

        public override double OrderIndex => 1.08;

        protected override Guid Quantityid => AirQQuantity.IdValue;

        public override bool IsApplicable
            => IoC.MineSections.HasDisplayModeEnabled(DisplayRecirculationMode.IdValue);

        protected override double? Value(MineSection mineSection)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException("mineSection");
            }

            // Skips the calculation entirely for a user-defined minimum Q and reports 0.
            if (MineSectionProps.MinQIsUserDefined(mineSection))
                return 0.0;

            MineSectionCalculation calc = new MineSectionCalculation();
            // Only RecirculationQ is read from this instance after Calculate; the returned
            // consumption is discarded.
            calc.Calculate(mineSection, false);

            return calc.RecirculationQ;
        }

    }
}
