/*
 * Defines a display mode that highlights airways lying on top of one another. On activation it
 * also enables a second display mode known here only by DisplayRibModeId. The rest of the class
 * supplies localized text, the ribs subcategory and fixed identifiers. Unlike its sibling modes in
 * this folder, the class is public.
 */
using System;
using System.ComponentModel;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;

namespace BRASAREX
{
    /// <summary>
    /// Подсветка тех выработок, которые наложены друг на друга.
    /// </summary>
    public class DisplayUnderEachOtherNodesMode : AirwaysDisplayMode
    {
        public DisplayUnderEachOtherNodesMode()
        {
            OnActivation += (o, e) =>
            {
                // Enabling goes through the mode's own Scene member, not IoC.Scene. Deactivating
                // this mode does not turn the other mode off again.
                Scene.EnableDisplayMode(DisplayRibModeId);
            };
        }
        public override Guid Id { get { return ModeId; } }
        public override string DisplayName
        {
            get
            {
                if(IoC.LanguageIsEnglish)
                {
                    return @"Duplicate workings";
                }
                else
                {
                    return @"Дублирующиеся выработки";
                }
            }
        }
        public override string Description
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return @"Highlighting those developments that are superimposed on each other.";
                }
                else
                {
                    return @"Подсветка тех выработок, которые наложены друг на друга.";
                }
            }
        }
        public override string SubCategoryName { get { return IoC.Language.Text(CommonUITextModule.RibsId); } }
        public override Guid ExclusiveTokenId { get { return ModeExclusiveTokenId; } }
        public override bool IsForIndicator { get { return false; } }

        public static readonly Guid ModeId = new Guid("62a1f9fd-1d69-48a0-8e7f-b99aa8f783e2");

        public static readonly Guid ModeExclusiveTokenId = new Guid("753dbdc0-6cc5-4433-9ee2-98ae293814f3");

        /// <summary>
        /// This identifier points to a mode that is not defined in this class. It is used only by
        /// the activation handler above.
        /// </summary>
        public static readonly Guid DisplayRibModeId = new Guid("018ebb7c-ae36-4298-8e5f-adf3c521fe38");
    }
}
