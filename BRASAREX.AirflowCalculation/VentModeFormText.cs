/*
 * Supplies the Russian and English captions for the ventilation mode dialog, keyed by five fixed
 * GUIDs. TextIds yields those keys. Text returns English only for the English UI language id and
 * Russian for any other language. The DefaultVentModeId caption is also the display name
 * VentModeForm gives the scene's default mode in its parent list.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.AirflowCalculation {
    class VentModeFormText : IUITextModule   {
        public IEnumerable<Guid> TextIds {
            get {
                yield return TitleId;
                yield return VentModeNameId;
                yield return VentModeColorId;
                yield return ParentVentModeId;
                yield return DefaultVentModeId;
            }
        }

        public string Text(Guid textId, Guid languageId) {
            // Any language other than English receives the Russian strings.
            bool isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == TitleId)
                return !isEnglish ? "Режим проветривания" : "Ventilation Mode";
            if(textId == VentModeNameId)
                return !isEnglish ? "Название:" : "Display name:";
            if (textId == VentModeColorId)
                return !isEnglish ? "Цвет:" : "Color:";
            // Caption for the parent-mode combo that VentModeForm shows only when parent selection
            // is enabled.
            if (textId == ParentVentModeId)
                return !isEnglish ? "Значение:" : "Value:";
            if (textId == DefaultVentModeId)
                return !isEnglish ? "По умолчанию" : "Default";

            // Ids outside the five listed above yield an empty string.
            return "";
        }

        public static readonly Guid TitleId = new Guid("52bf76e6-f935-40f7-b60d-32a8da950790");
        public static readonly Guid VentModeNameId = new Guid("7EA445BB-7E9F-436D-B196-170447D90261");
        public static readonly Guid VentModeColorId = new Guid("CB40D3CB-5087-4B39-9CDC-77E28FED721E");
        public static readonly Guid ParentVentModeId = new Guid("66AD2128-8E31-47C1-BDAF-91178FF867E2");
        public static readonly Guid DefaultVentModeId = new Guid("A41D716F-0F05-4979-A880-AA773590577F");
    }
}
