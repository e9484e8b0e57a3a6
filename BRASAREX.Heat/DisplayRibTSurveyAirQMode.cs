/*
 * Declares an indicator mode that shows the air quantities in airways measured during a
 * temperature survey. It is a thermal physics input data mode with its own id and exclusive token.
 * It gives English or Russian texts by IoC.LanguageIsEnglish and uses the rib indicators sub
 * category. IsForIndicator is true and no event handlers are added.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    /// <summary>
    /// Режим отображения "Фактические расходы воздуха" - параметр "Air quantity measured at temperature survey" (TSurveyAirQ)
    /// </summary>
    class DisplayRibTSurveyAirQMode : ThermalPhysicsInputDataCategoryDisplayMode
    {
        #region ID

        public static readonly Guid ModeId = new Guid("e9e02aef-fa98-4795-a8fb-9a9e4a132347");
        public static readonly Guid ModeExclusiveTokenId = new Guid("9421a86a-7079-4d07-9e74-9ef8c52cfb96");

        public override Guid Id { get { return ModeId; } }

        #endregion

        #region Переведеные строки: Title, Description, Sub Category

        public override string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "Measured air quantities";
                }
                else
                {
                    return "Фактические расходы воздуха";
                }
            }
        }
        public override string Description
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "Displays the airways' air quantities measured during a temperature survey.";
                }
                else
                {
                    return "Расходы воздуха в выработках, замеренные в ходе температурной съемки.";
                }
            }
        }
        /// <summary>
        /// Overrides the base ordering value with 1001, the same value DisplayRibFrostbiteIndexMode
        /// returns. Changing one without the other changes how the two are ordered relative to each
        /// other.
        /// </summary>
        public override double OrderIndex { get { return 1001; } }
        public override string SubCategoryName
        {
            get
            {
                return IoC.Language.Text(CommonUITextModule.RibIndicatorsId);
            }
        }

        #endregion

        #region IModeService признаки

        public override Guid ExclusiveTokenId
        {
            get { return ModeExclusiveTokenId; }
        }
        public override bool IsForIndicator
        {
            get { return true; }
        }
    
        #endregion
    }
}
