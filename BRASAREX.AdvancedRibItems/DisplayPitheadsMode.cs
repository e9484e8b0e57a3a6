/*
 * Describes a display mode that turns pithead drawing on or off. It is on by default. The pithead
 * template in this document checks its ModeId for visibility and also uses it as its creation
 * mode.
 */
using System;
using System.Windows;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems {
    class DisplayPitheadsMode : RibItemsDisplayMode {
        /// <summary>
        /// НадшахтноеЗдание.IsVisible looks up this id in the scene to decide whether pitheads are
        /// drawn.
        /// </summary>
        public static readonly Guid ModeId = new Guid("4ed7f090-9b37-4777-96cd-392be786c302");
        public static readonly Guid ModeExclusiveTokenId = new Guid("c60fafe2-e7e5-452f-bee7-8e27ed694dd2");

        public override bool IsEnabledByDefault { get { return true; } }

        public override Guid Id { get { return ModeId; } }

        public override string DisplayName { get { return IoC.LanguageIsEnglish ? "Pitheads" : "Надшахтные здания"; } }

        public override string Description { get { return IoC.LanguageIsEnglish ? "Displays pitheads on the schema." : "Включение или отключение отображения надшахтных зданий."; } }

        public override string SubCategoryName { get { return IoC.Language.Text(CommonUITextModule.RibItemsId); } }

        public override Guid ExclusiveTokenId { get { return ModeExclusiveTokenId; } }

        public override bool IsForIndicator { get { return false; } }
    }
}
