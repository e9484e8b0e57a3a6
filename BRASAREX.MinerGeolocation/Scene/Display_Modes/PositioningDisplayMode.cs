/*
 * Defines the display mode for the positioning system, which the module binds into the kernel. It
 * has fixed ids, a name and description in English or Russian, and the common sensors subcategory,
 * and it is not offered for indicators.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.MinerGeolocation.Scene.Display_Modes
{
    /// <summary>
    /// Display of the positioning system; on while the sensor panel reads the journal.
    /// </summary>
    internal class PositioningDisplayMode : RibItemsDisplayMode
    {
        public static readonly Guid ModeId = new Guid("c8f3f058-1133-4bab-a509-d89fdc136272");
        /// <summary>
        /// Token returned by ExclusiveTokenId; it differs from ModeId and from the sensor mode's
        /// token.
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("9ed143ad-2d6e-4ed6-bd96-7ef98a8eabd4");

        public override Guid Id
        {
            get { return ModeId; }
        }

        public override string DisplayName
        {
            // Russian unless the program language is English; the description below uses the same
            // check.
            get { return !IoC.LanguageIsEnglish ? "Система позиционирования" : "Positioning system"; }
        }

        public override string Description
        {
            get { return !IoC.LanguageIsEnglish ? "Отображение системы позиционирования." : "Displays the positioning system"; }
        }

        public override string SubCategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.SensorsId); }
        }

        public override Guid ExclusiveTokenId
        {
            get { return ModeExclusiveTokenId; }
        }

        public override bool IsForIndicator
        {
            get { return false; }
        }
    }
}
