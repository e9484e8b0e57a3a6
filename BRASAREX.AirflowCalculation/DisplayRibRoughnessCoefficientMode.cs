/*
 * Indicator display mode for the roughness coefficient of ribs, placed in the fan input data
 * category and the rib indicators subcategory. It provides only an id, an exclusive token, texts
 * picked by the current language and the indicator flag, and it has no activation handlers of its
 * own.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Display mode for rib roughness coefficient.
    /// </summary>
    internal class DisplayRibRoughnessCoefficientMode : FanInputDataCategoryDisplayMode
    {
        #region Constants and Fields

        public static readonly Guid ModeId = new Guid("6A7DDD05-BC7A-46AF-B164-06C07B51EFD4");
        /// <summary>
        /// This token value is not shared with any other mode in these files.
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("F308C0F4-B1E8-4d4b-B6BA-1DBE502AE625");

        #endregion

        #region Properties

        public override Guid Id { get { return ModeId; } }
        public override string DisplayName
        {
            get
            {
                return
                    !IoC.LanguageIsEnglish
                    ? "Коэффициент шероховатости"
                    : "Roughness coefficient";
            }
        }
        public override string Description
        {
            get
            {
                return
                    !IoC.LanguageIsEnglish
                    ? "Отображение коэффициента шероховатости выработок."
                    : "Displaying the roughness coefficient of ribs.";
            }
        }

        /// <summary>
        /// Gets display mode subcategory name.
        /// </summary>
        public override string SubCategoryName { get { return IoC.Language.Text(CommonUITextModule.RibIndicatorsId); } }
        public override Guid ExclusiveTokenId { get { return ModeExclusiveTokenId; } }
        /// <summary>
        /// Marked as an indicator, like DisplayRibTiltAngleMode in the same category.
        /// </summary>
        public override bool IsForIndicator { get { return true; } }

        #endregion
    }
}
