/*
 * Supplies the Russian and English texts for the report dialog's title and its Create and
 * Configure buttons, each keyed by a fixed Guid. TextIds lists the three ids in the order title,
 * create, configure, and Text returns the label for an id in the requested language.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    #region MineSectionReportFormText

    class MineSectionReportFormText : IUITextModule
    {
        #region Title

        public static readonly Guid TitleId = new Guid ("fd5fbc5e-6996-4d19-9633-acf07df54a01");

        #endregion

        #region Create

        public static readonly Guid CreateReportId = new Guid ("c6e78c27-0baf-48a3-9dbd-4e54668fbc30");

        #endregion

        #region Configure

        public static readonly Guid ConfigureReportId = new Guid ("50726ca2-c903-4913-ac30-a902eb2feb08");

        #endregion

        #region IUITextModule

        #region TextIds

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return TitleId;
                yield return CreateReportId;
                yield return ConfigureReportId;
            }
        }

        #endregion

        #region Text

        public string Text (Guid textId, Guid languageId)
        {
            // Any language id other than the English one gets the Russian text.
            var isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == TitleId)
            {
                return (!isEnglish) ? "Тип отчета" : "Report Type";
            }

            if (textId == CreateReportId)
            {
                return (!isEnglish) ? "Создать" : "Create";
            }

            if (textId == ConfigureReportId)
            {
                return (!isEnglish) ? "Настроить" : "Configure";
            }

            // An id this module does not know yields an empty string.
            return "";
        }

        #endregion

        #endregion
    }

    #endregion
}
