using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    /// <summary> Provides the localizations for <see cref="PositionCoordinatesProps" /> UI module. </summary>
    internal class PositionCoordinatesPropsText : IUITextModule
    {
        /// <summary>
        /// Fixed text IDs, also listed in TextIds, that bind the labels to this module.
        /// </summary>
        public static readonly Guid ElevationId = new Guid("78b243cc-eb34-4e00-a0e3-f09800c3f98f");
        public static readonly Guid CoordinateXId = new Guid("d200baee-5f3e-4562-8b98-b0bd7d9f7c29");
        public static readonly Guid CoordinateYId = new Guid("81c80888-72bf-4bb9-8e19-f8abab436468");

        /// <summary> Gets the IDs of the texts that are provided by this module. </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return ElevationId;
                yield return CoordinateXId;
                yield return CoordinateYId;
            }
        }

        /// <summary> Returns the localized text that corresponds to the specified text and language IDs. </summary>
        public string Text(Guid textId, Guid languageId)
        {
            // English is used only for the English language ID; every other language gets the
            // Russian text.
            var isEnglish = languageId == EnglishUILanguage.IdValue;
            if (textId == ElevationId)
                return isEnglish ? "Elevation Z:" : "Высотная отметка Z:";
            if (textId == CoordinateXId)
                return isEnglish ? "Coordinate X:" : "Координата X:";
            if (textId == CoordinateYId)
                return isEnglish ? "Coordinate Y:" : "Координата Y:";
            // Unknown text IDs return an empty string instead of throwing.
            return "";
        }
    }
}
