/*
 * Defines a megapascal unit for the bulkhead destruction-energy quantity, linking it to that
 * quantity through its identifier and to the standard system of units. Display and internal values
 * are identical, so stored numbers are already in megapascals. Labels are chosen between English
 * and Russian from IoC.LanguageIsEnglish on each read.
 */
using System;
using System.Collections.Generic;
using BRASAREX.AirflowCalculation;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
    public sealed class BulkheadEnergyOfDestructionMPaUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("7cf3491c-2a6f-49ce-96aa-d1287e9af6ca");

        public Guid Id
        {
            get { return IdValue; }
        }

        public Guid QuantityId
        {
            get { return BulkheadEnergyOfDestructionQuantity.IdValue; }
        }

        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Megapascal" : "Мегапаскаль"; }
        }

        public string UnitStr
        {
            get { return IoC.LanguageIsEnglish ? "MPa" : "МПа"; }
        }

        public double PriorityIndex
        {
            get { return 2; }
        }

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            // Yields exactly one system of units.
            get { yield return StandardSystemOfUnits.IdValue; }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // A new formatting object is built on every read, so a caller that changes it
                // affects no other caller.
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 2,
                    DigitsAfterCommaForStorage = 4,
                    GroupDigits = true
                };
            }
        }

        public double DisplayValue(double internalValue)
        {
            // Identity conversion: 12.5 internal is shown as 12.5, and InternalValue maps it back
            // unchanged.
            return internalValue;
        }

        public double InternalValue(double displayValue)
        {
            return displayValue;
        }
    }
}
