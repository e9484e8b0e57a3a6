/*
 * Provides the single localized title of the impact wave chart window under one fixed GUID, with
 * Russian returned for every language except English.
 */
using System;

namespace BRASAREX.AirflowCalculation
{
    internal class ImpactWaveChartFormText : BRASAREX.WelmeRen.Common.IUITextModule
    {
        public static readonly Guid TitleId = new Guid("4171d69e-cb8c-4b62-bbbc-108628f57c4d");

        public System.Collections.Generic.IEnumerable<Guid> TextIds
        {
            get
            {
                yield return TitleId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            var languageIsRussian = languageId != BRASAREX.WelmeRen.Common.EnglishUILanguage.IdValue;
            if (textId == TitleId)
            {
                return languageIsRussian ? "График ударной волны" : "Impact wave chart";
            }
            
            // Any other id returns an empty string.
            return "";
        }
    }
}
