/*
 * Defines a fan input data display mode that shows each airway's cross-sectional area as an
 * indicator. The Russian or English name and description are picked by IoC.LanguageIsEnglish on
 * every read.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
    internal class DisplayRibCrossSectionAreaMode : FanInputDataCategoryDisplayMode
    {
        public override Guid Id
        {
            get { return ModeId; }
        }

        public override string DisplayName
        {
            get
            {
                // Any language other than English gets the Russian text.
                if (!IoC.LanguageIsEnglish)
                    return "Поперечные сечения";
                else
                    return "Cross-sectional areas";
            }
        }

        public override string Description
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Отображение площади поперечных сечений выработок.";
                else
                    return "Displays the cross-sectional areas of the airways.";
            }
        }

        public override string SubCategoryName
        {
            // Listed under rib indicators, together with the length, velocity, resistance and
            // volume modes.
            get { return IoC.Language.Text(CommonUITextModule.RibIndicatorsId); }
        }

        public override Guid ExclusiveTokenId
        {
            get { return ModeExclusiveTokenId; }
        }

        public override bool IsForIndicator
        {
            // True makes this an indicator mode, unlike the highlight and color modes under ribs,
            // which return false.
            get { return true; }
        }

        #region Constants

        /// <summary>
        /// Both values are unique among the modes defined here.
        /// </summary>
        public static readonly Guid ModeId = new Guid("5da4ba64-da6f-498b-96f8-34e45d4ba448");
        public static readonly Guid ModeExclusiveTokenId = new Guid("1baa0e12-fd40-46f7-840c-afb3c1a4c530");

        #endregion
    }
}
