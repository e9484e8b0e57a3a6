/*
 * Supplies the English and Russian captions for the rib item general settings panel, keyed by the
 * four fixed GUIDs that TextIds enumerates for the language service.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    // Текстовый модуль панели основных настроек ленточного объекта
    class RibItemGeneralPropsSectionText : IUITextModule
    {
        public static readonly Guid ScaleId = new Guid("4e9ade68-5303-435c-84d9-93084b2b09bc");
        public static readonly Guid DescriptionId = new Guid("626f1612-7427-4c9c-a493-1b956033f08a");
        public static readonly Guid AppearanceId = new Guid("0869ecbe-e57b-4c70-b08e-b7201063fbad");
        public static readonly Guid DisappearanceId = new Guid("5aad51f5-9c4a-42f4-990c-9332712b7550");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return ScaleId;
                yield return DescriptionId;
                yield return AppearanceId;
                yield return DisappearanceId;
            }
        }
        public string Text(Guid textId, Guid languageId)
        {
            // Only the English language id gets English; every other language id gets the Russian
            // caption.
            bool isEn = languageId == EnglishUILanguage.IdValue;
            if (textId == ScaleId)
            {
                return isEn ? "Scale:" : "Масштаб:";
            }
            if (textId == DescriptionId)
            {
                return isEn ? "Description:" : "Описание:";
            }
            if (textId == AppearanceId)
            {
                return isEn ? "Appearance:" : "Появление:";
            }
            if (textId == DisappearanceId)
            {
                return isEn ? "Disappearance:" : "Исчезновение:";
            }
            // Any id other than the four above reaches this line and gets an empty string.
            return "";
        }
    }
}
