/*
 * Supplies the Russian and English label texts for the combustion engine properties section, each
 * looked up by a fixed Guid. TextIds lists the five ids this module serves, and Text maps an id
 * and a language id to the label, falling back to Russian for any language other than English.
 */
namespace BRASAREX.Heat {
    using BRASAREX.WelmeRen.Common;
    using System;
    using System.Collections.Generic;
    
    
    /// <summary>
    /// Локализуемые тексты для '<see cref="CombustionEngineProps"/>'
    /// </summary>
    internal class CombustionEnginePropsText : IUITextModule {
        
        /// <summary>
        /// Идентификатор текста: Удельная теплота сгорания топлива:
        /// </summary>
        public static readonly Guid SpecificHeatOfCombustionId = new System.Guid("9bec85bc-cecd-4681-baa9-ad7a41d7bce1");
        
        /// <summary>
        /// Идентификатор текста: Расход топлива:
        /// </summary>
        public static readonly Guid BrakeSpecificFuelConsumptionId = new System.Guid("3eccf60f-f775-4af8-a4fd-0eaba549ac9d");
        
        /// <summary>
        /// Идентификатор текста: Мощность:
        /// </summary>
        public static readonly Guid PowerId = new System.Guid("485218ae-b8bf-46c3-be6e-bd8d97b59005");
        
        /// <summary>
        /// Идентификатор текста: Использование:
        /// </summary>
        public static readonly Guid UtilizationId = new System.Guid("bbc554f3-59c1-453f-bff0-118aac752093");
        
        /// <summary>
        /// Идентификатор текста: Потребление O2:
        /// </summary>
        public static readonly Guid O2ConsumptionId = new System.Guid("f60ce8b0-9c24-4b2d-bf25-95685381f38e");
        
        /// <inheritdoc cref="IUITextModule.TextIds" />
        public IEnumerable<Guid> TextIds {
            // The iterator yields the five text ids in declaration order, and each enumeration
            // yields them again.
            get {
                yield return CombustionEnginePropsText.SpecificHeatOfCombustionId;
                yield return CombustionEnginePropsText.BrakeSpecificFuelConsumptionId;
                yield return CombustionEnginePropsText.PowerId;
                yield return CombustionEnginePropsText.UtilizationId;
                yield return CombustionEnginePropsText.O2ConsumptionId;
            }
        }
        
        /// <inheritdoc cref="IUITextModule.Text" />
        /// <param name="textId">
        /// Идентификатор текста
        /// </param>
        /// <param name="languageId">
        /// Идентификатор языка
        /// </param>
        public string Text(Guid textId, Guid languageId) {
            // Only the English language id selects English text; every other language id,
            // including unknown ones, gets the Russian text.
            bool isEnglish = languageId == EnglishUILanguage.IdValue;
            if ((textId == CombustionEnginePropsText.SpecificHeatOfCombustionId)) {
                if ((isEnglish == false)) {
                    return "Удельная теплота сгорания топлива:";
                }
                return "Specific heat of combustion:";
            }
            if ((textId == CombustionEnginePropsText.BrakeSpecificFuelConsumptionId)) {
                if ((isEnglish == false)) {
                    return "Расход топлива:";
                }
                return "Brake specific fuel consumption:";
            }
            if ((textId == CombustionEnginePropsText.PowerId)) {
                if ((isEnglish == false)) {
                    return "Мощность:";
                }
                return "Power:";
            }
            if ((textId == CombustionEnginePropsText.UtilizationId)) {
                if ((isEnglish == false)) {
                    return "Использование:";
                }
                return "Utilization:";
            }
            if ((textId == CombustionEnginePropsText.O2ConsumptionId)) {
                if ((isEnglish == false)) {
                    return "Потребление O2:";
                }
                // For this label the English wording describes a yes/no flag, matching the
                // oxygen-consumption checkbox on the section.
                return "Consumes O2:";
            }
            // An id this module does not define yields an empty string rather than an exception.
            return "";
        }
    }
}
