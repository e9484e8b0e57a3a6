/*
 * Supplies the View ribbon tab captions in English or Russian: the tab header and the areas,
 * actions and layers groups. Text matches the requested id against the four fixed ids, and any
 * language id other than the English one yields Russian.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    /// <summary>
    /// Надписи вкладки "Вид"
    /// </summary>
    internal class RibbonViewTabTextModule : IUITextModule
    {
        public static readonly Guid HeaderId = new Guid("4f9a1c37-2b8e-4d65-9e0c-5a7d3b2f1e86");
        public static readonly Guid ViewFramesId = new Guid("c28e6b14-7f3a-4a92-8d51-0e4b9c6a3f27");
        public static readonly Guid ActionId = new Guid("6e1b8d42-3a7c-4f95-b0d6-9c2e5a4f7b18");
        public static readonly Guid LayersId = new Guid("93d5f2a8-1c6e-4b07-a3f9-2e8c7d4b1a50");

        /// <summary>
        /// Every id yielded here has a branch in Text below; an id added here without one would
        /// read as an empty string.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return HeaderId;
                yield return ViewFramesId;
                yield return ActionId;
                yield return LayersId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            var isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == HeaderId) return isEnglish ? "View" : "Вид";
            if (textId == ViewFramesId) return isEnglish ? "Areas" : "Участки";
            if (textId == ActionId) return isEnglish ? "Actions" : "Действия";
            if (textId == LayersId) return isEnglish ? "Layers" : "Слои";

            // Unknown ids give an empty string rather than null.
            return "";
        }
    }
}
