/*
 * Supplies the English and Russian labels of the snap-mode panel by id: TextIds names the six ids
 * a caller can ask for, and Text maps an id plus a language id to one string. Text checks the ids
 * in the same order as TextIds and returns on the first match.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    /// <summary>
    /// Texts for the snap-mode panel; ids listed in TextIds must match the branches in Text.
    /// </summary>
    internal class ViewModePanelTextModule : IUITextModule
    {
        /// <summary>
        /// Each id must differ from the other five, since Text returns the branch of the first
        /// field equal to the requested id.
        /// </summary>
        public static readonly Guid ModesId = new Guid("0272f652-05c4-44f6-985c-32eb5f73068e");
        public static readonly Guid OrthoModeId = new Guid("2edf7d61-0152-422a-8914-25ef9c60b016");
        public static readonly Guid SharedVerticalOrHorizontalId = new Guid("019530aa-c19e-42fc-a79d-1b74a2fd893e");
        public static readonly Guid SegmentExtensionsId = new Guid("baeb5890-3ebb-4ca2-8f79-1f8f1451d6c9");
        public static readonly Guid ParallelSegmentsId = new Guid("3e859bbd-0fee-4d21-b37d-7b3bd6225522");
        public static readonly Guid PerpendicularSegmentsId = new Guid("b49b635a-6fa4-413d-ba9c-9f943f2f312f");

        /// <summary>
        /// An iterator, so each enumeration yields the six ids afresh; an id added here without a
        /// branch in Text resolves to an empty string.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return ModesId;
                yield return OrthoModeId;
                yield return SharedVerticalOrHorizontalId;
                yield return SegmentExtensionsId;
                yield return ParallelSegmentsId;
                yield return PerpendicularSegmentsId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Any language other than English falls back to Russian.
            bool en = (languageId == EnglishUILanguage.IdValue);


            if (textId == ModesId)
                return en ? "Modes" : "Режимы";

            // For example, OrthoModeId with the English language id returns "Ortho", and with any
            // other language id returns "Ортогональный режим".
            if (textId == OrthoModeId)
                return en ? "Ortho" : "Ортогональный режим";

            if (textId == SharedVerticalOrHorizontalId)
                return en ? "Common Vertical or Horizontal" : "Вертикали и горизонтали";

            if (textId == SegmentExtensionsId)
                return en ? "Segment Extensions" : "Продолжения сегментов";

            if (textId == ParallelSegmentsId)
                return en ? "Parallel Segments" : "Параллельные сегменты";

            if (textId == PerpendicularSegmentsId)
                return en ? "Perpendicular Segments" : "Перпендикулярные сегменты";
            // Unknown ids give an empty string.
            return string.Empty;
        }
    }
}
