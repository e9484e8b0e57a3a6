/*
 * Supplies the update window's captions by GUID. TextIds yields the five ids. Text returns the
 * English string when the language id equals EnglishUILanguage.IdValue and the Russian string for
 * any other language.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{

    internal class UpdatingFormTextModule : IUITextModule
    {
        /// <summary>
        /// Public so callers can look up these captions through IoC.Language.Text, as the update
        /// window does with MegabyteId.
        /// </summary>
        public static readonly Guid TitleId = new Guid("4a8c3d15-72ff-4b79-8fea-3f1c142c21a0");
        public static readonly Guid UpdateWasStoppedId = new Guid("166d8b90-1fd4-4d18-8abb-2a5fa8191d89");
        public static readonly Guid MegabyteId = new Guid("df4384c0-cad4-4875-aa07-4acb3b799c5d");
        public static readonly Guid ElapsedTimeId = new Guid("8922cc22-8c8f-46b7-b288-5bf975c7ea95");
        public static readonly Guid DownloadedId = new Guid("b06e374a-9e65-4505-ad4e-35e4d2c48998");

        public IEnumerable<Guid> TextIds
        {
            get { yield return TitleId ; yield return UpdateWasStoppedId ; yield return MegabyteId; yield return ElapsedTimeId; yield return DownloadedId; }
        }

        /// <summary>
        /// Compares ids in a fixed chain, so an id appears here and in TextIds to be both listed
        /// and resolved.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            var en = (languageId == EnglishUILanguage.IdValue);

            if (textId == TitleId)
                return en ? "Software Update" : "Загрузка обновления";
            if (textId == UpdateWasStoppedId)
                return en ? "The downloading was stopped" : "Обновление не выполнено";
            if (textId == MegabyteId)
                return en ? "MB" : "Мб";
            if (textId == ElapsedTimeId)
                return en ? "Elapsed time:" : "Затрачено:";
            if (textId == DownloadedId)
                return en ? "Downloaded:" : "Скачано:";
            // An id not handled here yields an empty string instead of an error.
            return string.Empty;
        }
    }
}
