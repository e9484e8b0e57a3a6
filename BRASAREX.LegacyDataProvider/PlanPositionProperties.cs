using System;
using System.Globalization;
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.LegacyDataProvider
{
  internal static class PlanPositionProperties
  {
    /// <summary>
    ///     Идентификатор категории выноски на плане позиции
    /// </summary>
    public static readonly Guid NodeCategoryIdValue = new Guid("27d6c811-c0de-43f2-8759-05748f28de2a");

    /// <summary>
    ///     Наименование выноски на плане позиции
    /// </summary>
    public static string PositionName(this INode node) => node.CustomFields["PlanPosition.Name"];

    /// <summary>
    ///     Задать наименование выноски на плане позиции
    /// </summary>
    public static void SetPositionName(this INode node, string value)
    {
      if (node == null)
        throw new ArgumentNullException("node");

      node.CustomFields["PlanPosition.Name"] = value;
    }

    /// <summary>
    ///     Задать номера сценария для датчика
    /// </summary>
    public static void SetPositionScenarioNumber(this INode node, int? value)
    {
      if (node == null)
        throw new ArgumentNullException("node");

      // A null scenario number is stored as an empty string rather than being left unset.
      node.CustomFields["PlanPosition.ScenarioNumber"] = value.HasValue ? value.Value.ToString(CultureInfo.InvariantCulture) : string.Empty;
    }

    /// <summary>
    ///     Задать описание многофункционального датчика
    /// </summary>
    public static void SetPositionDescription(this INode node, string value)
    {
      if (node == null)
        throw new ArgumentNullException("node");

      node.CustomFields["PlanPosition.Description"] = value;
    }

    /// <summary>
    ///     Задать количество срабатываний для датчика
    /// </summary>
    public static void SetPositionBorderCount(this INode node, int value)
    {
      if (node == null)
        throw new ArgumentNullException("node");

      // The invariant culture keeps stored numbers independent of the user's locale, so a value of
      // 2.5 is always written "2.5" and never "2,5".
      node.CustomFields["PlanPosition.BorderCount"] = value.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    ///     Задать цвет фона выноски на плане позиции 
    /// </summary>
    public static void SetPositionBackgroundColor(this INode node, Color value)
    {
      if (node == null)
        throw new ArgumentNullException("node");

      // Stored as the signed ARGB integer, so opaque colours come out negative. Example: opaque
      // red gives -65536.
      node.CustomFields["PlanPosition.BackgroundColor"] = value.ToArgb().ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    ///     Задать цвет рамки выноски на плане позиции 
    /// </summary>
    public static void SetPositionBorderColor(this INode node, Color value)
    {
      // Unlike the sibling setters, this one has no null check on the node.
      node.CustomFields["PlanPosition.BorderColor"] = value.ToArgb().ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    ///     Задать радиус датчика 
    /// </summary>
    public static void SetPositionRadius(this INode node, double value)
    {
      if (node == null)
        throw new ArgumentNullException("node");

      node.CustomFields["PlanPosition.Radius"] = value.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    ///     Задать ребра схемы
    /// </summary>
    public static void AddPositionRibLink(this INode node, IRib rib, bool withPositionColor)
    {
      if (node == null)
        throw new ArgumentNullException("node");

      if (rib == null)
        throw new ArgumentNullException("rib");

      // Links are appended, never replaced, so calling this twice with the same rib stores a
      // duplicate entry.
      var properties = node.CustomFields["PlanPosition.PositionRibs"] ?? string.Empty;
      if (properties != string.Empty) properties += ";";

      // Each entry is "id#flag" with the flag written as "True" or "False", and entries are joined
      // by ';'. Example: "12#True;15#False".
      properties += string.Format("{0}#{1}", rib.Id, withPositionColor);
      node.CustomFields["PlanPosition.PositionRibs"] = properties;

      // PropertyBag очистим после добавления - иначе не видно
      ((IPropertyBag)node)["PlanPosition.RibLinks"] = null;
    }

    /// <summary>
    ///     Задать ребра выхода схемы
    /// </summary>
    public static void AddPositionEscapeRibLink(this INode node, IRib rib, bool isEmergencyEscape)
    {
      if (node == null)
        throw new ArgumentNullException("node");

      if (rib == null)
        throw new ArgumentNullException("rib");

      // Same append format as the rib links, with the flag marking an emergency exit.
      var properties = node.CustomFields["PlanPosition.PositionEscapeRibs"] ?? string.Empty;
      if (properties != string.Empty) properties += ";";

      properties += string.Format("{0}#{1}", rib.Id, isEmergencyEscape);
      node.CustomFields["PlanPosition.PositionEscapeRibs"] = properties;

      // PropertyBag очистим после добавления - иначе не видно
      ((IPropertyBag)node)["PlanPosition.EscapeRibLinks"] = null;
    }
  }
}
