/*
 * Defines a costs-category indicator mode that shows the calculated financial ventilation cost per
 * year and per unit airway length for each airway. Unlike DisplayVentCostPerLColorMode, it has no
 * gradient members and no panel, and it appears under rib indicators.
 */
using System;
using System.ComponentModel;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
    internal class DisplayVentCostPerLMode : VentilationCostsDisplayMode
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
                    return "Финзатраты на единицу длины за год";
                else
                    return "Financial costs per year and unit length";
            }
        }

        public override string Description
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Отображение финансовых затрат на электроэнергию, расходуемую на вентиляцию выработок за год на единицу длины.";
                else
                    return "Displays the calculated financial cost of ventilation per year and unit length for each airway.";
            }
        }

        public override string SubCategoryName
        {
            // Rib indicators, while the color variant is listed under ribs.
            get { return IoC.Language.Text(CommonUITextModule.RibIndicatorsId); }
        }

        public override Guid ExclusiveTokenId
        {
            get { return ModeExclusiveTokenId; }
        }

        public override bool IsForIndicator
        {
            // True marks this as an indicator, unlike the color variant.
            get { return true; }
        }

        #region Constants

        /// <summary>
        /// Its own id and token, distinct from the color variant's shared token.
        /// </summary>
        public static readonly Guid ModeId = new Guid("4f1d67a0-d2da-4b97-b872-12c60131b30f");
        public static readonly Guid ModeExclusiveTokenId = new Guid("03afd7a6-4cb1-40fb-b006-4d67497cd827");

        #endregion
    }
}
