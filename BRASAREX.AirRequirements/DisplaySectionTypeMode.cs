/*
 * Describes the map display mode that shows each mine section's type, grouped with the other air
 * requirement modes through its base class. Id and ExclusiveTokenId return fixed Guids, and the
 * name and description texts switch between English and Russian on every read according to
 * IoC.LanguageIsEnglish.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{    
    /// <summary>
    /// Map display mode showing each section's type.
    /// </summary>
    internal class DisplaySectionTypeMode : AirRequirementsDisplayMode
    {
        public const string DisplayNameRu = "Типы участков";
        public const string DisplayNameEn = "Mine section types";

        /// <summary>
        /// A static value, so the mode can be identified without creating an instance.
        /// </summary>
        public static readonly Guid IdValue = new Guid("1da4eba2-b917-4d02-bb91-d9fed9d24c39");

        #region IMineSectionDisplayMode

        public override Guid Id 
        { 
            get { return IdValue; }
        }

        public override Guid ExclusiveTokenId
        {
            // Fixed token value, compared by value.
            get { return new Guid("7b7215a3-b4f6-49af-8c88-39781deeb76d"); }
        }

        public override string DisplayName 
        { 
            // Picks the constant above that matches the current language.
            get { return IoC.LanguageIsEnglish ? DisplayNameEn : DisplayNameRu; }
        }

        public override string Description 
        { 
            get
            {
                return IoC.LanguageIsEnglish
                    ? "Displays mine sections' types."
                    : "Отображение типов у участков рудника.";
            }
        }

        #endregion
    }
}
