/*
 * Supplies the single airflow label for the user-defined airflow panel. The text is English only
 * for the English language id and Russian for any other id.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    internal class UserDefinedQMeasurementPropsText : IUITextModule
    {
        public static readonly Guid QId = new Guid("a22b2bba-56ca-49cf-9b5b-cb476234c2ba");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return QId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            bool is_eng = (languageId == EnglishUILanguage.IdValue);

            if (textId == QId)
            {
                return is_eng ? "Airflow:" : "Расход воздуха:";
            }

            // Any id other than QId gets an empty string.
            return "";
        }
    }
}
