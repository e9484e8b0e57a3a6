/*
 * Indicator display mode for the air quantities calculated at worst conditions in each rib, listed
 * under the rib indicators subcategory. It supplies only identity, texts chosen by the language
 * flag and the indicator flag. Unlike the colour variant DisplayRibGuaranteedQColorMode, it
 * attaches no activation handlers.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Display mode for rib guaranteed air quantity display.
    /// </summary>
    internal class DisplayRibGuaranteedQMode : AirflowProperties.FanModelDataDisplayMode
    {
        #region Constants and Fields

        public static readonly Guid ModeId = new Guid("F12248DB-0B79-4307-AC7B-319276F2DC60");
        /// <summary>
        /// Differs from the colour variant's token, so the two guaranteed-quantity modes report
        /// different exclusive tokens.
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("FE00FB86-6E2E-4e0f-A2E1-70BAF36663E8");

        #endregion

        #region Properties

        public override Guid Id { get { return ModeId; } }
        public override string DisplayName
        {
            get
            {
                return
                    !IoC.LanguageIsEnglish
                    ? "Гарантированные расходы"
                    : "Guaranteed air quantities";
            }
        }
        public override string Description
        {
            get
            {
                return
                    !IoC.LanguageIsEnglish
                    ? "Отображение расходов воздуха при самых плохих условиях."
                    : "Displays air quantities calculated at worst conditions.";
            }
        }

        /// <summary>
        /// Gets display mode subcategory name.
        /// </summary>
        public override string SubCategoryName { get { return IoC.Language.Text(CommonUITextModule.RibIndicatorsId); } }
        public override Guid ExclusiveTokenId { get { return ModeExclusiveTokenId; } }
        /// <summary>
        /// True here, while the colour variant returns false.
        /// </summary>
        public override bool IsForIndicator { get { return true; } }

        #endregion
    }
}
