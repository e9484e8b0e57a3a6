using System;
using System.Globalization;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.GradientLegend
{
  /// <summary>
  /// Методы расширения для получения и установки пользовательских
  /// параметров в Узел.
  /// </summary>
  internal static class NodeProps
  {
    #region Константы

    /// <summary>
    /// Ключ для получения или установки размера шрифта
    /// </summary>
    public const string FontSizeProp = "FontSize";

    /// <summary>
    /// Ключ для получения или установки типа шрифта
    /// </summary>
    public const string FontFamilyProp = "FontFamily";

    /// <summary>
    /// Ключ для получения или установки того, является ли шрифт жирным.
    /// </summary>
    public const string FontIsBoldProp = "FontIsBold";

    /// <summary>
    /// Ключ для получения или установки того, является ли шрифт курсивным.
    /// </summary>
    public const string FontIsItalicProp = "FontIsItalic";

    /// <summary>
    /// Ключ для получения или установки цвета шрифта
    /// </summary>
    public const string FontColorProp = "FontColor";

    #endregion

    #region Методы

    /// <summary>
    /// Возвращает тип шрифта.
    /// </summary>
    public static string FontFamily(this INode node)
    {
      if (node == null)
      {
        throw new ArgumentNullException(nameof(node));
      }

      // A null or empty stored value falls back to the default family name.
      var propStr = node.CustomFields[FontFamilyProp];

      return !string.IsNullOrEmpty(propStr) ? propStr : "GOST Type A";
    }

    /// <summary>
    /// Устанавливает тип шрифта.
    /// </summary>
    public static void SetFontFamily(this INode node, string fontFamily)
    {
      if (node == null)
      {
        throw new ArgumentNullException(nameof(node));
      }

      if (fontFamily == null)
      {
        throw new ArgumentNullException(nameof(fontFamily));
      }

      // The name is stored trimmed, so a name of spaces becomes empty and reads back as the
      // default family.
      node.CustomFields[FontFamilyProp] = fontFamily.Trim();
    }

    /// <summary>
    /// Возвращает размер шрифта.
    /// </summary>
    public static double FontSize(this INode node)
    {
      if (node == null)
      {
        throw new ArgumentNullException(nameof(node));
      }

      var propStr = node.CustomFields[FontSizeProp];

      // Stored with the invariant culture, so the value reads back the same under any UI culture.
      // Text that is not a number makes Parse throw. The default is 3 mm converted to pixels.
      return !string.IsNullOrEmpty(propStr)
               ? double.Parse(propStr, CultureInfo.InvariantCulture)
               : Conversions.FromMmToPixel(3.0);
    }

    /// <summary>
    /// Устанавливает размер шрифта в пикселях.
    /// </summary>
    public static void SetFontSize(this INode node, double fontSize)
    {
      if (node == null)
      {
        throw new ArgumentNullException(nameof(node));
      }

      // Zero and negative sizes are ignored without error, and the stored size stays as it was.
      if (fontSize <= 0)
      {
        return;  // отрицательное число нам не нужно
      }

      node.CustomFields[FontSizeProp] = fontSize.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Возвращает, является ли шрифт жирным.
    /// </summary>
    public static bool FontIsBold(this INode node)
    {
      if (node == null)
      {
        throw new ArgumentNullException(nameof(node));
      }

      // Only the exact text "True", as written by bool.ToString in the setter, reads as bold; a
      // missing or other value reads as false.
      return node.CustomFields[FontIsBoldProp] == "True";
    }

    /// <summary>
    /// Устанавливает свойство, отвечающее за то, является ли шрифт жирным.
    /// </summary>
    public static void SetFontIsBold(this INode node, bool fontIsBold)
    {
      if (node == null)
      {
        throw new ArgumentNullException(nameof(node));
      }

      node.CustomFields[FontIsBoldProp] = fontIsBold.ToString();
    }

    /// <summary>
    /// Возвращает, является ли шрифт курсивным.
    /// </summary>
    public static bool FontIsItalic(this INode node)
    {
      if (node == null)
      {
        throw new ArgumentNullException(nameof(node));
      }

      return node.CustomFields[FontIsItalicProp] == "True";
    }

    /// <summary>
    /// Устанавливает свойство, отвечающее за то, является ли шрифт курсивным.
    /// </summary>
    public static void SetFontIsItalic(this INode node, bool fontIsItalic)
    {
      if (node == null)
      {
        throw new ArgumentNullException(nameof(node));
      }

      node.CustomFields[FontIsItalicProp] = fontIsItalic.ToString();
    }

    /// <summary>
    /// Возвращает цвет шрифта.
    /// </summary>
    public static Color FontColor(this INode node)
    {
      if (node == null)
      {
        throw new ArgumentNullException(nameof(node));
      }

      var propStr = node.CustomFields[FontColorProp];

      // The colour is stored as a decimal signed ARGB integer, and black is the default. Text that
      // is not a number makes Parse throw.
      return !string.IsNullOrEmpty(propStr)
               ? int.Parse(propStr, CultureInfo.InvariantCulture).FromArgb()
               : Colors.Black;
    }

    /// <summary>
    /// Устанавливает свойство, отвечающее за цвет шрифта.
    /// </summary>
    public static void SetFontColor(this INode node, Color fontColor)
    {
      if (node == null)
      {
        throw new ArgumentNullException(nameof(node));
      }

      // Written with the invariant culture to match the invariant int.Parse in FontColor.
      node.CustomFields[FontColorProp] = fontColor.ToArgb().ToString(CultureInfo.InvariantCulture);
    }

    #endregion
  }
}
