/*
 * Describes meters per minute as a display unit of the miner feed rate quantity defined by
 * MinerSpeedQuantity, for the standard and post-Soviet systems. Its conversion is the identity, so
 * the internal feed rate is held in meters per minute and passes through unchanged.
 */
using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    #region Scalar units

    //----------------------------------------------------
    internal class MinerSpeedMeterPerMinuteUnit : IPhysicalQuantityUnit
    {
        #region IPhysicalQuantitySingleUnit Pattern

        public static readonly Guid IdValue = new Guid("bb6ce58e-6de9-481e-9d2d-2ba82546813c");
        public Guid Id { get { return IdValue; } }
        public Guid QuantityId { get { return MinerSpeedQuantity.IdValue; } }
        public string DisplayName => IoC.LanguageIsEnglish ? @"Meters per minute" : "Метр в минуту";
        public string UnitStr => IoC.LanguageIsEnglish ? @"m/min" : @"м/мин";

        public double PriorityIndex => 1;
        /// <summary>
        /// This is an iterator, so the ids are produced lazily and a fresh sequence starts on each
        /// enumeration.
        /// </summary>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }
        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 1, DigitsAfterCommaForStorage = 3, GroupDigits = true };

        public double DisplayValue(double internalValue) => internalValue;

        public double InternalValue(double displayValue) => displayValue;
        #endregion
    }
}
#endregion
