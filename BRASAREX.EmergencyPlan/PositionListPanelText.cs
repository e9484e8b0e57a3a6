/*
 * Supplies the Russian and English captions for the position list panel. TextIds lists every text
 * id the module answers for, and Text maps a text id and a language id to a caption. English is
 * returned only when the language id equals EnglishUILanguage.IdValue, and any other language id,
 * known or not, gets the Russian caption. The ids are static, so callers can look texts up without
 * an instance, and each id yielded by TextIds has a matching branch in Text.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    class PositionListPanelText : IUITextModule
    {
        /// <summary>
        /// The iterator runs again on each enumeration. Its order differs from the field
        /// declaration order: for example, CreateCopyId is declared fifth but yielded last.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return UpdatedOnId;
                yield return ShowOnSchemaId;
                yield return OpenAttachedDocumentId;
                yield return AttachDocumentId;
                yield return PrintAttachedDocumentId;
                yield return RelatedHazardsId;
                yield return ApplicableHazardsId;
                yield return ApplicableHazardsTooltipId;
                yield return ShowApplicableHazardsId;
                yield return PrintAllDocumentsId;
                yield return PrintAllDocumentsOldFormatId;
                yield return DeletePositionId;
                yield return CreateCopyId;
            }
        }

        /// <summary>
        /// The Guid values are fixed in source, and Text compares against these exact values, so
        /// changing one changes which lookup finds the caption.
        /// </summary>
        public static readonly Guid UpdatedOnId = new Guid("2132346a-5c4c-4554-b522-fc33a9e730fa");
        public static readonly Guid ShowOnSchemaId = new Guid("cab69d12-6370-4038-8f34-1a722a417ad7");
        public static readonly Guid OpenAttachedDocumentId = new Guid("e681bb09-932f-4adb-bd74-32b2b356ac5e");
        public static readonly Guid AttachDocumentId = new Guid("5f4c77da-b3b8-40f8-a677-5c72b563026c");
        public static readonly Guid CreateCopyId = new Guid("bb124312-2f57-46ef-a839-e76e0060a45c");
        public static readonly Guid PrintAttachedDocumentId = new Guid("d00418be-d873-4baa-827f-f7eb06f944ca");
        public static readonly Guid DeletePositionId = new Guid("626d1279-9ed6-4a6a-b165-3cfb2ad32d5a");
        public static readonly Guid RelatedHazardsId = new Guid("fa30bbbb-24e4-454a-8891-a04d01e894f7");
        public static readonly Guid ApplicableHazardsId = new Guid("fff79b25-f668-4361-9cfb-78f44a91e10a");
        public static readonly Guid ApplicableHazardsTooltipId = new Guid("22dd2dc2-9faf-4765-8024-a2c2bef4e66d");
        public static readonly Guid ShowApplicableHazardsId = new Guid("ded7d098-d37d-4afd-9b9b-7b0fba301c1f");
        public static readonly Guid PrintAllDocumentsId = new Guid("72a35625-afbd-4e1a-aa86-5172e82346cc");
        public static readonly Guid PrintAllDocumentsOldFormatId = new Guid("bb2aef36-c961-4ae6-a3dd-212c82fabfd7");

        /// <summary>
        /// Tests textId against each id in turn and returns the caption of the first match; because
        /// the ids are distinct, at most one branch applies. An id not listed here, including
        /// Guid.Empty, yields an empty string rather than null or an exception.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            bool en = languageId == EnglishUILanguage.IdValue;
            if (textId == UpdatedOnId) return !en ? "Дата последнего обновления документа" : "Last update date";
            if (textId == ShowOnSchemaId) return !en ? "Показать на схеме" : "Show on Schema";
            if (textId == OpenAttachedDocumentId) return !en ? "Открыть прикрепленный документ" : "Open Attached Document";
            if (textId == AttachDocumentId) return !en ? "Прикрепить документ" : "Attach Document";
            if (textId == PrintAttachedDocumentId) return !en ? "Распечатать прикрепленный документ" : "Print Attached Document";
            if (textId == RelatedHazardsId) return !en ? "Связанные с выработкой позиции:" : "Related hazards:";
            if (textId == ApplicableHazardsId) return !en ? "Опасные по дыму позиции:" : "Applicable fires:";
            // The tooltip defines the applicable list: a fire position counts if its smoke could
            // reach the current airway, assuming the air moves along the airway directions.
            if (textId == ApplicableHazardsTooltipId) return !en ? "Опасными считаются те позиции-пожары, дым от которых мог попасть в текущую выработку. При этом считается, что направление движения воздуха совпадает с направлениями выработок." : 
                "A hazard is applicable if its smoke can reach the current airway going along airway directions.";
            if (textId == ShowApplicableHazardsId) return !en ? "Показать опасные позиции" : "Show Applicable Hazards";
            if (textId == PrintAllDocumentsId) return !en ? "Скачать документы позиций в текстовом виде" : "Download all documents as a text";
            if (textId == PrintAllDocumentsOldFormatId) return !en ? "Скачать документы позиций в виде таблиц" : "Download all documents as a tables";
            if (textId == DeletePositionId) return !en ? "Удалить позицию" : "Delete position";
            if (textId == CreateCopyId) return !en ? "Копировать позицию" : "Copy position";
            return "";
        }
    }
    
}
