/*
 * Declares an indicator mode that shows the change in air temperature along airways as measured
 * during a temperature survey. It supplies its own id, exclusive token and English or Russian
 * texts chosen by IoC.LanguageIsEnglish. It groups itself under the rib indicators sub category
 * and reports IsForIndicator as true. No constructor or event handlers are defined, and it does
 * not override OrderIndex.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    /// <summary>
    /// Режим отображения "Приращение T воздуха" - параметр "Difference of air temperatures measured at temperature survey" (TSurveyAirTDelta)
    /// </summary>
    class DisplayRibTSurveyAirTDeltaMode : ThermalPhysicsInputDataCategoryDisplayMode
    {
        #region ID

        public static readonly Guid ModeId = new Guid("90e8d440-92ba-4449-ab2c-0e90c6fb7c71");
        /// <summary>
        /// No other mode in these classes uses this token value.
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("062a675f-133b-49d5-85c3-9737d4d0878a");

        public override Guid Id { get { return ModeId; } }

        #endregion

        #region Переведеные строки: Title, Description, Sub Category

        public override string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "Air temperature deltas";
                }
                else
                {
                    return "Изменение температуры воздуха";
                }
            }
        }
        public override string Description
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "Displays the airways' air temperature deltas measured during a temperature survey.";
                }
                else
                {
                    return "Изменения температуры воздуха в выработках, замеренные в ходе температурной съемки.";
                }
            }
        }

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
