using System;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.LegacyDataProvider
{
  internal static class NoteProperties
  {
    /// <summary>
    ///     В старых схемах добавляем к символам базовые символы: 3;4;27;11
    ///     В новых схемах они уже есть в неявном виде
    /// </summary>
    public static void PopulateNoteAttachedRibItems(this INode node)
    {
      if (node == null) throw new ArgumentNullException("node");

      // A missing field is treated as an empty list, so the separator is added only when existing
      // items are present.
      var properties = node.CustomFields["Note.AttachedRibItems"] ?? string.Empty;

      // Flags are compared with the exact string "True", so any other casing or value adds
      // nothing. Example: existing "5", both flags set, gives "5;3;4;27;11".
      if (node.CustomFields["Note.HasBasicSymbols"] == "True")
      {
        if (properties != string.Empty) properties += ";";
        properties += "3;4;27";

        if (node.CustomFields["Note.HasAdditionalSymbols"] == "True") properties += ";11";
      }

      node.CustomFields["Note.AttachedRibItems"] = properties;
      // The legacy flags are cleared after merging, so running this again does not append the base
      // symbols twice.
      node.CustomFields["Note.HasBasicSymbols"] = null;
      node.CustomFields["Note.HasAdditionalSymbols"] = null;

      // PropertyBag очистим после добавления - иначе не видно
      ((IPropertyBag)node)["Note.AttachedRibItems"] = null;
    }
  }
}
