/*
 * Rib indicator showing the air overturning pressure difference, labelled "dP" and placed in the
 * accident output group. It is shown on a rib when its display mode is enabled for the whole scene
 * or when the rib carries this indicator's id. The value comes from
 * AirflowProperties.RibProperties and is reported as an air pressure quantity.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using static BRASAREX.WelmeRen.Common.IoC;
using System;
using System.Windows;

namespace BRASAREX.EmergencyPlan
{
    internal class RibAirOverturningDepressionIndicator : RibQuantityIndicator
    {
        /// <summary>
        /// Fixed identifier that a rib holds to show this indicator on its own; Id returns it.
        /// </summary>
        public readonly Guid IdValue = new Guid("7bd24382-0fb1-4bce-a81c-764edcac7034");
        public override Guid Id => IdValue;
        public override Guid QuantityId => AirPressureQuantity.IdValue;

        public override string DisplayName => LanguageIsEnglish ? "Air overturning depression" : "Тепловая депрессия опрокидывания";
        public override string GroupName => IoC.Language.Text(CommonUITextModule.AccidentOutputDataId);
        public override double GroupIndex => 3;
        public override double OrderIndex => 4;

        public override string ShortDisplayName => "dP";

        public override bool IsDisplayed(IRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException(nameof(rib));

            // Either condition on its own is enough to display the indicator.
            return Scene.HasDisplayModeEnabled(DisplayRibAirOverturningDepressionMode.ModeId) || rib.HasIndicator(IdValue);
        }

        public override object Value(IRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException(nameof(rib));

            // The name is fully qualified so that the AirflowProperties RibProperties class is
            // used explicitly.
            return BRASAREX.AirflowProperties.RibProperties.AirOverturningDeltaP(rib);
        }
    }
}
