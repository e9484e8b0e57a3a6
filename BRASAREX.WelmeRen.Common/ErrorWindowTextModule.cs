/*
 * Supplies the English and Russian wording for the error window's buttons, tooltips,
 * report-sending title and input prompts, each looked up by a fixed Guid. TextIds enumerates the
 * eleven ids, and Text resolves an id and a language id to a string through a chain of equality
 * checks. The ids are public static fields, so UI code can ask for a specific text by referring to
 * the field rather than repeating the Guid. No state is kept between calls, and Text can be called
 * in any order and from any language context.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public class ErrorWindowTextModule: IUITextModule
    {
        /// <summary>
        /// Each Guid is the stable key for one piece of text and is compared by value in Text, so
        /// changing one breaks every lookup that uses the old value.
        /// </summary>
        public static readonly Guid CopyToClipboardId = new Guid("82cb5d3c-1491-40b5-9bb9-9b6e3c18cafd");
        public static readonly Guid CopyToClipboardTooltipId = new Guid("b348156b-99c9-4400-af8b-56a799d8b305");
        public static readonly Guid SendReportId = new Guid("ef548d71-8e93-42cc-a139-6882a8e8d6ba");
        public static readonly Guid SendReportTooltipId = new Guid("f31a5d7f-746b-47b1-b341-fcf89e8cedf3");
        public static readonly Guid ShowDetailsId = new Guid("ee384f6a-5849-4899-8ffb-35dbcf5b35ff");
        public static readonly Guid ReportSendingTitleId = new Guid("400df462-e551-4720-b64c-00d6cf242b47");
        public static readonly Guid EmailAddressId = new Guid("3259f429-9b09-4c8f-85c5-f68292348a5a");
        public static readonly Guid EmailAddressInfoId = new Guid("09d56f64-9354-4eb6-a5a8-dee62e958eab");
        public static readonly Guid ErrorDescriptionId = new Guid("bf50d646-2866-40c5-a7af-92c9ad579779");
        public static readonly Guid AttachSchemaFileId = new Guid("f057d17a-83bb-4284-8626-06e0e55ae8d1");
        public static readonly Guid PleaToProvideErrorInfoId = new Guid("05f0f59a-9720-4bee-8080-6c4894b2ebd7");

        /// <summary>
        /// An iterator that yields the same eleven ids Text recognizes, in declaration order. A new
        /// text needs an entry both here and in Text so the two stay in step.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return CopyToClipboardId;
                yield return CopyToClipboardTooltipId;
                yield return SendReportId;
                yield return SendReportTooltipId;
                yield return ShowDetailsId;
                yield return ReportSendingTitleId;
                yield return EmailAddressId;
                yield return EmailAddressInfoId;
                yield return ErrorDescriptionId;
                yield return AttachSchemaFileId;
                yield return PleaToProvideErrorInfoId;
            }
        }

        /// <summary>
        /// Resolves the text by comparing textId against each known id in turn and returning the
        /// string for the first match. For example, SendReportId with the English id gives "Send
        /// the report", and with any other language id it gives "Послать отчет".
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            // Only the English language id selects English. Every other language id, including
            // Guid.Empty or an unknown one, falls through to the Russian wording.
            bool isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == CopyToClipboardId)
            {
                if (isEnglish)
                    return "Copy";
                return "Скопировать";
            }
            else if(textId == CopyToClipboardTooltipId)
            {
                if (isEnglish)
                    return "Copy the error report to the clipboard.";
                return "Скопировать сообщение об ошибке в буфер обмена.";
            }
            else if (textId == SendReportId)
            {
                if (isEnglish)
                    return "Send the report";
                return "Послать отчет";
            }
            else if (textId == SendReportTooltipId)
            {
                if (isEnglish)
                    return "Send the error report to the software developers.";
                return "Послать отчет об ошибке разработчикам.";
            }
            else if (textId == ShowDetailsId)
            {
                if (isEnglish)
                    return "Show details";
                return "Подробнее";
            }
            else if (textId == ReportSendingTitleId)
            {
                if (isEnglish)
                    return "Sending the Error Report";
                return "Отсылка сообщения об ошибке";
            }
            else if (textId == EmailAddressId)
            {
                if (isEnglish)
                    return "Your email address:";
                return "Ваш адрес электронной почты:";
            }
            else if (textId == EmailAddressInfoId)
            {
                if (isEnglish)
                    return "If you want the software developers to contact you about this issue, please, provide your email address.";
                // The long Russian sentence is built by concatenating two literals. The result is
                // the same as a single literal.
                return "Если Вы хотите, чтобы разработчики могли связаться с Вами для уточнения обстоятельств, приведших к возникновению ошибки, или выдачи рекомендаций, каким образом лучше всего исправить возникшую неисправность," +
                    " то укажите, пожалуйста,  адрес своей электронной почты.";
            }
            else if (textId == ErrorDescriptionId)
            {
                if (isEnglish)
                    return "Additional error description:";
                return "Дополнительные сведения:";
            }
            else if (textId == AttachSchemaFileId)
            {
                if (isEnglish)
                    return "Attach the schema file";
                return "Прикрепить файл со схемой";
            }
            else if (textId == PleaToProvideErrorInfoId)
            {
                if (isEnglish)
                    return "Please, provide any information about this issue that can help to solve it. For instance,  tell us what your actions that resulted in that error were.";
                return "Если Вы можете сообщить какие-то дополнительные сведения касательно того, какие действия привели к возникновению ошибки, пожалуйста, укажите их ниже."
                    + " Это может сильно помочь поиску" +
                    " и исправлению ошибки.";
            }

            // An id that matches none of the eleven fields gives an empty string rather than null
            // or an exception, so callers get blank text for an unknown id.
            return "";
        }
    }
}
