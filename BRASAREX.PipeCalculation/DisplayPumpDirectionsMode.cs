/*
 * Declares an input-data mode that draws an arrow beside each pump showing which way it pushes; it
 * is listed under the RibItemsId subcategory and is not an indicator mode.
 */
namespace BRASAREX.PipeCalculation
{
    using System;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Режим отображения направлений действия насосов.
    /// </summary>
    class DisplayPumpDirectionsMode : PipeInputDataDisplayMode
    {
        #region Public interface

        public static readonly Guid ModeId = new Guid("0f635b7c-f7eb-4e2d-ba96-09e0801c504a");

        public static readonly Guid ModeExclusiveTokenId = new Guid("641facd3-73ee-475d-b374-a9f9284cbba2");

        public override Guid Id => ModeId;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Pump directions" : "Направления насосов";

        public override string Description => IoC.LanguageIsEnglish ?
            "Displays a special arrow beside each pump that highlights its pushing direction." :
            "Отображение стрелок рядом с насосами, указывающих направление их действия.";

        /// <summary>
        /// Uses RibItemsId, not RibItemIndicatorsId, which the flow demand and reducer pressure
        /// indicator modes use.
        /// </summary>
        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibItemsId);

        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <summary>
        /// False, consistent with its non-indicator subcategory.
        /// </summary>
        public override Boolean IsForIndicator => false;

        #endregion
    }
}
