/*
 * Supplies the captions for the verification options dialog in English or Russian, keyed by fixed
 * Guids. TextIds publishes the ten ids this module answers for. Text maps an id and a language to
 * a string: English when the language equals EnglishUILanguage.IdValue, and Russian for any other
 * language. An id the module does not know yields an empty string. The ids are public static
 * fields, so other code can look a caption up by id.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX
{
    /// <summary>
    /// Текст для формы выбора параметров проверки
    /// </summary>
    internal class SchemaControlOptionsFormText : IUITextModule
    {
        //Id текста, отображаемого в заголовке
        public static readonly Guid TitleId = new Guid("11619650-26a0-4f4b-8d3d-f7153dd2a389");

        //Id текста: "Наличие сети"
        public static readonly Guid NetworkAvailabilityId = new Guid("d5472a87-171e-44fc-a973-c6120e45621a");

        //Id текста: "Заполнение справочника типов выработок"
        public static readonly Guid DictionaryRibsTypeId = new Guid("8aa38bc0-a59a-4dee-a0e3-96b41475e724");

        //Id текста: "Установка типов выработок"
        public static readonly Guid NotSetRibsTypeId = new Guid("eb4d1565-b5ab-4d49-a2ee-01026ceab377");

        //Id текста: "Связь с атмосферой"
        public static readonly Guid NotConnectionAtmosphereId = new Guid("c8f4d152-66c3-414b-85d0-307933c7c578");

        //Id текста: "Наличие источников тяги"
        public static readonly Guid NoFanOnSchemaId = new Guid("b32f5f62-6c5f-4cd6-9305-4af558c2b19f");

        //Id текста: "Построение схемы"
        public static readonly Guid SchemaBuildingId = new Guid("77b9b010-fb12-4ded-8cae-4a92be15c505");

        //Id текста: "Моделирование воздуха"
        public static readonly Guid AirModelingId = new Guid("064ed611-d784-4af8-987c-0018618bbe04");

        //Id текста: "Типы выработок"
        public static readonly Guid TypesWorkingsId = new Guid("fc7efa4c-dbb6-46a3-acc9-5de4931627fd");

        //Id текста: "Модель"
        public static readonly Guid ModelId = new Guid("a369127a-300d-4a78-a1d1-695d2aae0a7c");

        /// <summary>
        /// Последовательность Id текстов
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            // The iterator has no cache: each enumeration yields the same ten ids again, in
            // declaration order.
            get
            {
                yield return TitleId;
                yield return NetworkAvailabilityId;
                yield return DictionaryRibsTypeId;
                yield return NotSetRibsTypeId;
                yield return NotConnectionAtmosphereId;
                yield return NoFanOnSchemaId;
                yield return SchemaBuildingId;
                yield return AirModelingId;
                yield return TypesWorkingsId;
                // A new caption needs an id here and a matching branch in Text, or it is neither
                // listed nor resolved.
                yield return ModelId;
            }
        }

        /// <summary>
        /// Получить текст на указанном языке
        /// </summary>
        /// <param name="textId">Id текста</param>
        /// <param name="languageId">Id языка</param>
        /// <returns>Запрошенный текст</returns>
        public string Text(Guid textId, Guid languageId)
        {
            // Only an exact match with the English id selects English, and every other language id
            // gets the Russian text.
            var english = languageId == EnglishUILanguage.IdValue;

            // The ids are distinct, so at most one branch matches. Example: AirModelingId with the
            // English id returns "Air modeling".
            if (textId == TitleId)
                return english ? "Parameters" : "Параметры";
            if (textId == NetworkAvailabilityId)
                return english ? "Network availability" : "Наличие сети";
            if (textId == DictionaryRibsTypeId)
                return english ? "Filling in the types of workings directory" : "Заполнение справочника типов выработок";
            if (textId == NotSetRibsTypeId)
                return english ? "Set the type of workings" : "Установка типов выработок";
            if (textId == NotConnectionAtmosphereId)
                return english ? "Communication with the atmosphere" : "Связь с атмосферой";
            if (textId == NoFanOnSchemaId)
                return english ? "Availability of traction sources" : "Наличие источников тяги";
            if (textId == SchemaBuildingId)
                return english ? "Building a schema" : "Построение схемы";
            if (textId == AirModelingId)
                return english ? "Air modeling" : "Моделирование воздуха";
            if (textId == TypesWorkingsId)
                return english ? "Types of workings" : "Типы выработок";
            if (textId == ModelId)
                return english ? "Model" : "Модель";

            // Reached for any Guid outside TextIds, for example an id that belongs to another text
            // module.
            return "";
        }
    }
}
