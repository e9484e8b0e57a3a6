/*
 * Declares the frostbite index indicator mode for airways as a thermal physics input data mode. It
 * supplies an id, an exclusive token, English or Russian texts chosen by IoC.LanguageIsEnglish,
 * and the rib indicators sub category. It also sets IsForIndicator to true. It registers no event
 * handlers and opens no panel, unlike DisplayRibsFrostbiteRisksMode, which paints the same index
 * as colours.
 */
using System;
using BRASAREX;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.Heat
{
    /// <summary>
    /// Режим отображения "Интегральный показатель условий охлаждения (обморожения)" - параметр "Frostbite index" (ИПУОО)
    /// </summary>
    class DisplayRibFrostbiteIndexMode : ThermalPhysicsInputDataCategoryDisplayMode
    {
        #region ID

        public static readonly Guid ModeId = new Guid ("0bc17df7-9e7c-41a4-aeac-bb861def3834");
        public static readonly Guid ModeExclusiveTokenId = new Guid("69b011b2-8583-4ec2-aa38-90380ef0ec08");

        public override Guid Id { get { return ModeId; } }

        #endregion

        #region Переведеные строки: Title, Description, Sub Category

        public override string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "Frostbite index";
                }
                else
                {
                    return "Интегральный показатель условий охлаждения (обморожения) (ИПУОО)";
                }
            }
        }
        public override string Description
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "Display of the integral indicator of cooling conditions (frostbite) in the airways.";
                }
                else
                {
                    return "Отображение интегрального показателя условий охлаждения (обморожения) (ИПУОО) в выработках.";
                }
            }
        }
        /// <summary>
        /// Overrides the base ordering value with 1001, the same value DisplayRibTSurveyAirQMode
        /// returns.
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
