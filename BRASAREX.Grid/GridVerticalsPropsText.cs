/*
 * Supplies the English and Russian labels for the grid's vertical-line property UI, each keyed by
 * a fixed Guid. TextIds yields the eight ids in declaration order, and Text maps an id plus a
 * language id to a label. Only the English language id selects English; any other language id gets
 * the Russian text, and an unrecognised text id yields an empty string. GridTextLocations is
 * declared alongside with two members.
 */
namespace BRASAREX.Grid
{
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

internal class GridVerticalsPropsText : IUITextModule
{
    /// <summary>
    /// Text matches incoming ids against these fields one by one, so each value must stay distinct
    /// or a later label becomes unreachable.
    /// </summary>
    public static readonly Guid AzimuthId = new Guid("4121543c-5855-4056-a6cd-23909004e9e2");
    public static readonly Guid CellHeightId = new Guid("6e067340-5af8-4791-80d1-07bc4730d33c");
    public static readonly Guid TitlesId = new Guid("a836afb0-0988-4e60-8147-fa131e4c4a3e");
    public static readonly Guid CellCentersId = new Guid("df0ee73a-572d-47ce-a347-1233b395bb00");
    public static readonly Guid LinesId = new Guid("49ae818f-e6b1-4cfd-9012-9907e110e1de");
    public static readonly Guid NumberId = new Guid("8f6307e7-2f4f-4e36-8f71-96b55f2a9b85");
    public static readonly Guid TitleId = new Guid("2353ebb2-b702-4e8b-865c-2df49f3b6bfa");
    public static readonly Guid DeleteTitleId = new Guid("c5c0c224-2b1e-49e1-a473-ea9db6626f51");

    /// <inheritdoc />
    public IEnumerable<Guid> TextIds
    {
        get
        {
            yield return AzimuthId;
            yield return CellHeightId;
            yield return TitlesId;
            yield return CellCentersId;
            yield return LinesId;
            yield return NumberId;
            yield return TitleId;
            yield return DeleteTitleId;
        }
    }

    /// <inheritdoc />
    public string Text(Guid textId, Guid languageId)
    {
        // Every language id other than the English one falls through to the Russian string.
        var isEnglish = languageId == EnglishUILanguage.IdValue;
        if (textId == AzimuthId) return isEnglish ? "Azimuth:" : "Азимут:";
        if (textId == CellHeightId) return isEnglish ? "Cell height:" : "Высота ячейки:";
        if (textId == TitlesId) return isEnglish ? "Titles:" : "Подписи:";
        if (textId == CellCentersId) return isEnglish ? "Cell centers" : "Центры ячеек";
        if (textId == LinesId) return isEnglish ? "Lines" : "Линии";
        if (textId == NumberId) return isEnglish ? "#" : "№";
        if (textId == TitleId) return isEnglish ? "Title" : "Подпись";
        if (textId == DeleteTitleId) return isEnglish ? "Delete the title" : "Удалить подпись";
        // An unknown id returns an empty string rather than throwing, so a missing label shows as
        // blank.
        return "";
    }
}
/// <summary>
/// The member names parallel the Cell centers and Lines labels above.
/// </summary>
internal enum GridTextLocations
{
    CellCenters,
    Lines
}
}
