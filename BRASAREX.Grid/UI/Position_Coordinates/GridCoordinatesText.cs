/*
 * Supplies English or Russian labels for the elevation, X and Y coordinate fields, keyed by three
 * fixed Guids that TextIds lists in that order.
 */
namespace BRASAREX.Grid.UI.Position_Coordinates
{
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

public class GridCoordinatesText : IUITextModule
{
    public static readonly Guid ElevationId = new Guid("fd8ca5e5-deb5-40f5-9939-791e2efab488");
    public static readonly Guid CoordinateXId = new Guid("9e8f99b9-b348-4cab-ba88-a9ab9143934e");
    public static readonly Guid CoordinateYId = new Guid("28165432-88ea-4085-8006-d67c5659937d");

    /// <inheritdoc />
    public IEnumerable<Guid> TextIds
    {
        get
        {
            yield return ElevationId;
            yield return CoordinateXId;
            yield return CoordinateYId;
        }
    }

    /// <inheritdoc />
    public string Text(Guid textId, Guid languageId)
    {
        // Any non-English language id yields the Russian label.
        var isEnglish = languageId == EnglishUILanguage.IdValue;
        if (textId == ElevationId) return isEnglish ? "Elevation Z:" : "Высотная отметка Z:";
        if (textId == CoordinateXId) return isEnglish ? "Coordinate X:" : "Координата X:";
        if (textId == CoordinateYId) return isEnglish ? "Coordinate Y:" : "Координата Y:";
        // An unrecognised text id yields string.Empty instead of an error.
        return string.Empty;
    }
}
}
