/*
 * Describes a display mode that lets the user show or hide heaters on the schema. It is on by
 * default, and it carries its own mode id and exclusive token id. Its name and description are
 * chosen between English and Russian text each time they are read.
 */
using System;
using System.Windows;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems {
    class DisplayHeatersMode : RibItemsDisplayMode {
        public static readonly Guid ModeId = new Guid("512357b8-2fb4-47d4-b148-a51a11084489");
        public static readonly Guid ModeExclusiveTokenId = new Guid("35dd8f64-fbf9-4270-9fdf-0312e04079f9");

        public override bool IsEnabledByDefault { get { return true; } }

        public override Guid Id { get { return ModeId; } }

        /// <summary>
        /// The language is checked on every read, so the text follows the current language setting.
        /// </summary>
        public override string DisplayName { get { return IoC.LanguageIsEnglish ? "Heaters" : "Калориферы"; } }

        public override string Description { get { return IoC.LanguageIsEnglish ? "Displays heaters on the schema." : "Включение или отключение отображения калориферов."; } }

        public override string SubCategoryName { get { return IoC.Language.Text(CommonUITextModule.RibItemsId); } }

        public override Guid ExclusiveTokenId { get { return ModeExclusiveTokenId; } }

        public override bool IsForIndicator { get { return false; } }
    }
}
