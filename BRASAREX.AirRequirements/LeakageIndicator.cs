/*
 * Reports the air leakage quantity of each mine section, derived from MineSectionCalculation and
 * expressed in the air-quantity unit. It is recalculated on the mine-section-properties event.
 * Value returns zero when the section's minimum Q is user defined. Otherwise it runs the
 * calculation and picks one of two formulas, depending on the air-calculation method selected in
 * IoC.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	internal class LeakageIndicator : MineSectionQuantityIndicator
	{
        public static readonly Guid IdValue =
			new Guid("{41A36F5F-915C-4DDD-80E5-384732233C20}");

        /// <summary>
        /// Same value as the field of this name in the other indicators, so all of them list the
        /// same change event.
        /// </summary>
        public static readonly Guid MineSectionPropsChangedEventId =
            new Guid("E1D953B7-F939-42DD-B951-438EFA665157");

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
			}
		}

		public override string DisplayName
		{
			get
			{
                if (IoC.LanguageIsEnglish == false)
                {
                    return "Утечки";
                }
                return "Leakages";
            }
		}

		public override string ColumnHeader
		{
			get
			{
                if (IoC.LanguageIsEnglish == false)
                {
                    return "Утечки";
                }
                return "Leaks";
            }
		}

		public override double OrderIndex => 1.06;

        protected override Guid Quantityid => AirQQuantity.IdValue;

        public override bool IsApplicable
            => IoC.MineSections.HasDisplayModeEnabled(DisplayLeakageMode.IdValue);
        
        protected override double? Value(MineSection mineSection)
		{
			if (mineSection == null)
			{
				throw new ArgumentNullException("mineSection");
			}

			// A user-defined minimum Q skips the calculation, and the leakage shown is 0.
			if (MineSectionProps.MinQIsUserDefined(mineSection))
				return 0.0;

			MineSectionCalculation calc = new MineSectionCalculation();
			var consumption = calc.Calculate(mineSection, false);

			// For these six methods, leakage is the full calculation's MaxQ plus recirculation,
			// minus the MaxQ of the simple section calculation. Example: 120 + 10 − 100 gives 30.
			// All other methods return calc.LeakageQ directly.
			if (IoC.MethodCalculatingAmountAir == Calculation.Methods.Dalnora.DalnoraMethod.IdValue ||
			    IoC.MethodCalculatingAmountAir == TalnovexMethod.IdValue ||
			    IoC.MethodCalculatingAmountAir == CydetecMethod.IdValue ||
			    IoC.MethodCalculatingAmountAir == Galravex1Method.IdValue ||
			    IoC.MethodCalculatingAmountAir == BranotixMethod.IdValue ||
			    IoC.MethodCalculatingAmountAir == RenvitroMethod.IdValue)
			{
				// A second MineSectionCalculation is used here. RecirculationQ below is still read
				// from calc, the instance that ran Calculate.
				var simpleSectionConsumption = new MineSectionCalculation().SimpleSectionConsumption(mineSection, false);
				double maxQ = simpleSectionConsumption.MaxQ;
				return consumption.MaxQ + calc.RecirculationQ - maxQ;
			}

			return calc.LeakageQ;
        }
    }
}
