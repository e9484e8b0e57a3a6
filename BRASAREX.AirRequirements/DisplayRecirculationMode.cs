/*
 * Describes the recirculation display mode for mine sections; the class is sealed, and its Id
 * returns the static IdValue so the mode can be matched by value without creating one. Texts
 * follow IoC.LanguageIsEnglish each time they are read.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{    
    internal sealed class DisplayRecirculationMode : AirRequirementsDisplayMode
    {
        public const string DisplayNameRu = "Рециркуляция";
        public const string DisplayNameEn = "Recirculation";

        public static readonly Guid IdValue = new Guid("3c1b715a-5605-46e8-b16d-d71e0a516a44");

        #region IMineSectionDisplayMode

        public override Guid Id 
        { 
            get { return IdValue; }
        }

        public override Guid ExclusiveTokenId
        {
            // Each read builds an equal Guid from the same literal, giving a fixed token id.
            get { return new Guid("1b47b562-53c9-4558-b1e5-97e422d7d2b3"); }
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
                    ? "Displays the recirculation value of mine sites."
                    : "Отображение значения рециркуляции у участков рудника.";
            }
        }

        #endregion
    }
}
