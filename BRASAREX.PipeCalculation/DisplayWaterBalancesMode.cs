/*
 * Declares the output-data indicator mode for water flow balances at end nodes; its constructor
 * hooks activation so that the rib end node mode is enabled alongside it.
 */
namespace BRASAREX.PipeCalculation
{
    using System;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Режим отображения балансов расходов воды.
    /// </summary>
    class DisplayWaterBalancesMode : PipeOutputDataDisplayMode
    {
        #region Public interface

        public static readonly Guid ModeId = new Guid("716496f8-3a2d-4de3-8872-d0268763d26f");

        public static readonly Guid ModeExclusiveTokenId = new Guid("3c8a35c3-7064-4da6-8e22-c9a6577e67e2");

        /// <summary>
        /// Same GUID as the node mode ids in DisplayModelPMode and DisplayNodeDescription; only the
        /// activation handler reads it.
        /// </summary>
        public static readonly Guid DisplayRibEndNodeModeId = new Guid("f4817527-3139-4602-bbb9-9c95e3aede3c");

        public DisplayWaterBalancesMode()
        {
            // Runs on every activation once it is attached here, so the node mode is requested
            // each time this mode turns on.
            this.OnActivation += (o, e) => Scene.EnableDisplayMode(DisplayRibEndNodeModeId);
        }

        public override Guid Id => ModeId;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Water flow balances" : "Балансы расходов воды";

        public override string Description => IoC.LanguageIsEnglish ?
            "Displays water flow balances in end nodes." :
            "Отображение балансов расходов воды в узлах.";

        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibEndNodeIndicatorsId);

        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        public override Boolean IsForIndicator => true;
        #endregion
    }
}
