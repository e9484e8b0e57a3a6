/*
 * Display mode for airway numbers; while it is enabled, RibIdIndicator.IsDisplayed returns true
 * for every rib, not only for ribs that carry that indicator. It belongs to the rib-indicator
 * subcategory and supplies one default keyboard shortcut.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Windows.Input;


namespace BRASAREX
{
    class DisplayRibIdMode : AirwaysDisplayMode
    {
        public static readonly Guid ModeId = new Guid("455e795f-3ec5-4afd-b881-efa856e385d0");

        /// <summary>
        /// Returned as ExclusiveTokenId; it differs from the token of DisplayRibNameMode.
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("d65d2c65-59c3-4918-87b5-36886de222e4");

        public override Guid Id { get { return ModeId; } }

        public override string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Numbers";
                return "Номера";
            }
        }

        public override string Description
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Displays airways' numbers.";
                return "Включение или отключение отображения номеров выработок.";
            }
        }

        public override string SubCategoryName { get { return IoC.Language.Text(CommonUITextModule.RibIndicatorsId); } }

        public override Guid ExclusiveTokenId
        {
            get { return ModeExclusiveTokenId; }
        }

        public override bool IsForIndicator => true;


        /// <summary>
        /// Default chord is D then N with Control; DisplayRibNameMode uses the same two keys
        /// without Control, so the modifier alone separates the two commands.
        /// </summary>
        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            yield return new KeyboardShortcut
            {
                ShellCommandId = ModeId,
                FirstKey = Key.D,
                SecondKey = Key.N,
                HasControlModifier = true
            };
        }
    }
}
