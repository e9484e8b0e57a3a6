/*
 * Supplies the Russian and English label texts for the fire properties section, each looked up by
 * a fixed Guid; TextIds lists the two ids and Text resolves one for a language.
 */
namespace BRASAREX.Heat {
    using BRASAREX.WelmeRen.Common;
    using System;
    using System.Collections.Generic;
    
    
    /// <summary>
    /// Локализуемые тексты для '<see cref="FireProps"/>'
    /// </summary>
    internal class FirePropsText : IUITextModule {
        
        /// <summary>
        /// Идентификатор текста: Мощность:
        /// </summary>
        public static readonly Guid PowerId = new System.Guid("505aeaa8-907a-4f70-839f-f8fd9dd21be1");
        
        /// <summary>
        /// Идентификатор текста: Протяженность:
        /// </summary>
        public static readonly Guid LengthId = new System.Guid("c0f2e76c-1ecb-4b2f-8843-162d51702527");
        
        /// <inheritdoc cref="IUITextModule.TextIds" />
        public IEnumerable<Guid> TextIds {
            get {
                yield return FirePropsText.PowerId;
                yield return FirePropsText.LengthId;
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
            // Only the English language id selects English; every other language id gets the
            // Russian label.
            bool isEnglish = languageId == EnglishUILanguage.IdValue;
            if ((textId == FirePropsText.PowerId)) {
                if ((isEnglish == false)) {
                    return "Мощность:";
                }
                return "Power:";
            }
            if ((textId == FirePropsText.LengthId)) {
                if ((isEnglish == false)) {
                    return "Протяженность:";
                }
                return "Length:";
            }
            // An id not defined here yields an empty string.
            return "";
        }
    }
}
