/*
 * Supplies two-language labels for pipe and air-duct property screens through the IUITextModule
 * contract. TextIds announces every GUID this module answers for, and Text turns one of those
 * GUIDs plus a language GUID into a display string. The string is English when the language
 * matches EnglishUILanguage.IdValue and Russian otherwise. The public static GUID fields are the
 * shared keys, so adding a label needs a field, a yield in TextIds and a branch in Text.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
  /// <summary>
  /// Holds no instance state; each call works only from its arguments and the static GUID fields,
  /// so one instance can serve any number of lookups.
  /// </summary>
  internal class PipePropsText : IUITextModule
  {
    /// <summary>
    /// Lazily yields the 21 label IDs in field order, and each enumeration starts again from the
    /// first; every ID yielded here has a matching branch in Text.
    /// </summary>
    public IEnumerable<Guid> TextIds
    {
      get
      {
        yield return WaterPipeId;
        yield return AirDuctId;
        yield return PipeTemplateId;
        yield return OutsideDiameterId;
        yield return WallThicknessId;
        yield return MaxWaterVelocityId;
        yield return PipeLengthId;
        yield return TypeId;
        yield return UserDefinedId;
        yield return LengthId;
        yield return HydraulicResistanceId;
        yield return RCalculatedByDiameterId;
        yield return RIsUserDefinedId;
        yield return SpecificResistanceId;
        yield return MinorLossesId;
        yield return CalculatedParamsId;
        yield return WaterFlowId;
        yield return WaterVelocityId;
        yield return DeltaPId;
        yield return ResistanceId;
        yield return ResistanceHydraulicId;
      }
    }

    /// <summary>
    /// Compares textId against each field in turn and returns at the first match, so the number of
    /// checks grows with the label count; for example TypeId passes seven failed checks before its
    /// branch returns.
    /// </summary>
    public string Text(Guid textId, Guid languageId)
    {
      // Only an exact match with EnglishUILanguage.IdValue selects English; any other or unknown
      // language GUID gets the Russian text rather than an error.
      var isEnglish = (languageId == EnglishUILanguage.IdValue);
      if (textId == WaterPipeId)
        return isEnglish ? "Water pipe" : "Водопровод";
      if (textId == AirDuctId)
        return isEnglish ? "Air duct" : "Воздухопровод";
      if (textId == PipeTemplateId)
        return isEnglish ? "Pipe template:" : "Тип водопровода:";
      if (textId == OutsideDiameterId)
        return isEnglish ? "Outside diameter:" : "Внешний диаметр:";
      if (textId == WallThicknessId)
        return isEnglish ? "Wall thickness:" : "Толщина стенок:";
      if (textId == MaxWaterVelocityId)
        return isEnglish ? "Max legal water velocity" : "Макс. допустимая скорость воды";
      if (textId == PipeLengthId)
        return isEnglish ? "Pipe length" : "Длина водопровода";
      if (textId == TypeId)
        return isEnglish ? "Type:" : "Тип:";
      if (textId == UserDefinedId)
        return isEnglish ? "User-defined" : "Задана вручную";
      if (textId == LengthId)
        return isEnglish ? "Length:" : "Длина:";
      if (textId == HydraulicResistanceId)
        return isEnglish ? "Hydraulic resistance:" : "Гидравлическое сопротивление:";
      if (textId == RCalculatedByDiameterId)
        return isEnglish ? "Calculated by pipe diameter" : "Вычисляется по диаметру трубы";
      // Shares its English wording with UserDefinedId but has a different Russian form, so the two
      // IDs are not interchangeable.
      if (textId == RIsUserDefinedId)
        return isEnglish ? "User-defined" : "Задается вручную";
      if (textId == SpecificResistanceId)
        return isEnglish ? "Specific resistance:" : "Удельное сопротивление:";
      if (textId == MinorLossesId)
        return isEnglish ? "Minor losses:" : "Местные сопротивления:";
      if (textId == CalculatedParamsId)
        return isEnglish ? "Calculated Parameters" : "Вычисленные параметры";
      if (textId == WaterFlowId)
        return isEnglish ? "Water flow:" : "Расход воды:";
      if (textId == WaterVelocityId)
        return isEnglish ? "Water velocity:" : "Скорость воды:";
      if (textId == DeltaPId)
        return isEnglish ? "Pressure drop:" : "Перепад давления:";
      if (textId == ResistanceId)
        return isEnglish ? "Resistance:" : "Сопротивление:";
      // Shares the English "Pressure drop:" with DeltaPId and differs only in the Russian wording.
      if (textId == ResistanceHydraulicId)
        return isEnglish ? "Pressure drop:" : "Падение давления:";
      // An unknown ID yields an empty string instead of an exception, so an ID with no branch
      // shows as a blank label.
      return "";
    }

    /// <summary>
    /// Each field is a fixed lookup key read by both TextIds and Text, so callers must pass these
    /// exact values to get the matching label.
    /// </summary>
    public static readonly Guid WaterPipeId = new Guid("e14ae1c4-060b-4eab-b9f3-5b395068c5bd");
    public static readonly Guid AirDuctId = new Guid("47789e3f-8340-4ef4-afb9-6202a7acd5c3");
    public static readonly Guid PipeTemplateId = new Guid("ee74d148-029b-4297-a395-140711d43275");
    public static readonly Guid OutsideDiameterId = new Guid("88012450-9d06-4ce3-b923-360941ede59c");
    public static readonly Guid WallThicknessId = new Guid("b7f484b8-1bcd-413b-9564-08036673a474");
    public static readonly Guid MaxWaterVelocityId = new Guid("d47598a2-5c86-4bec-ae6b-3c48a125c860");
    public static readonly Guid PipeLengthId = new Guid("47cef10d-1c9d-4be4-962f-e935d390b1e4");
    public static readonly Guid TypeId = new Guid("031c27bd-274f-4a28-b389-86189bab17c1");
    public static readonly Guid UserDefinedId = new Guid("39294460-47ad-48f3-a8cb-bddbff55da15");
    public static readonly Guid LengthId = new Guid("815d28da-47cc-4a34-8a9d-99a8793a1470");
    public static readonly Guid HydraulicResistanceId = new Guid("372ec360-a853-4115-9555-636175f9ebf2");
    public static readonly Guid RCalculatedByDiameterId = new Guid("99776c47-414c-4823-874e-33271b597ddc");
    public static readonly Guid RIsUserDefinedId = new Guid("e813ea10-ba8b-48b0-9e9f-b1f874aa9def");
    public static readonly Guid SpecificResistanceId = new Guid("af7532f6-d7bd-4e9f-a9f9-77e61738bc33");
    public static readonly Guid MinorLossesId = new Guid("38298e80-34cc-4a3c-8082-443cfb1e41e6");
    public static readonly Guid CalculatedParamsId = new Guid("5b408f7e-967c-4555-b923-d6c386f10c7e");
    public static readonly Guid WaterFlowId = new Guid("28b5b9e5-e948-4b0d-a764-8ce8a8fe0f66");
    public static readonly Guid WaterVelocityId = new Guid("2d6e5cde-e1e9-4fd4-bdfc-2a0f79b0b767");
    public static readonly Guid DeltaPId = new Guid("0275edd7-1846-4a7a-bae2-d1c9a93b547f");
    public static readonly Guid ResistanceId = new Guid("16676f04-d10e-495b-874b-3fad90ea2ea8");
    public static readonly Guid ResistanceHydraulicId = new Guid("bb22fba9-1e4e-43b2-937c-731fdd148e85");
  }
}
