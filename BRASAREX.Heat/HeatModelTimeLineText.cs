/*
 * Supplies the localized "Model time:" label for the heat model time line through the UI text
 * module interface. TextIds lists the single id it serves, and Text returns English only for the
 * English UI language id and Russian for any other language.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal class HeatModelTimeLineText : IUITextModule
    {
        // Элементы модуля текстов 

        public static readonly Guid ModelTimeId = new Guid("{04277D9E-5742-4319-AB47-CD9F5070BCB3}");

        
        // IUITextModule implementation
        
        public IEnumerable<Guid> TextIds
        {
            get { 
                yield return ModelTimeId; 
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            bool english = languageId == EnglishUILanguage.IdValue;
            
            if (textId == ModelTimeId)
            {
                return english ? "Model time:" : "Модельное время:";
            }
            
            // Unknown ids get an empty string rather than null.
            return "";
        }
    }
}
