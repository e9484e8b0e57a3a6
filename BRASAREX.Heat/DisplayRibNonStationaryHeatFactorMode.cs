/*
 * Declares an indicator mode that shows the dynamic, non-stationary heat transfer factors of
 * airways. It supplies its own id, exclusive token and English or Russian name and description,
 * and groups itself under the rib indicators sub category. IsForIndicator is true, and no event
 * handlers are added, so activation does nothing beyond what the base class does.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    class DisplayRibNonStationaryHeatFactorMode : ThermalPhysicsInputDataCategoryDisplayMode
    {
        #region ID

        public static readonly Guid ModeId = new Guid("888f26ab-c89c-41b0-94ef-890550414964");
        /// <summary>
        /// No other mode in these classes uses this token value.
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("9c68239c-e656-4e3e-87d5-c34e97555f41");

        public override Guid Id { get { return ModeId; } }

        #endregion

        #region Переведеные строки: Title, Description, Sub Category

        public override string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "Dynamic heat transfer factors";
                }
                else
                {
                    return "Коэффициент нестационарного теплообмена";
                }
            }
        }
        public override string Description
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "Displays the airways' dynamic heat transfer factors.";
                }
                else
                {
                    return "Отображение коэффициентов нестационарного теплообмена у выработок.";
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
