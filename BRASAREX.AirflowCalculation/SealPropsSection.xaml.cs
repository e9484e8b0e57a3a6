/*
 * Supplies the captions for the seal properties section by mapping fixed Guid keys to English or
 * Russian strings through the same IUITextModule pattern as the fan section. TextIds announces the
 * twelve keys, and Text resolves one key for a language id by testing it against each constant in
 * turn.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using Fluent;

using System;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Its TypeId is a separate constant from the fan module's TypeId, with a different value, so
    /// the two modules answer different keys even though the names match.
    /// </summary>
    internal class SealPropsSectionText : IUITextModule
    {
        /// <summary>
        /// DefinedId captions the choice of how the seal is defined, and ByDesignIn, BySurveyId and
        /// ByHandId label its three options.
        /// </summary>
        public static readonly Guid DefinedId = new Guid("155d965f-9f04-4e41-9c89-fc0aa1acf5ab");
        public static readonly Guid ByDesignIn = new Guid("e2bf57b3-3797-4fbd-b9bb-9c5aae6e07b7");
        public static readonly Guid BySurveyId = new Guid("d5a03bbc-7dc6-49eb-921b-a9a2970da9fb");
        public static readonly Guid ByHandId = new Guid("39ef5e5d-7447-4c7a-8672-7033e202409e");
        public static readonly Guid PermeabilityId = new Guid("10f9ef77-719a-47ec-bfc1-009e986d79e9");
        public static readonly Guid TypeId = new Guid("51e6e76a-f70e-43f2-bd64-535c46d2ec1f");
        public static readonly Guid IsUserDefinedId = new Guid("1eaedd49-ae41-4fa5-ad8b-6c8ba85cf3ba");
        public static readonly Guid ValueId = new Guid("c0f396da-87ae-40a5-ab19-76b2d362bc7e");
        public static readonly Guid QId = new Guid("9b9c0934-513b-4a0a-8f22-85ca760665cd");
        /// <summary>
        /// PressureDropId and CalculatedPressureDropId are distinct keys. They share the English
        /// text "Pressure drop:" but have different Russian captions.
        /// </summary>
        public static readonly Guid PressureDropId = new Guid("34cc273d-6770-4762-8f05-65a8d65c74f9");
        public static readonly Guid UserDefinedResistanceId = new Guid("4c92c039-c1ec-45a9-93f8-c26a5cbdb677");
        public static readonly Guid CalculatedPressureDropId = new Guid("89c13cb0-6ef7-46d0-9d02-21382f7ba213");

        /// <summary>
        /// Yields all twelve declared keys exactly once, in declaration order, anew on each
        /// enumeration.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Guid> TextIds
        {
            get
            {
                yield return DefinedId;
                yield return ByDesignIn;
                yield return BySurveyId;
                yield return ByHandId;
                yield return PermeabilityId;
                yield return TypeId;
                yield return IsUserDefinedId;
                yield return ValueId;
                yield return QId;
                yield return PressureDropId;
                yield return UserDefinedResistanceId;
                yield return CalculatedPressureDropId;
            }
        }

        /// <summary>
        /// Returns the English text when languageId equals the English UI language id, and the
        /// Russian text otherwise.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            // Any language id other than the English one, including an unknown one, selects
            // Russian.
            var isEnglish = languageId == EnglishUILanguage.IdValue;

            // The first matching key returns at once. For example, UserDefinedResistanceId gives
            // "Resistance:" in English and the shorter "R:" otherwise.
            if (textId == DefinedId) return isEnglish ? "Defined:" : "Задается:";
            else if (textId == ByDesignIn) return isEnglish ? "By design" : "Проектными данными";
            else if (textId == BySurveyId) return isEnglish ? "By survey" : "Воздушной съемкой";
            else if (textId == ByHandId) return isEnglish ? "Manually" : "Вручную";
            else if (textId == PermeabilityId) return isEnglish ? "Air Permeability" : "Воздухопроницаемость";
            else if (textId == TypeId) return isEnglish ? "Type:" : "Тип:";
            else if (textId == IsUserDefinedId) return isEnglish ? "Defined manually" : "Задается вручную";
            else if (textId == ValueId) return isEnglish ? "Value:" : "Значение:";
            else if (textId == QId) return isEnglish ? "Quantity:" : "Расход:";
            else if (textId == PressureDropId) return isEnglish ? "Pressure drop:" : "Падение P:";
            else if (textId == UserDefinedResistanceId) return isEnglish ? "Resistance:" : "R:";
            else if (textId == CalculatedPressureDropId) return isEnglish ? "Pressure drop:" : "ΔP:";

            // An unrecognised textId yields an empty string rather than throwing.
            return "";
        }
    }
}
