/*
 * Supplies the text for a single id, LoadingId: English when the language id is English, Russian
 * for any other language, and an empty string for any unknown text id.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    class PropertiesPanelText:IUITextModule
    {
        public static Guid LoadingId = new Guid("67eaee18-5b8a-4321-81a3-48858e93de1a");

        #region Implementation of IUITextProvider

        public IEnumerable<Guid> TextIds
        {
            get { yield return LoadingId; }
        }


        public string Text(Guid textId, Guid languageId)
        {
            var isEnglishLanguage = languageId == EnglishUILanguage.IdValue;

            if (textId == LoadingId)
                return isEnglishLanguage ? "Loading" : "Загружается";

            return "";
        }
        #endregion
    }
}
