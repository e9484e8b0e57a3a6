/*
 * Display mode for airway names; while it is enabled, RibNameIndicator.IsDisplayed returns true
 * for every rib. It shares the rib-indicator subcategory with DisplayRibIdMode and supplies one
 * default shortcut.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Windows.Input;


namespace BRASAREX
{
    class DisplayRibNameMode : AirwaysDisplayMode
    {
        public static readonly Guid ModeId = new Guid("f51b4e0c-d5fd-4cf8-b654-3aadc16fcf78");

        /// <summary>
        /// Returned as ExclusiveTokenId; it differs from the token of DisplayRibIdMode.
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("eccef6cc-d965-48d6-9dbb-825b3daf07ac");

        public override Guid Id { get { return ModeId; } }

        public override string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Names";
                return "Названия";
            }
        }

        public override string Description
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Displays the airways' names.";
                return "Отображение названий выработок.";
            }
        }

        public override string SubCategoryName { get { return IoC.Language.Text(CommonUITextModule.RibIndicatorsId); } }

        public override Guid ExclusiveTokenId
        {
            get { return ModeExclusiveTokenId; }
        }

        public override bool IsForIndicator => true;


        /// <summary>
        /// D then N without Control; the same keys with Control belong to DisplayRibIdMode.
        /// </summary>
        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {

             yield return new KeyboardShortcut
            {
                ShellCommandId = ModeId,
                FirstKey = Key.D,
                SecondKey = Key.N,
                HasControlModifier = false
            };
        }
    }
}
