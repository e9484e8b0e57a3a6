/*
 * Declares the scene display mode that highlights ribs whose calculated water velocity exceeds the
 * allowed maximum; it sits among the output-data pipe modes and supplies only identity, localized
 * text and menu placement.
 */
namespace BRASAREX.PipeCalculation
{
    using System;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Режим отображения превышения максимальной допустимой скорости воды.
    /// </summary>
    class DisplayLargeWaterVelocityMode : PipeOutputDataDisplayMode
    {
        #region Public interface

        public static readonly Guid ModeId = new Guid("51e29a55-eb00-48a5-b7b8-2f3c4280eeee");

        public static readonly Guid ModeExclusiveTokenId = new Guid("59e6658d-40a8-441a-a129-fe3a99810ad6");

        public override Guid Id => ModeId;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Exceeding max water velocity" : "Превышение макс. скорости воды";

        public override string Description => IoC.LanguageIsEnglish ?
            "Highlights those airways that have calculated water velocities exceeding maximum legal ones." :
            "Подсветка тех выработок, у которых модельная скорость воды выше максимально допустимой.";

        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibsId);

        /// <summary>
        /// No other mode in these files returns this token value.
        /// </summary>
        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <summary>
        /// False here, matching its plain RibsId subcategory rather than an indicators one.
        /// </summary>
        public override Boolean IsForIndicator => false;
        #endregion
    }
}
