/*
 * Supplies the label text for a note's elevation and X/Y coordinate fields, in English or Russian.
 * `TextIds` lists the three fixed Guids this module answers for. `Text` maps one of those ids plus
 * a language id to the matching label.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Note.UI.Position_Coordinates
{
    public class NoteCoordinatesText : IUITextModule
    {
        /// <summary>
        /// These ids are public so that other code can ask for a specific label by id.
        /// </summary>
        public static readonly Guid ElevationId = new Guid("0816695b-7733-46b3-b2c4-00c66973002a");
        public static readonly Guid CoordinateXId = new Guid("afa1ca49-6f77-4e83-af88-1634bc4653a8");
        public static readonly Guid CoordinateYId = new Guid("d6dddd0c-fc8b-4cc2-b088-853592a8d723");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return ElevationId;
                yield return CoordinateXId;
                yield return CoordinateYId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Any language id other than English's gets the Russian text, not only a Russian id.
            var isEnglishLanguage = languageId == EnglishUILanguage.IdValue;

            if (textId == ElevationId)
            {
                return isEnglishLanguage ? "Elevation Z:" : "Высотная отметка Z:";
            }

            if (textId == CoordinateXId)
            {
                return isEnglishLanguage ? "Coordinate X:" : "Координата X:";
            }

            if (textId == CoordinateYId)
            {
                return isEnglishLanguage ? "Coordinate Y:" : "Координата Y:";
            }

            // Ids not listed in `TextIds` get an empty string instead of an exception.
            return string.Empty;
        }
    }
}
