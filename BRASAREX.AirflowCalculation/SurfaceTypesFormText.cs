/*
 * Supplies English and Russian captions, column headers and tooltips for the surface type window
 * through the IUITextModule contract. TextIds lists the nine identifiers held in the static
 * fields. Text resolves an identifier and a language to a string and returns an empty string for
 * any other identifier.
 */
using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
  /// <summary>
  /// Предоставляет текст для использования в окне просмотра типов поверхностей.
  /// </summary>
  internal class SurfaceTypesFormText : IUITextModule
  {

    /// <summary>
    /// Each field is a fixed Guid key. TextIds and Text must cover the same set, and all nine
    /// fields here are covered by both.
    /// </summary>
    public static readonly Guid TitleId = new Guid("9D65CFB5-DAD2-4B62-BCBC-7EBC3DBFA013");
    public static readonly Guid DeleteSurfaceTooltipId = new Guid("9E2F5A0C-C503-4062-8275-C8CC24B6D95F");
    public static readonly Guid DisplayNameId = new Guid("E11DE664-3D47-41D1-8C59-C598B9BACC2C");
    public static readonly Guid TypeDisplayNameId = new Guid("EF4F839F-ABA1-4356-8784-B621608842DB");
    public static readonly Guid KFactorId = new Guid("4E6D1F85-1646-445A-AC8E-92978E9687B3");
    public static readonly Guid SourceId = new Guid("7E1EDDEC-67E1-4B73-B1B6-C0819282F6F1");
    public static readonly Guid ApplicationAreaId = new Guid("16A3B92A-829D-4606-984C-4AC04E7441F4");
    public static readonly Guid KFactorTooltipId = new Guid("BE51CC2F-3A36-4906-8EE7-C99BB6ECEA15");
    public static readonly Guid AddId = new Guid("D249B3E7-6E36-46B4-8494-EE8D1A842831");

    /// <summary>
    /// Получить идентификаторы всех поддерживаемых текстовых элементов.
    /// </summary>
    public IEnumerable<Guid> TextIds
    {
      // As an iterator, the getter yields the identifiers lazily on each enumeration, and its
      // order need not match the order of the fields or the branches.
      get
      {
        yield return TitleId;
        yield return DeleteSurfaceTooltipId;
        yield return DisplayNameId;
        yield return TypeDisplayNameId;
        yield return KFactorId;
        yield return KFactorTooltipId;
        yield return AddId;
        yield return SourceId;
        yield return ApplicationAreaId;
      }
    }

    /// <summary>
    /// Получить текст по идентификатору текстового элемента и языка.
    /// </summary>
    /// <param name="textId">Идентификатор текстового элемента.</param>
    /// <param name="languageId">Идентификатор языка.</param>
    /// <returns>Текст в соответствии с запрошенным текстовым элементом и языком.</returns>
    public string Text(Guid textId, Guid languageId)
    {
      // Any language identifier other than the English one gives Russian. For example,
      // Text(TitleId, EnglishUILanguage.IdValue) returns "Surface Types", and any other language
      // returns "Типы поверхностей".
      var isEnglish = languageId == EnglishUILanguage.IdValue;

      if (textId == TitleId)
        return isEnglish
          ? "Surface Types"
          : "Типы поверхностей";

      if (textId == DeleteSurfaceTooltipId)
        return isEnglish
          ? "Delete this surface type"
          : "Удалить тип поверхности";

      if (textId == DisplayNameId)
        return isEnglish
          ? "Display Name"
          : "Название";

      if (textId == TypeDisplayNameId)
        return isEnglish
          ? "Type the name of a new surface type"
          : "Укажите название нового типа";

      if (textId == KFactorId)
        return isEnglish
          ? "K-factor"
          : "Шероховатость";

      if (textId == KFactorTooltipId)
        return isEnglish
          ? "The friction factor"
          : "Коэффициент шероховатости";
      
      // The identifier named AddId is answered with an import label in both languages, because the
      // text depends on the identifier alone and not on the field's name.
      if (textId == AddId)
        return isEnglish
          ? "Import"
          : "Импорт";

      if (textId == SourceId)
        return isEnglish
          ? "Source"
          : "Источник";

      // The trailing else belongs only to this if. Every branch above returns, so it acts as a
      // plain fallback: any unmatched identifier gets an empty string.
      if (textId == ApplicationAreaId)
        return isEnglish
          ? "Application area"
          : "Область применения";

      else return string.Empty;
    }

  }
}
