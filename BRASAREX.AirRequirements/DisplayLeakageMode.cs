/*
 * Describes the leakages display mode for mine sections: a fixed public id, an exclusive token id,
 * and a name and description whose language is chosen from IoC.LanguageIsEnglish each time they
 * are read.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{    
    internal class DisplayLeakageMode : AirRequirementsDisplayMode
    {
        public const string DisplayNameRu = "Утечки";
        public const string DisplayNameEn = "Leakages";

        public static readonly Guid IdValue = new Guid("a6bd7f90-0122-4705-93b2-98a842652f5e");

        #region IMineSectionDisplayMode

        public override Guid Id 
        { 
            get { return IdValue; }
        }

        public override Guid ExclusiveTokenId
        {
            // A new Guid is parsed on each read, but its value never changes, so comparisons by
            // value stay stable.
            get { return new Guid("c3bda18f-f85a-4dc5-bf94-574916e0fa06"); }
        }

        public override string DisplayName 
        { 
            get { return IoC.LanguageIsEnglish ? DisplayNameEn : DisplayNameRu; }
        }

        public override string Description 
        { 
            get
            {
                return IoC.LanguageIsEnglish
                    ? "Displays mine sections' leakages."
                    : "Отображение утечек у участков рудника.";
            }
        }

        #endregion
    }
}
