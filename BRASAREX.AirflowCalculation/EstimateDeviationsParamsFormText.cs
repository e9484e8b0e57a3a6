/*
 * Supplies the iteration count label for the deviation parameters form. The text is English when
 * the language id matches the English UI language and Russian for any other language id. Any
 * unknown text id gets an empty string.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    internal class EstimateDeviationsParamsFormText : IUITextModule
    {
        #region Public properties

        public static readonly Guid MaxIterationsId = new Guid("cee1e284-229b-41d7-8b80-0a627ae5797e");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return MaxIterationsId;
            }
        }

        #endregion

        #region Public methods

        public string Text(Guid textId, Guid languageId)
        {
            var isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == MaxIterationsId)
                return !isEnglish ? "Число проходов:" : "Iteration count:";

            return "";
        }

        #endregion
    }
}
