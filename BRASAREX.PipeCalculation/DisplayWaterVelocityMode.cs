/*
 * Declares the output-data indicator mode for water velocity in pipes;
 * DisplayLargeWaterVelocityMode handles the over-limit highlighting separately, with its own Id
 * and token.
 */
namespace BRASAREX.PipeCalculation
{
    using System;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Режим отображения скоростей воды в водопроводах.
    /// </summary>
    class DisplayWaterVelocityMode : PipeOutputDataDisplayMode
    {
        #region Public interface 

        public static readonly Guid ModeId = new Guid("16970026-c6a1-4735-8eac-fa34edf9e05b");

        /// <summary>
        /// Distinct from the token of DisplayLargeWaterVelocityMode, so the two velocity modes
        /// carry separate token values.
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("5c4aab7a-1672-4f2f-9148-edf928d81ac2");

        public override Guid Id => ModeId;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Water velocities" : "Скорости воды";

        public override string Description => IoC.LanguageIsEnglish ? 
            "Displays water flow velocities in pipes." :
            "Отображение скорости течения воды в водопроводах.";

        /// <summary>
        /// Uses RibIndicatorsId, shared with the flow and pressure drop indicators.
        /// </summary>
        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibIndicatorsId);

        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <summary>
        /// True, matching that indicator subcategory.
        /// </summary>
        public override Boolean IsForIndicator => true;
        #endregion
    }
}
