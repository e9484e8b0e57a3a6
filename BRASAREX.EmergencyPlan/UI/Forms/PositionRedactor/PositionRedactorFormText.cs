/*
 * Supplies the position redactor form's four captions in English or Russian. TextIds lists the
 * fixed Guids this module answers for, and Text maps one of those Guids plus a language id to its
 * string.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan.UI.Forms.PositionRedactor
{
    internal class PositionRedactorFormText : IUITextModule
    {
        public static readonly Guid PositionRedactorId = new Guid("a0724bdb-bd23-49ce-bd24-d8fe0fa25331");
        public static readonly Guid PositionNumberId = new Guid("cd3cf320-803b-411d-94dd-7f0a55e0309d");
        public static readonly Guid DownloadId = new Guid("78163c47-7c05-4163-96c3-053c2ac9ebbe");
        public static readonly Guid DownloadOldId = new Guid("32d349cd-bde7-4078-a3ab-c30c534e3fdd");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return PositionRedactorId;
                yield return PositionNumberId;
                yield return DownloadId;
                yield return DownloadOldId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Any language id other than the English one gets the Russian text.
            var isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == PositionRedactorId)
            {
                // The window caption is the shell's current window title, then a dash and the form
                // name.
                return isEnglish ? IoC.Shell.WindowTitle + " — Position redactor" : IoC.Shell.WindowTitle + " — Редактор позиций";
            }

            if (textId == PositionNumberId)
            {
                return isEnglish ? "Position number:" : "Номер позиции:";
            }

            if (textId == DownloadId)
            {
                return isEnglish ? "Download as a text document" : "Скачать в виде текстового документа";
            }

            if (textId == DownloadOldId)
            {
                return isEnglish ? "Download as a table" : "Скачать в виде таблицы";
            }

            // An id this module does not list yields an empty string instead of an error.
            return "";
        }
    }
}
