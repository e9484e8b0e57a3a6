/*
 * Supplies the dialog's title and button captions for the two ids listed in TextIds. Any language
 * other than English gets the Russian text.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.AirRequirements
{
    public class SurfacePassportFormText : IUITextModule
    {
        public static readonly Guid TitleId = new Guid("{63A4DFCE-8A9D-490D-BB56-740E7466C35A}");
        public static readonly Guid CreateReportId = new Guid("{FA53CE41-8F4A-4F9E-A655-9FCD8A8692A4}");


        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return TitleId;
                yield return CreateReportId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            var isEnglish = (languageId == EnglishUILanguage.IdValue);

            if (textId == TitleId)
            {
                return isEnglish ? "Site" : "Участок";
            }

            if (textId == CreateReportId)
            {
                return isEnglish ? "OK" : "ОК";
            }

            // Any id other than the two listed gets an empty string.
            return "";
        }
    }
}
