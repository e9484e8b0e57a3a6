/*
 * Describes the map display mode that shows each section's leakage as a percentage. The base class
 * supplies the shared air requirements category. Id and ExclusiveTokenId return fixed Guids, while
 * the display name and description are chosen in English or Russian from IoC.LanguageIsEnglish
 * each time they are read.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{    
    /// <summary>
    /// Map display mode showing section leakage as a percentage.
    /// </summary>
    internal class DisplayLeakagePercentageMode : AirRequirementsDisplayMode
    {
        public const string DisplayNameRu = "Утечки (%)";
        public const string DisplayNameEn = "Leakages (%)";

        /// <summary>
        /// Static, so other code can refer to this mode's Id without an instance; the Id property
        /// returns this value.
        /// </summary>
        public static readonly Guid IdValue = new Guid("b58c73d1-a7d0-462f-9c23-9ebbdc8182c0");

        #region IMineSectionDisplayMode

        public override Guid Id 
        { 
            get { return IdValue; }
        }

        public override Guid ExclusiveTokenId
        {
            // This token differs from the absolute leakage mode's token.
            get { return new Guid("06321d65-ec17-4f63-b9f4-d8b7c179eecb"); }
        }

        public override string DisplayName 
        { 
            // The language flag is checked on each read, so the name follows a language change.
            get { return IoC.LanguageIsEnglish ? DisplayNameEn : DisplayNameRu; }
        }

        public override string Description 
        { 
            get
            {
                return IoC.LanguageIsEnglish
                    ? "Displays the percentage of mine sections' leakages."
                    : "Отображение процента утечек у участков рудника.";
            }
        }

        #endregion
    }
}
