/*
 * Turns a mine section's nullable indicator value into display text via IoC.UnitDisplayValueStr,
 * keyed by the quantity id each subclass supplies.
 */
using System;

namespace BRASAREX.WelmeRen.Common
{
    public abstract class MineSectionQuantityIndicator : MineSectionIndicatorBase
    {
        protected abstract Guid Quantityid { get; }

        public override string ValueStr(MineSection mineSection)
        {
            if (mineSection == null)
                throw new ArgumentNullException(nameof(mineSection));

            // A null value is passed through unchanged to the formatter.
            var value = Value(mineSection);
            return IoC.UnitDisplayValueStr(Quantityid, value, true, false);
        }
    }
}
