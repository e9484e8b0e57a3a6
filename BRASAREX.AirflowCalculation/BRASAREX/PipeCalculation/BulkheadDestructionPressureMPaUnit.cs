/*
 * Describes the megapascal unit for bulkhead destruction pressure, registered only in the standard
 * system of units. Both conversions return their input unchanged, so internal values are already
 * in megapascals, and 1.25 stays 1.25 in either direction.
 */
using System;
using System.Collections.Generic;
using BRASAREX.AirflowCalculation;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
	public sealed class BulkheadDestructionPressureMPaUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("68059e0b-9d95-4016-a447-8cee5ad99572");
        public Guid Id => IdValue;

        public Guid QuantityId => BulkheadDestructionPressureQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Megapascal" : "Мегапаскаль";

        public string UnitStr => IoC.LanguageIsEnglish ? "MPa" : "МПа";

        public double PriorityIndex => 2.0;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
            }
        }


        /// <summary>
        /// A new formatting object is built on every read, so a caller changing it affects only its
        /// own copy; values are shown and stored with four decimals and grouped digits.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
        {
            DigitsAfterCommaForDisplay = 4,
            DigitsAfterCommaForStorage = 4,
            GroupDigits = true
        };

        public double DisplayValue(double internalValue) => internalValue;

        public double InternalValue(double displayValue) => displayValue;
    }
}
