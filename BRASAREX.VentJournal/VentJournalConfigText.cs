/*
 * Supplies the Russian and English texts for the report-parameters dialog: a title, the
 * report-period label and the twelve month names, each keyed by a fixed Guid. TextIds yields all
 * fourteen ids in declaration order. Text walks an if-else chain, comparing the requested id
 * against each one. It returns the English string only when the language id equals
 * EnglishUILanguage.IdValue, and the Russian string otherwise.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.VentJournal
{
    internal class VentJournalConfigText : IUITextModule
    {
        /// <summary>
        /// Each id must differ from every other id here, since Text returns the first branch whose
        /// id matches.
        /// </summary>
        public static readonly Guid TitleId = new Guid("4d86c837-1b46-479a-8243-12ad68120862");
        public static readonly Guid ReportPeriodId = new Guid("2b3d832f-0f43-47f6-8e45-884a6758d5c8");
        /// <summary>
        /// There is one id per month, January through December, declared in calendar order.
        /// </summary>
        public static readonly Guid JanuaryId = new Guid("a72b5abe-6643-45b4-aeb7-e3cc3c0a1f7e");
        public static readonly Guid FebruaryId = new Guid("516f94ea-fabf-4cae-b53c-77f586b9256f");
        public static readonly Guid MarchId = new Guid("67cf0d2b-1375-4176-94e5-63f7e2b58c62");
        public static readonly Guid AprilId = new Guid("d7c5e806-50be-4a5a-9024-4ac6af1e99fc");
        public static readonly Guid MayId = new Guid("378c8dfe-c028-4d4f-91e3-28961ff1e5f3");
        public static readonly Guid JuneId = new Guid("a7430407-fe41-4574-9b30-99ff15d8f09b");
        public static readonly Guid JulyId = new Guid("76dadd5d-11d6-4fca-a14c-9fb53322e973");
        public static readonly Guid AugustId = new Guid("e1ac2720-81e6-4cb4-9a97-3fedbc8de1f2");
        public static readonly Guid SeptemberId = new Guid("f476da27-26fe-4252-bc7d-d7f0a0273814");
        public static readonly Guid OctoberId = new Guid("30a01751-9dd1-4831-af2a-6ecaa2cbde56");
        public static readonly Guid NovemberId = new Guid("66dfc4d8-5297-4292-9ff3-8ab7d1d67b6d");
        public static readonly Guid DecemberId = new Guid("8a8e512b-df84-40f2-a634-b84a7e90c2b7");

        /// <summary>
        /// Lazily yields fourteen ids: the title, the period label, then the months from January to
        /// December. A new text has to be added both here and in Text.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return TitleId;
                yield return ReportPeriodId;
                yield return JanuaryId;
                yield return FebruaryId;
                yield return MarchId;
                yield return AprilId;
                yield return MayId;
                yield return JuneId;
                yield return JulyId;
                yield return AugustId;
                yield return SeptemberId;
                yield return OctoberId;
                yield return NovemberId;
                yield return DecemberId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Computed once per call; any language id other than the English one selects the
            // Russian text.
            bool english = languageId == EnglishUILanguage.IdValue;

            // Branches are tested top to bottom, so a December lookup makes fourteen comparisons,
            // and only the last one matches.
            if (textId == TitleId)
            {
                if (!english)
                    return "Параметры";
                else
                    return "Parameters";
            }
            else if (textId == ReportPeriodId)
            {
                // Both the Russian and the English labels end with a colon, unlike the title.
                if (!english)
                    return "Отчетный период:";
                else
                    return "Report period:";
            }
            else if (textId == JanuaryId)
            {
                // The month branches follow calendar order, mirroring TextIds.
                if (!english)
                    return "Январь";
                else
                    return "January";
            }
            else if (textId == FebruaryId)
            {
                if (!english)
                    return "Февраль";
                else
                    return "February";
            }
            else if (textId == MarchId)
            {
                if (!english)
                    return "Март";
                else
                    return "March";
            }
            else if (textId == AprilId)
            {
                if (!english)
                    return "Апрель";
                else
                    return "April";
            }
            else if (textId == MayId)
            {
                if (!english)
                    return "Май";
                else
                    return "May";
            }
            else if (textId == JuneId)
            {
                if (!english)
                    return "Июнь";
                else
                    return "June";
            }
            else if (textId == JulyId)
            {
                if (!english)
                    return "Июль";
                else
                    return "July";
            }
            else if (textId == AugustId)
            {
                if (!english)
                    return "Август";
                else
                    return "August";
            }
            else if (textId == SeptemberId)
            {
                if (!english)
                    return "Сентябрь";
                else
                    return "September";
            }
            else if (textId == OctoberId)
            {
                if (!english)
                    return "Октябрь";
                else
                    return "October";
            }
            else if (textId == NovemberId)
            {
                if (!english)
                    return "Ноябрь";
                else
                    return "November";
            }
            else if (textId == DecemberId)
            {
                // An id that matches none of the fourteen branches, such as one from another text
                // module, yields an empty string.
                if (!english)
                    return "Декабрь";
                else
                    return "December";
            }
            else
                return "";
        }
    }
}
