/*
 * Provides English and Russian labels for the rotation angle and reference line thickness fields
 * of the node general properties panel.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Тексты панели общих свойств узлов.
    /// </summary>
    class NodeGeneralPropsSectionText : IUITextModule
    {
        /// <summary>
        /// Lists the same two ids that Text answers.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return RotationAngleId;
                yield return RefLineThicknessId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Any language id other than the English one selects the Russian text.
            bool isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == RotationAngleId)
            {
                return isEnglish ? "Rotation angle:" : "Угол поворота:";
            }

            if (textId == RefLineThicknessId)
            {
                return isEnglish ? "Ref line thickness:" : "Толщина выносок:";
            }

            // Ids not in TextIds return an empty string.
            return "";
        }

        public static readonly Guid RotationAngleId = new Guid("4445b721-67c3-4693-90cd-b19d3493da4a");
        public static readonly Guid RefLineThicknessId = new Guid("be76145e-4679-468e-9bc0-e8d561d4b253");
    }
}
