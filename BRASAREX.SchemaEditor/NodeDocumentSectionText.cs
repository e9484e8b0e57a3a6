/*
 * Provides English and Russian captions for the attach-file button and for the message shown when
 * a file cannot be attached until the schema is saved.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Тексты панели атрибутов узла.
    /// </summary>
    class NodeDocumentSectionText : IUITextModule
    {
        /// <summary>
        /// Lists the two ids that Text answers, in the same order.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return AttachDocumentId;
                yield return CannotAttachDocumentId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Any language id other than the English one falls through to the Russian strings.
            bool isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == AttachDocumentId)
            {
                return isEnglish ? "Attach File" : "Прикрепить новый файл";
            }

            if (textId == CannotAttachDocumentId)
            {
                return isEnglish ? "Attaching files requires saving the schema" : "Невозможно прикрепить файл, пока не будет сохранена схема";
            }

            // An id outside TextIds returns an empty string.
            return "";
        }

        public static readonly Guid AttachDocumentId = new Guid("92e12a3a-bec3-4bcb-893b-37fc422eae08");
        public static readonly Guid CannotAttachDocumentId = new Guid("d5f10733-66e5-406f-8fce-2bfeedc5127f");
    }
}
