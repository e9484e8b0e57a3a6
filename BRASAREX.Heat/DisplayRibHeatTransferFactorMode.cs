/*
 * Declares an indicator mode that shows the heat transfer factors of airway walls that were
 * entered by hand. It is a thermal physics input data mode with its own id and exclusive token,
 * English or Russian texts chosen by IoC.LanguageIsEnglish, and the rib indicators sub category.
 * IsForIndicator is true, and no constructor or event handlers are added.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    class DisplayRibHeatTransferFactorMode : ThermalPhysicsInputDataCategoryDisplayMode
    {
        #region ID

        public static readonly Guid ModeId = new Guid("f39e8e21-94b0-4f40-aa7f-93cae5478a97");
        /// <summary>
        /// No other mode in these classes uses this token value.
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("f13eec2a-65e1-4818-8adf-d3ef9b97069c");

        public override Guid Id { get { return ModeId; } }

        #endregion

        #region Переведеные строки: Title, Description, Sub Category

        public override string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "Heat tranfer factors";
                }
                else
                {
                    return "Коэффициент теплоотдачи стенок";
                }
            }
        }
        public override string Description
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "Displays the airways' heat transfer factors defined manually.";
                }
                else
                {
                    return "Отображение коэффициентов теплоотдачи у стенок выработок, заданный вручную.";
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
