/*
 * Defines a fan input data indicator mode that shows each airway's pressure drop derived from
 * ventilation survey data. The name and description are localized by IoC.LanguageIsEnglish on
 * every read.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
    internal class DisplayRibVentSurveyDepressionDeltaMode : FanInputDataCategoryDisplayMode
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
                    return "Перепады давления";
                else
                    return "Measured pressure drops";
            }
        }

        public override string Description
        {
            get
            {
                // The Russian text says the drops are calculated from survey data, while the
                // English text calls them measured.
                if (!IoC.LanguageIsEnglish)
                    return "Отображение перепадов давления у выработок, рассчитанных на основе данных воздушно-депрессионной съемки.";
                else
                    return "Displays the pressure drops measured during a ventilation survey.";
            }
        }

        public override string SubCategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.RibIndicatorsId); }
        }

        public override Guid ExclusiveTokenId
        {
            get { return ModeExclusiveTokenId; }
        }

        public override bool IsForIndicator
        {
            // True marks an indicator mode under rib indicators.
            get { return true; }
        }

        #region Constants

        /// <summary>
        /// The id and token are unique among these modes.
        /// DisplayRibsWithNotCoordinatedPressureAndQMode uses separate values.
        /// </summary>
        public static readonly Guid ModeId = new Guid("3b882b3a-081e-4d80-af46-6ee5e6f4c79a");
        public static readonly Guid ModeExclusiveTokenId = new Guid("ccc33f26-20f1-4e70-a2be-aef0eec6d67c");

        #endregion
    }
}
