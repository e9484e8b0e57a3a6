/*
 * Declares an indicator mode that shows the virgin rock temperature around airways. It is a
 * thermal physics input data mode with its own id and exclusive token, and English or Russian
 * texts picked by IoC.LanguageIsEnglish. It uses the rib indicators sub category and reports
 * IsForIndicator as true. It adds no event handlers.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    class DisplayRibUntouchedRockTemperatureMode : ThermalPhysicsInputDataCategoryDisplayMode
    {
        #region ID

        public static readonly Guid ModeId = new Guid("b29d8bed-d47b-4c3e-aee6-201243c69a3a");
        /// <summary>
        /// No other mode in these classes uses this token value.
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("407b4874-d18b-4073-9c0c-b62ed0ab46f7");

        public override Guid Id { get { return ModeId; } }

        #endregion

        #region Переведеные строки: Title, Description, Sub Category

        public override string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "Virgin rock temperatures";
                }
                else
                {
                    return "Температура нетронутой породы";
                }
            }
        }
        public override string Description
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "Displays the airways' virgin rock temperatures.";
                }
                else
                {
                    return "Отображение температуры нетронутой породы около выработок.";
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
