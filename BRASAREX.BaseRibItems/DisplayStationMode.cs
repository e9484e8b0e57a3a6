/*
 * Defines a display mode that switches the drawing of measuring stations on or off and is enabled
 * by default. Its default shortcut is the key sequence D then M, aimed at the mode's own id.
 * ModeId holds the same GUID that Station tests in IsVisible and returns as its CreationModeId, so
 * this mode decides whether stations are drawn.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace BRASAREX.BaseRibItems
{
    public class DisplayStationMode: RibItemsDisplayMode
    {
        public static readonly Guid ModeId = Guid.Parse("1388c305-323e-42cb-b0a7-8f5bead06b80");
        public static readonly Guid ModeExclusiveTokenId = Guid.Parse("62383f93-512c-4ccf-9869-67a33ca70d8d");

        public override bool IsEnabledByDefault => true;

        public override Guid Id => ModeId;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Measuring stations" : "Замерные станции";

        public override string Description => IoC.LanguageIsEnglish ? "Displays the measuring stations." : "Включение или отключение отображения замерных станций.";

        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibItemsId);

        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        public override bool IsForIndicator => false;

        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            yield return new KeyboardShortcut()
            {
                ShellCommandId = ModeId,
                FirstKey = Key.D,
                SecondKey = Key.M
            };
        }
    }
}
