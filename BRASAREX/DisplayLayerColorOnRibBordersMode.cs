/*
 * Display mode for airway borders that reports its fixed identifier, an English or Russian name
 * and description, and the rib subcategory it is listed under. It also exposes its own exclusive
 * token id and declares that it is not an indicator mode.
 */
using System;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    /// <summary>
    /// Закраска границ выработок в цвет слоя (рисует LayerColorRibBorderTemplate)
    /// </summary>
    internal class DisplayLayerColorOnRibBordersMode : AirwaysDisplayMode
    {
        /// <summary>
        /// Id returns ModeId and ExclusiveTokenId returns ModeExclusiveTokenId, so anything that
        /// stores or compares these values relies on them staying fixed.
        /// </summary>
        public static readonly Guid ModeId = new Guid("5d1f0b8e-7a44-4f0e-9c52-3b7f2a9e6c11");
        public static readonly Guid ModeExclusiveTokenId = new Guid("77e868c6-14eb-4938-a917-0a5b33554c5a");

        public override Guid Id => ModeId;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Layer's color on borders" : "Цвет слоя на границах";

        public override string Description => IoC.LanguageIsEnglish ? "Paints airway borders in the colors of their layers."
                                                                    : "Закраска границ выработок в цвет того слоя, к которому они относятся.";

        /// <summary>
        /// The subcategory caption comes from the shared UI text catalog by id, so it follows the
        /// current language like the other captions.
        /// </summary>
        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibsId);

        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        public override bool IsForIndicator => false;
    }
}
