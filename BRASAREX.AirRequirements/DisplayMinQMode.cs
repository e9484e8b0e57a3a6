/*
 * Describes the required air quantities display mode for mine sections, exposing a fixed id
 * through IdValue so other code can refer to it without an instance; the name and description are
 * picked by IoC.LanguageIsEnglish on each read.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{    
    internal class DisplayMinQMode : AirRequirementsDisplayMode
    {
        public const string DisplayNameRu = "Требуемые расходы";
        public const string DisplayNameEn = "Required air quantities";

        public static readonly Guid IdValue = new Guid("aff48b27-553a-4c88-a2f6-5cc89d011a46");

        #region IMineSectionDisplayMode

        public override Guid Id 
        { 
            get { return IdValue; }
        }

        public override Guid ExclusiveTokenId
        {
            // Parsed anew on every read; the value is constant, so only equality by value is
            // meaningful.
            get { return new Guid("34ecf9f7-d551-49eb-b410-6071c94b079a"); }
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
                    ? "Displays mine sections' required air quantities."
                    : "Отображение необходимых расходов воздуха у участков рудника.";
            }
        }

        #endregion
    }
}
