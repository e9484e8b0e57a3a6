/*
 * Supplies the measuring-station label in Russian or English. TextIds yields its one id, and Text
 * returns English only for EnglishUILanguage.IdValue and Russian for every other language. Any
 * other text id gets an empty string.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.VentJournal
{
    internal class MineSectionStationsText : IUITextModule
    {
        public static readonly Guid MeasuringStationId = new Guid("ef46d74d-3fed-4be4-9c61-a337a813e09a");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return MeasuringStationId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            bool english = languageId == EnglishUILanguage.IdValue;

            if (textId == MeasuringStationId)
            {
                if (!english)
                    return "Замерная станция";
                else
                    return "Measuring station";
            }
            else
                return "";
        }
    }
}
