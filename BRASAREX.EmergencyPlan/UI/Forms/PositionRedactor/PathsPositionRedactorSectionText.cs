/*
 * Supplies the paths section's three UI strings in English or Russian, looked up by fixed Guid.
 * TextIds lists the ids that the module can translate, and Text returns the string for one id and
 * language.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan.UI.Forms.PositionRedactor
{
    internal class PathsPositionRedactorSectionText : IUITextModule
    {
        public static readonly Guid TitleId = new Guid("ae494008-edc7-4466-ba56-f4f17f401099");
        public static readonly Guid PathsId = new Guid("31c81ec2-956c-42c0-b9a5-5bc8ca268197");
        public static readonly Guid GeneratePathsId = new Guid("4626f16c-1059-407e-933f-ac206646fad7");


        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return TitleId;
                yield return GeneratePathsId;
                yield return PathsId;
            }
        }

        /// <summary>
        /// The language is picked first; the id then selects the pair of strings.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            // Any language id other than English gets the Russian text.
            var isEnglishLanguage = languageId == EnglishUILanguage.IdValue;
            if (textId == TitleId)
                return isEnglishLanguage ? "Paths and exit times of people" : "Пути и время выхода людей";
            if (textId == GeneratePathsId)
                return isEnglishLanguage ? "Generate escape routes" : "Вставить пути эвакуации";
            // PathsId is the last known id; any other unknown id yields an empty string.
            return textId == PathsId
                ? isEnglishLanguage
                    ? "Ways and time (min.) Of people leaving the emergency and threatened areas:"
                    : "Пути и время (мин.) выхода людей из аварийного и угрожаемого участков:"
                : "";
        }
    }
}
