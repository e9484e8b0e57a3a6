/*
 * Supplies the two localized strings of the engine selection window, its title and its select
 * button text, keyed by TitleId and SelectId. Text returns English for the English UI language and
 * Russian for every other language, and an empty string for any other key.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class EngineSelectionFormText : IUITextModule
    {
        public static readonly Guid TitleId = new Guid("29a8e099-c3e1-49cf-b317-52002367ac99");

        public static readonly Guid SelectId = new Guid("29e96fc3-9cab-44d7-b10d-51e080314e1b");


        #region IUITextModule Members

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return TitleId;
                yield return SelectId;
            }
        }


        public string Text(Guid textId, Guid languageId)
        {
            bool englishText = languageId == EnglishUILanguage.IdValue;

            if (textId == TitleId)
            {
                if (!englishText)
                    return "Выберите оборудование";
                return "Select Equipment";
            }
            if (textId == SelectId)
            {
                if (!englishText)
                    return "Выбрать";
                return "Select";
            }
            return "";
        }

        #endregion IUITextModule Members
    }
}
