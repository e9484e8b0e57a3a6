/*
 * Rib indicator that labels ribs with their computed water velocity, in the water velocity
 * quantity. IsDisplayed decides which ribs show the label. Value supplies the number, or null for
 * ribs without a water pipe.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;

using IoC = BRASAREX.WelmeRen.Common.IoC;

namespace BRASAREX.PipeCalculation
{
    internal class PipeWaterVelocityIndicator : RibQuantityIndicator
    {
        /// <summary>
        /// This is an instance field, not static, so each indicator object holds its own copy of
        /// the id. IsDisplayed looks it up in the rib's own indicator set.
        /// </summary>
        public readonly Guid IdValue = new Guid("27d81ba2-b1db-42ee-a383-0dcaac2e21fc");

        #region Protected Members

        public sealed override Guid Id { get { return IdValue; } }

        public sealed override Guid QuantityId
        {
            get { return WaterVelocityQuantity.IdValue; }
        }

        public sealed override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Water velocity" : "Скорость воды"; }
        }

        public sealed override string GroupName
        {
            get { return IoC.LanguageIsEnglish ? "Pipes" : "Водопровод"; }
        }

        public sealed override double GroupIndex { get { return 10; } }

        public sealed override double OrderIndex { get { return 11; } }

        public sealed override string ShortDisplayName { get { return "V"; } }

        public sealed override bool IsDisplayed(IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");
            // With the velocity display mode on, every rib shows the label. Otherwise only ribs
            // that carry this indicator id show it.
            if (IoC.Scene.HasDisplayModeEnabled(DisplayWaterVelocityMode.ModeId))
                return true;
            return rib.HasIndicator(IdValue);
        }

        public override object Value(IRib rib)
        {
            if (rib == null) throw new ArgumentNullException("rib");
            // Non-pipe ribs get null instead of a number, so they have no velocity value to show.
            if (!RibProperties.HasWaterPipe(rib))
                return null;
            // The velocity is computed on each call from the rib's properties.
            return RibProperties.CalculateWaterVelocity(rib);
        }

        #endregion
    }
}
