/*
 * Declares the output-data mode that draws an arrow on each rib pointing along the calculated
 * water flow; it is a rib-level mode, not an indicator, and it enables no other mode.
 */
namespace BRASAREX.PipeCalculation
{
    using System;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Режим отображения направлений течения воды в водопроводе.
    /// </summary>
    class DisplayWaterflowDirectionsMode : PipeOutputDataDisplayMode
    {
        #region Public interface

        public static readonly Guid ModeId = new Guid("d15af2f9-86d1-4e87-b7af-58d4c205f96e");

        public static readonly Guid ModeExclusiveTokenId = new Guid("13841e35-034c-41af-be7a-f6d0583ab43f");

        public override Guid Id => ModeId;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Water flow directions" : "Направления течения воды";

        public override string Description => IoC.LanguageIsEnglish ?
            "Displays a special arrow for each airway that marks the direction of the calculated water flow inside." :
            "Отображение стрелок на выработках, указывающих вычисленное направление течения воды в водопроводе.";

        /// <summary>
        /// Uses the plain RibsId subcategory, as DisplayPipeTypeColorInsideMode and
        /// DisplayLargeWaterVelocityMode do.
        /// </summary>
        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibsId);

        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <summary>
        /// False, in line with that subcategory.
        /// </summary>
        public override Boolean IsForIndicator => false;
        #endregion
    }
}
