/*
 * Defines the plan display mode for air ducts, with fixed identifiers for the mode and for its
 * exclusive token. The display name follows the interface language, while the description is
 * always the same Russian text, and IsForIndicator is false.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FireProtection
{
    internal class DisplayDuctsMode : ErPlanDisplayMode
    {
        /// <summary>
        /// Both GUIDs are fixed literals, so the mode and its token have the same identity on every
        /// run.
        /// </summary>
        public static readonly Guid ModeId = new Guid("92a4b9f5-cf02-4537-a2f6-7797282a8f93");
        public static readonly Guid ModeExclusiveTokenId = new Guid("a19c6ad1-2a0d-49a9-bdec-f7f4e1346d4b");

        public override Guid Id => ModeId;

        public override string DisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Air ducts" : "Воздухопроводы";
            }
        }

        public override string Description { get { return "Отображение путей прокладки воздуховодов на выработках."; } }

        public override string SubCategoryName
        {
            get
            {
                return IoC.Language.Text(CommonUITextModule.RibItemsId);
            }
        }


        public override Guid ExclusiveTokenId
        {
            get
            {
                return ModeExclusiveTokenId;                
            }
        }

        public override bool IsForIndicator
        {
            get { return false; }
        }
    }
}
