/*
 * Indicator display mode for rib tilt angle in the fan input data category, listed under rib
 * indicators. It is the only public class among these display modes; the others are internal.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Display mode for rib tilt angle.
    /// </summary>
    public class DisplayRibTiltAngleMode : FanInputDataCategoryDisplayMode
    {
        #region Constants and Fields

        public static readonly Guid ModeId = new Guid("AC90D732-FC89-482a-996A-AE786CFE88A8");
        public static readonly Guid ModeExclusiveTokenId = new Guid("93F5F860-25B6-4e1f-950C-4EB25DCDC4EA");

        #endregion

        #region Properties

        /// <summary>
        /// The id and exclusive token come from static fields, so other code can refer to this mode
        /// without an instance.
        /// </summary>
        public override Guid Id { get { return ModeId; } }
        public override string DisplayName
        {
            get
            {
                return
                    !IoC.LanguageIsEnglish
                    ? "Угол наклона"
                    : "Tilt angle";
            }
        }
        public override string Description
        {
            get
            {
                return
                    !IoC.LanguageIsEnglish
                    ? "Отображение угла наклона в выработках."
                    : "Displays tilt angle in ribs.";
            }
        }

        /// <summary>
        /// Gets display mode subcategory name.
        /// </summary>
        public override string SubCategoryName { get { return IoC.Language.Text(CommonUITextModule.RibIndicatorsId); } }
        public override Guid ExclusiveTokenId { get { return ModeExclusiveTokenId; } }
        /// <summary>
        /// Returns true, as the other rib indicator modes here do.
        /// </summary>
        public override bool IsForIndicator { get { return true; } }

        #endregion
    }
}
