/*
 * Maps seven document panel action identifiers to English or Russian labels. TextIds lists exactly
 * the identifiers that Text answers for. Text picks the language by comparing languageId with
 * EnglishUILanguage.IdValue, so every other language id, known or not, gets Russian. The
 * identifiers are static, so instances carry no state.
 */
using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    /// <summary>
    /// Texts for the document panel actions.
    /// </summary>
    internal class DocumentPanelTextModule : IUITextModule
    {
        #region IUITextModule members

        /// <summary>
        /// This is an iterator, so each enumeration runs the getter afresh. It yields the seven ids
        /// in this order, which differs from the field declaration order below.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return ImportDocumentId;
                yield return SaveDocumentId;
                yield return RenameDocumentId;
                yield return ChangeDocumentId;
                yield return DeleteDocumentId;
                yield return DeleteAllDocumentsId;
                yield return OpenDocumentId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // This is true for every language id except English, so Russian is the first branch of
            // each ternary below.
            var uiTexts = (languageId != EnglishUILanguage.IdValue);

            // Checks run top to bottom, and the first matching id returns its label.
            if (textId == ImportDocumentId) return uiTexts ? "Импортировать новый документ" : "Import a new document";
            // The English labels from here on are terse verbs, while the Russian ones keep the
            // full phrase; the same key serves both.
            if (textId == SaveDocumentId) return uiTexts ? "Сохранить документ на диск" : "Export";
            if (textId == RenameDocumentId) return uiTexts ? "Переименовать документ" : "Rename";
            // The English text says "Reload" while the Russian one means replace the document.
            if (textId == ChangeDocumentId) return uiTexts ? "Заменить документ" : "Reload";
            if (textId == DeleteDocumentId) return uiTexts ? "Удалить документ" : "Delete";
            if (textId == DeleteAllDocumentsId) return uiTexts ? "Удалить все" : "Delete all";
            if (textId == OpenDocumentId) return uiTexts ? "Открыть документ" : "Open";

            // Unknown identifiers return an empty string.
            return "";
        }
        #endregion //IUITextModule members

        #region identifiers

        /// <summary>
        /// Guid cannot be const, so these are static readonly and parsed once when the type is
        /// initialised.
        /// </summary>
        public static readonly Guid ImportDocumentId = new Guid("34b7037e-bfbe-4911-afe2-c9b43d47b38e");
        public static readonly Guid SaveDocumentId = new Guid("a2269311-99c3-4825-aabc-35130a4f4fc9");
        public static readonly Guid RenameDocumentId = new Guid("5a58e359-9566-4911-bbb3-cd7ff3bffc83");
        public static readonly Guid ChangeDocumentId = new Guid("38fac9ea-ec49-40f7-8a02-f57a2a8d3ed5");
        public static readonly Guid OpenDocumentId = new Guid("6400459d-07c1-41b5-9d0d-6d882bc6ffa8");
        public static readonly Guid DeleteDocumentId = new Guid("9e4dd73f-6660-4afc-8988-96fba0daab11");
        public static readonly Guid DeleteAllDocumentsId = new Guid("142b91e8-7df8-409b-b914-558019912086");
        #endregion //identifiers
    }
}
