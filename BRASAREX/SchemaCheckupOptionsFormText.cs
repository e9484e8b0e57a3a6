/*
 * Supplies the labels for the schema checkup parameters dialog and its check categories in English
 * or Russian. The labels are looked up by fixed Guid keys. TextIds lists every key, and Text
 * returns the string for a key and a language. No state is kept, so the module can be queried
 * repeatedly in any order.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX
{
    public sealed class SchemaCheckupOptionsFormText : IUITextModule
    {
        /// <summary>
        /// Each id is a lookup key compared by value in Text. Renaming a field is harmless, but
        /// changing a Guid value breaks every stored or external reference to that key.
        /// </summary>
        public static readonly Guid TitleId = new("11619650-26a0-4f4b-8d3d-f7153dd2a389");
        public static readonly Guid NetworkAvailabilityId = new("d5472a87-171e-44fc-a973-c6120e45621a");
        public static readonly Guid DictionaryRibsTypeId = new("8aa38bc0-a59a-4dee-a0e3-96b41475e724");
        public static readonly Guid NotSetRibsTypeId = new("eb4d1565-b5ab-4d49-a2ee-01026ceab377");
        public static readonly Guid NotConnectionAtmosphereId = new("c8f4d152-66c3-414b-85d0-307933c7c578");
        public static readonly Guid NoFanOnSchemaId = new("b32f5f62-6c5f-4cd6-9305-4af558c2b19f");
        public static readonly Guid SchemaBuildingId = new("77b9b010-fb12-4ded-8cae-4a92be15c505");
        public static readonly Guid ModelBuidingId = new("064ed611-d784-4af8-987c-0018618bbe04");
        public static readonly Guid ModelingId = new("fc7efa4c-dbb6-46a3-acc9-5de4931627fd");
        public static readonly Guid MineSitesId = new("a369127a-300d-4a78-a1d1-695d2aae0a7c");
        public static readonly Guid EmergencyResponsePlanCheckupCategoryId = new("477f2bed-aed9-43ce-b999-a675afa3208f");
        public static readonly Guid AirQuantityCalculationCategoryId = new("bb110a80-7998-4a90-a179-355f7ef34e1c");
        public static readonly Guid MilestonesId = new("9a9e10b7-a906-49eb-877c-57787ec101d3");

        /// <summary>
        /// Yields all thirteen ids in field order. The branch order in Text differs from this
        /// order, but that has no effect because each id matches exactly one branch.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return TitleId;
                yield return NetworkAvailabilityId;
                yield return DictionaryRibsTypeId;
                yield return NotSetRibsTypeId;
                yield return NotConnectionAtmosphereId;
                yield return NoFanOnSchemaId;
                yield return SchemaBuildingId;
                yield return ModelBuidingId;
                yield return ModelingId;
                yield return MineSitesId;
                yield return EmergencyResponsePlanCheckupCategoryId;
                yield return AirQuantityCalculationCategoryId;
                yield return MilestonesId;
            }
        }

        /// <summary>
        /// Tests textId against each id and returns at the first match. The result for any language
        /// other than English is Russian. For example, any non-English language id with
        /// NetworkAvailabilityId yields the Russian label.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            bool isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == TitleId)
            {
                return !isEnglish ? "Параметры" : "Parameters";
            }
            if (textId == NetworkAvailabilityId)
            {
                return !isEnglish ? "Наличие сети" : "Network availability";
            }
            // Placed out of field order. Moving it is harmless because the ids are distinct.
            if (textId == AirQuantityCalculationCategoryId)
            {
                return !isEnglish ? "Расчёт количества воздуха" : "Air quantity calculation";
            }
            if (textId == DictionaryRibsTypeId)
            {
                return !isEnglish ? "Заполнение справочника типов выработок" : "Filling in the types of workings directory";
            }
            if (textId == NotSetRibsTypeId)
            {
                return !isEnglish ? "Установка типов выработок" : "Set the type of workings";
            }
            if (textId == NotConnectionAtmosphereId)
            {
                return !isEnglish ? "Связь с атмосферой" : "Communication with the atmosphere";
            }
            if (textId == NoFanOnSchemaId)
            {
                return !isEnglish ? "Наличие источников тяги" : "Availability of traction sources";
            }
            if (textId == SchemaBuildingId)
            {
                return !isEnglish ? "Построение схемы" : "Building a schema";
            }
            if (textId == ModelBuidingId)
            {
                return !isEnglish ? "Построение модели" : "Model building";
            }
            if (textId == ModelingId)
            {
                return !isEnglish ? "Моделирование" : "Modeling";
            }
            if (textId == MineSitesId)
            {
                // This branch and the next two put the English string first with a positive test,
                // but the mapping is the same as above: English for the English id, Russian for
                // everything else.
                return isEnglish ? "Mine sites" : "Участки рудника";
            }
            if (textId == EmergencyResponsePlanCheckupCategoryId)
            {
                return isEnglish ? "Development of an emergency response plan" : "Разработка плана ликвидации аварий";
            }
            if (textId == MilestonesId)
            {
                return isEnglish ? "Milestones" : "Этапы развития";
            }

            // Ids that belong to other modules produce an empty string, never null.
            return "";
        }
    }
}
