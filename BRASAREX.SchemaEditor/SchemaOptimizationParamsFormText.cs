/*
 * Supplies the optimization form's title in English or Russian under one fixed GUID; any other id
 * gets an empty string.
 */
using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Текст формы "Оптимизация схемы".
    /// </summary>
    internal class SchemaOptimizationParamsFormText : IUITextModule
    {
        public static readonly Guid TitleId = new Guid("b1c15d05-10e1-4592-9bde-4bae5268f290");

        public IEnumerable<Guid> TextIds { get { yield return TitleId; } }

        public string Text(Guid textId, Guid languageId)
        {
            // Every language id other than English gets the Russian title.
            bool isEng = languageId == EnglishUILanguage.IdValue;
            if (textId == TitleId) return isEng ? @"Optimization" : @"Оптимизация схемы";
            else return "";
        }
    }
}
