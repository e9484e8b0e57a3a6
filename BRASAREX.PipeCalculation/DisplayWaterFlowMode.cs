/*
 * Declares the output-data indicator mode for calculated water flow in pipes, placed under
 * RibIndicatorsId next to the velocity and pressure drop modes.
 */
namespace BRASAREX.PipeCalculation
{
    using System;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Режим отображения расходов воды в водопроводах.
    /// </summary>
    class DisplayWaterFlowMode : PipeOutputDataDisplayMode
    {
        #region Public interface 

        public static readonly Guid ModeId = new Guid("6ac7bea7-94a3-4db0-9e5d-a7a2bbf2ee0e");

        /// <summary>
        /// Returned by ExclusiveTokenId; no other mode here has this value.
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("ec2769fb-6d6c-4327-92a4-c61a106171aa");

        public override Guid Id => ModeId;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Water flow" : "Расходы воды";

        public override string Description => IoC.LanguageIsEnglish ? 
            "Displays water flow quantities in pipes." :
            "Отображение расходов воды в водопроводах.";

        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibIndicatorsId);

        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <summary>
        /// True, as for every RibIndicatorsId mode in these files.
        /// </summary>
        public override Boolean IsForIndicator => true;
        #endregion
    }
}
