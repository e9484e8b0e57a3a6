/*
 * Supplies English and Russian captions for the airway types form, each keyed by a fixed Guid.
 * They cover column headers, tooltips, cost and colour labels, and the message for an empty name.
 * TextIds lists all sixteen keys, and Text returns the caption for a key and language.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    internal class RibTypesFormText : IUITextModule
    {
        /// <summary>
        /// Each key is yielded once from TextIds and answered by one branch in Text.
        /// </summary>
        public static readonly Guid TitleId = new Guid("4af83b88-b0ad-47e4-b064-9fe3511ca0ab");
        public static readonly Guid DeleteRibTypeId = new Guid("93976c71-07b9-4b40-b476-a210a31481b0");
        public static readonly Guid DisplayNameId = new Guid("fcc963c8-04fb-48ce-8838-27a65799c8f8");
        public static readonly Guid TypeDisplayNameId = new Guid("9badac42-0a03-43a5-b065-a37c4fb27cf3");
        public static readonly Guid EmptyDisplayNameId = new Guid("ad3810f6-9aba-46b2-9d78-afcb638c14c3");
        public static readonly Guid CrossSectionId = new Guid("92df4d9c-ea49-47cb-b8bc-a363bafa5b1e");
        public static readonly Guid SurfaceId = new Guid("98ab93b6-3153-44ed-b074-6647288a188d");
        public static readonly Guid AreaTooltipId = new Guid("24bca7db-ca63-4a4c-936c-5e4af9b559a7");
        public static readonly Guid AirVelocityTooltipId = new Guid("4c29a63b-b02e-4fd1-ac25-37da128da249");
        public static readonly Guid CapitalCostsId = new Guid("f8466163-a17b-4a69-bf00-bd791971b00d");
        public static readonly Guid OperatingCostsId = new Guid("0e7326d3-c8b1-48b0-90fa-b5cb98a4b234");
        public static readonly Guid MaintenancePIId = new Guid("34035e58-6057-4238-8621-78db2a1b40fa");
        public static readonly Guid RibColorId = new Guid("d1e6d0b6-229d-4b13-8f76-755d1629adf1");
        public static readonly Guid CrossSectionsId = new Guid("444611af-2b67-41c2-af41-ac28982bba83");
        public static readonly Guid SurfacesId = new Guid("5e464429-2d7d-4a30-ad23-1e4962543e1a");
        public static readonly Guid DefaultId = new Guid("b175f2a6-31a0-4d26-bf1d-b3c365077a6a");

        /// <summary>
        /// Yields keys in declaration order and starts afresh on each enumeration.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return TitleId;
                yield return DeleteRibTypeId;
                yield return DisplayNameId;
                yield return TypeDisplayNameId;
                yield return EmptyDisplayNameId;
                yield return CrossSectionId;
                yield return SurfaceId;
                yield return AreaTooltipId;
                yield return AirVelocityTooltipId;
                yield return CapitalCostsId;
                yield return OperatingCostsId;
                yield return MaintenancePIId;
                yield return RibColorId;
                yield return CrossSectionsId;
                yield return SurfacesId;
                yield return DefaultId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Only the English language id selects English; any other id falls back to Russian.
            var isEnglish = languageId == EnglishUILanguage.IdValue;
            if (textId == TitleId) return isEnglish ? "Airway Types" : "Типы выработок";
            if (textId == DeleteRibTypeId) return isEnglish ? "Delete this airway type" : "Удалить тип выработки";
            if (textId == DisplayNameId) return isEnglish ? "Display Name" : "Название";
            if (textId == TypeDisplayNameId) return isEnglish ? "Type the name of a new airway type" : "Укажите название нового типа";
            // Worded as a full sentence ending in a full stop, unlike the labels around it.
            if (textId == EmptyDisplayNameId) return isEnglish ? "Display Name cannot be empty." : "Название не может быть пустым значением.";
            // Singular and plural forms have separate keys: CrossSectionId and SurfaceId here,
            // CrossSectionsId and SurfacesId further down.
            if (textId == CrossSectionId) return isEnglish ? "Cross-Section" : "Сечение";
            if (textId == SurfaceId) return isEnglish ? "Surface" : "Поверхность";
            if (textId == AreaTooltipId) return isEnglish ? "Default cross-sectional area" : "Площадь поперечного сечения выработки по умолчанию";
            if (textId == AirVelocityTooltipId) return isEnglish ? "Maximum allowable air velocity by default" : "Максимально допустимая скорость воздуха в выработке по умолчанию";
            if (textId == CapitalCostsId) return isEnglish ? "Capital costs" : "Капитальные затраты";
            if (textId == OperatingCostsId) return isEnglish ? "Operating costs" : "Эксплуатационные затраты";
            // The English text keeps the same abbreviation as the Russian "ПИ".
            if (textId == MaintenancePIId) return isEnglish ? "Maintenance PI" : "Содержание ПИ";
            if (textId == RibColorId) return isEnglish ? "Color" : "Цвет";
            if (textId == CrossSectionsId) return isEnglish ? "Cross-Sections" : "Сечения";
            if (textId == SurfacesId) return isEnglish ? "Surfaces" : "Поверхности";
            if (textId == DefaultId) return isEnglish ? "Default" : "По умолчанию";

            // Unknown ids yield an empty string rather than null.
            return "";
        }
    }
}
