using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX
{
  /// <summary>
  /// Supplies the form's captions by text id. Every id yielded by TextIds should also be handled in
  /// Text.
  /// </summary>
  public class SurfacePassportFormText : IUITextModule
  {
    #region Constants
    #region Ids
    /// <summary>
    /// The text identifier for the 'Site' caption.
    /// </summary>
    public static readonly Guid TitleId = new Guid("63a4dfce-8a9d-490d-bb56-740e7466c35a");

    /// <summary>
    /// The text identifier for the 'OK' button.
    /// </summary>
    public static readonly Guid CreateReportId = new Guid("fa53ce41-8f4a-4f9e-a655-9fcd8a8692a4");

    #endregion
    #endregion

    #region IUITextModule

    /// <summary>
    /// Gets the collection of text identifiers.
    /// </summary>
    public IEnumerable<Guid> TextIds
    {
      get
      {
        yield return TitleId;
        yield return CreateReportId;
      }
    }

    /// <summary>
    /// Gets the value of the specified text.
    /// </summary>
    /// <param name="textId">The identifier of the text.</param>
    /// <param name="languageId">The identifier of the current UI language.</param>
    /// <returns>The text.</returns>
    public string Text(Guid textId, Guid languageId)
    {
      // Only the English language id gets English text; any other language gets Russian. An
      // unknown text id gives an empty string.
      var isEnglish = languageId == EnglishUILanguage.IdValue;

      if (textId == TitleId)
      {
        return isEnglish ? "Site" : "Участок";
      }
      else if (textId == CreateReportId)
      {
        return isEnglish ? "OK" : "ОК";
      }

      return string.Empty;
    }

    #endregion
  }
}
