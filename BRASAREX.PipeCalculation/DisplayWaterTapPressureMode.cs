/*
 * Declares the output-data indicator mode for calculated pressure at fire taps, grouped with the
 * node pressure and balance indicators under RibEndNodeIndicatorsId.
 */
namespace BRASAREX.PipeCalculation
{
    using System;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Режим отображения модельного давления в пожарном кране.
    /// </summary>
    class DisplayWaterTapPressureMode : PipeOutputDataDisplayMode
    {
        #region Public interface 

        public static readonly Guid ModeId = new Guid("8718926e-f119-4ff4-85ea-db049cf3418d");

        public static readonly Guid ModeExclusiveTokenId = new Guid("37dd976a-8747-4494-b20a-afb5dcb1d7c0");

        public static readonly Guid DisplayRibEndNodeModeId = new Guid("f4817527-3139-4602-bbb9-9c95e3aede3c");

        /// <summary>
        /// Attaches the activation handler once per instance, so that turning this mode on also
        /// asks the scene to enable the rib end node mode whose id is held in
        /// DisplayRibEndNodeModeId.
        /// </summary>
        public DisplayWaterTapPressureMode()
        {
            this.OnActivation += (o, e) => Scene.EnableDisplayMode(DisplayRibEndNodeModeId);
        }

        public override Guid Id => ModeId;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Pressure in the fire tap" :"Давление в пожарном кране";

        public override string Description => IoC.LanguageIsEnglish ?
            "Display of model pressures in water supply fire taps." :
            "Отображение модельных давлений в пожарных кранах водопровода.";

        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibEndNodeIndicatorsId);

        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <summary>
        /// True, consistent with its node indicator subcategory.
        /// </summary>
        public override Boolean IsForIndicator => true;
        #endregion
    }
}
