/*
 * Defines a fan input data indicator mode that shows the maximum legally allowed air velocity for
 * each airway. The name and description are localized by IoC.LanguageIsEnglish.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
    internal class DisplayRibMaxAirVelocityMode : FanInputDataCategoryDisplayMode
    {
        public override Guid Id
        {
            get { return ModeId; }
        }

        public override string DisplayName
        {
            get
            {
                // Every language other than English gets the Russian text.
                if (!IoC.LanguageIsEnglish)
                    return "Макс. допустимая скорость воздуха";
                else
                    return "Max legal air velocity";
            }
        }

        public override string Description
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Отображение максимально допустимых скоростей воздуха в выработках.";
                else
                    return "Displays the maximum air velocities that can be legally tolerated.";
            }
        }

        public override string SubCategoryName
        {
            // Rib indicators sub-category, shared with the minimum-velocity mode.
            get { return IoC.Language.Text(CommonUITextModule.RibIndicatorsId); }
        }

        public override Guid ExclusiveTokenId
        {
            get { return ModeExclusiveTokenId; }
        }

        public override bool IsForIndicator
        {
            // True marks an indicator, as for the other modes under rib indicators.
            get { return true; }
        }

        #region Constants

        /// <summary>
        /// Distinct from DisplayRibMinAirVelocityMode's values, so the two velocity modes have
        /// separate ids and tokens.
        /// </summary>
        public static readonly Guid ModeId = new Guid("e80514c3-f381-4351-8c8d-11a4c0146c72");
        public static readonly Guid ModeExclusiveTokenId = new Guid("5a9cc3ed-bb66-480d-bfb4-7502b5cca77f");

        #endregion
    }
}
