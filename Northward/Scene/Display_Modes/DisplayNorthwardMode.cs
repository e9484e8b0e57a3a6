/*
 * Defines the switchable display mode under which north-direction markers are drawn, with its name
 * and description picked by the current UI language.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace Northward.Scene.Display_Modes
{
    // ReSharper disable once RedundantExtendsListEntry
    internal class DisplayNorthwardMode : NodesDisplayMode
    {
        /// <summary>
        /// VisualNorthward reports this id as its DisplayModeId and checks it in IsVisible, so
        /// changing it detaches the markers from this mode.
        /// </summary>
        public static readonly Guid ModeId = new Guid("524e4e94-5160-4812-bcdA-fa3c9cd99fa1");
        public static readonly Guid ModeExclusiveTokenId = new Guid("1ee84d53-ff88-4137-90bc-1b5c53601150");

        /// <summary>
        /// Enabled from the start, so markers show until the mode is turned off.
        /// </summary>
        public override bool IsEnabledByDefault => true;
        public override Guid Id => ModeId;
        public override string DisplayName => IoC.LanguageIsEnglish ? "North direction" : "Направление на север";

        public override string Description
            =>
                IoC.LanguageIsEnglish
                    ? "Displays all elements \"North direction\"."
                    : "Включение или отключение отображения элемента \"направление на север\".";

        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.NodesId);
        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;
        public override bool IsForIndicator => false;
    }
}
