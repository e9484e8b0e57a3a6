/*
 * Supplies the escapeway form's interface strings in English and Russian, keyed by fixed Guid ids.
 * TextIds lists the ids the module answers for, and Text maps an id and a language id to a string.
 * Any language other than English gets the Russian text.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class AutomaticEscapewaysFormText : IUITextModule
    {
        /// <summary>
        /// These Guids are the lookup keys. Each one appears both in TextIds and in a branch of
        /// Text, so a new string needs an entry in both places.
        /// </summary>
        public static readonly Guid EscapewayTypeId
            = new Guid("fb973b63-d861-4a38-87d5-0934e7d005b8");

        public static readonly Guid MainEscapewayId
            = new Guid("e7fe0b97-293a-4dc6-867a-3f0675871ec7");

        public static readonly Guid ReserveEscapewayId
            = new Guid("6f124e24-95df-484e-8c0a-396bd8c376be");

        public static readonly Guid ExitPointId
            = new Guid("5381915b-c5c2-404f-98bb-806542c92ccb");

        public static readonly Guid DeletePreviousEscapewayId
            = new Guid("51fcaa65-1a44-4438-b8e2-f67694c18cca");

        public static readonly Guid UseOnlyPassableRoutesId
            = new Guid("78f1d549-d58e-45a8-954a-a7c5ca808543");

        public static readonly Guid UseOnlyPassableRoutesTooltipId
            = new Guid("d25427d3-765f-40b9-aa9f-37663ffd8bb2");

        public static readonly Guid BypassAirwaysWithSmokeId
            = new Guid("869daad5-e240-47bb-8069-df9e440d59a7");

        public static readonly Guid BypassAirwaysWithSmokeTooltipId
            = new Guid("fb8c1028-4db8-4710-a661-89a274a21abe");

        public static readonly Guid VentilationSchemaId
            = new Guid("14d372a8-4241-4c27-939f-5b50d547797e");

        /// <summary>
        /// Yields the ten ids in declaration order. As an iterator it builds a fresh sequence on
        /// each enumeration.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return EscapewayTypeId;
                yield return MainEscapewayId;
                yield return ReserveEscapewayId;
                yield return ExitPointId;
                yield return DeletePreviousEscapewayId;
                yield return UseOnlyPassableRoutesId;
                yield return UseOnlyPassableRoutesTooltipId;
                yield return BypassAirwaysWithSmokeId;
                yield return BypassAirwaysWithSmokeTooltipId;
                yield return VentilationSchemaId;
            }
        }

        /// <summary>Returns the localized text.</summary>
        /// <param name="textId">Текстовый идентификатор</param>
        /// <param name="languageId">Идентификатор языка</param>
        /// <returns>Возвращает текст по текстовому идентификатору и идентификатору языка</returns>
        public string Text(Guid textId, Guid languageId)
        {
            // Only the exact English id counts as English; every other language id, known or not,
            // falls through to the Russian branch.
            var isEnglish = languageId == EnglishUILanguage.IdValue;

            // Ids are tested one after another; since all are distinct, at most one branch
            // matches.
            if (textId == EscapewayTypeId)
            {
                return isEnglish ? "Escapeway type:" : "Тип выхода:";
            }

            if (textId == MainEscapewayId)
            {
                return isEnglish ? "Main escapeway" : "Основной выход";
            }

            if (textId == ReserveEscapewayId)
            {
                return isEnglish ? "Reserve escapeway" : "Запасной выход";
            }

            if (textId == ExitPointId)
            {
                return isEnglish ? "Exit point:" : "Конечная точка:";
            }

            if (textId == DeletePreviousEscapewayId)
            {
                return isEnglish 
                    ? "Delete the previous escapeway" 
                    : "Удалить старый выход данного типа";
            }

            if (textId == UseOnlyPassableRoutesId)
            {
                return isEnglish 
                    ? "Use only passable routes" 
                    : "Обходить непроходные участки";
            }

            // Tooltip for the passable-routes option; the two languages word the same rule
            // differently.
            if (textId == UseOnlyPassableRoutesTooltipId)
            {
                return isEnglish 
                    ? "A passable route doesn't use airways that are marked as not passable or "
                    + "airways that contain stoppings that are not marked as passable." 
                    : "Таковыми считаются выработки, специально отмеченные "
                    + "как непроходные, "
                    + "а также выработки, на которых расположены "
                    + "глухие перемычки, "
                    + "которые не отмечены специально как проходные.";
            }

            if (textId == BypassAirwaysWithSmokeId)
            {
                return isEnglish ? "Bypass airways with smoke" : "Обходить задымленные выработки";
            }

            // Tooltip for the smoke option. It points to the ventilation mode list, which the form
            // enables only while the option is checked.
            if (textId == BypassAirwaysWithSmokeTooltipId)
            {
                return isEnglish 
                    ? "All airways that transfer air from the current hazard's location are "
                    + "considered to contain smoke. The currently used ventilation schema "
                    + "is selected below."
                    : "Область задымления определяется из предположения, "
                    + "что задымление возникает во всех выработках, связанных с позицией, "
                    + "а дальше распространяется в соответствии с выбранным режимом проветривания.";
            }

            if (textId == VentilationSchemaId)
            {
                return isEnglish ? "Ventilation mode:" : "Режим проветривания:";
            }

            // Any id not handled here gives an empty string, not null and not an exception.
            return "";
        }
    }
}
