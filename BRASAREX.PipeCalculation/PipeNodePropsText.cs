/*
 * Supplies the bilingual captions for pipe-node properties. Each static Guid names one caption,
 * TextIds enumerates those ids for the IUITextModule contract, and Text maps an id plus a UI
 * language id to either the English or the Russian string. The two members must stay in step: an
 * id yielded by TextIds but missing from Text is always answered with an empty string, and an id
 * handled in Text but not yielded is never listed. Nothing is kept beyond the id fields, so calls
 * may come in any order.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.PipeCalculation
{
  /// <summary>
  /// Pairs an id list with a lookup, and both members read only the static id fields below.
  /// </summary>
  internal class PipeNodePropsText : IUITextModule
  {
    /// <summary>
    /// The first six ids are plain static fields, unlike the readonly ones further down. Text
    /// compares against whatever value they hold at call time, so reassigning one changes which
    /// caption it matches.
    /// </summary>
    public static Guid NodeTypeId = new Guid("506ca314-7751-4588-800e-a920bcc81cf1");
    public static Guid PipeJointId = new Guid("1ad97022-dad2-44ec-b506-c81a42d1e81f");
    public static Guid WaterTankId = new Guid("cc25d4c0-4016-4316-af5d-38b0905317e2");
    public static Guid WaterConsumerId = new Guid("3e0e9667-e9ff-4d37-a4d9-f06e5e07fd1d");
    public static Guid FlowDemandId = new Guid("ea72ed33-23b6-436a-8054-7caaddcfb625");
    public static Guid TurnedOnId = new Guid("598a58a5-bf22-4976-837d-8e8d0d2102c4");

    /// <summary>
    /// Several of these ids differ only in their final digit, so each must stay distinct. If two
    /// became equal, Text would return the caption of whichever branch it checks first.
    /// </summary>
    public static readonly Guid CalculatedParamsId = new Guid("becc461f-4929-4e18-a99e-255979f5403b");
    public static readonly Guid WaterPressureId = new Guid("daa41a11-0e99-4fbd-b361-e1d135502050");
    public static readonly Guid WaterBalanceId = new Guid("0a5c9fbf-0840-4e42-b8f0-a2b864a6e040");
    public static readonly Guid NodeResistId = new Guid("0a5c9fbf-0840-4e42-b8f0-a2b864a6e042");
    public static readonly Guid DesignDataResistanceId = new Guid("0a5c9fbf-0840-4e42-b8f0-a2b864a6e044");
    public static readonly Guid ByHandResistanceId = new Guid("0a5c9fbf-0840-4e42-b8f0-a2b864a6e045");
    public static readonly Guid NodeSpecificResistTitleId = new Guid("0a5c9fbf-0840-4e42-b8f0-a2b864a6e046");
    /// <summary>
    /// Declared ahead of NodeLocalResistTitleId, yet it is yielded after it in TextIds and checked
    /// after it in Text.
    /// </summary>
    public static readonly Guid OutletHoleDiameterTitleId = new Guid("277e26e6-05d5-4c3c-ac5b-4000dc90c8f2");


    public static readonly Guid NodeLocalResistTitleId = new Guid("0a5c9fbf-0840-4e42-b8f0-a2b864a6e047");
    public static readonly Guid DataMethodId = new Guid("0c774468-c6ee-4b75-9594-46dbfd144d19");
    public static readonly Guid ResistanceCalcId = new Guid("26107c46-f40a-4e5c-8cc8-3c2cf266eb82");
    public static readonly Guid NodeDescriptionId = new Guid("50a63b2e-58bd-4597-b85f-295336407ee2");
    public static readonly Guid ConsumerTypeId = new Guid("560edc52-6420-4d5d-ad08-982cc3296d70");
    public static readonly Guid FireValveId = new Guid("3b27f46e-eada-40dd-98e9-c1374c8a9da3");
    public static readonly Guid ConventionalSignId = new Guid("a6be1fda-fa33-41c8-b753-149feb684a02");

    /// <summary>
    /// Lazily yields the 21 caption ids, one for each branch in Text. Each enumeration starts
    /// afresh, so callers may iterate it more than once.
    /// </summary>
    public IEnumerable<Guid> TextIds
    {
      get
      {
        yield return NodeTypeId;
        yield return PipeJointId;
        yield return WaterTankId;
        yield return WaterConsumerId;
        yield return FlowDemandId;
        yield return TurnedOnId;
        yield return CalculatedParamsId;
        yield return WaterPressureId;
        yield return WaterBalanceId;
        yield return NodeResistId;
        yield return DesignDataResistanceId;
        yield return ByHandResistanceId;
        yield return NodeSpecificResistTitleId;
        yield return NodeLocalResistTitleId;
        yield return OutletHoleDiameterTitleId;
        yield return DataMethodId;
        yield return ResistanceCalcId;
        yield return NodeDescriptionId;
        yield return ConsumerTypeId;
        yield return FireValveId;
        yield return ConventionalSignId;
      }
    }

    /// <summary>
    /// Tests textId against each id in turn, and the first equal one decides the branch. Inside
    /// that branch the language flag picks the string.
    /// </summary>
    public string Text(Guid textId, Guid languageId)
    {
      // Only the English language id selects English. Any other language id gets the Russian text,
      // so a third UI language would see Russian captions.
      var eng = languageId == BRASAREX.WelmeRen.Common.EnglishUILanguage.IdValue;
      if (textId == NodeTypeId)
      {
        if (!eng)
          return "Тип узла:";
        return "Node type:";
      }
      if (textId == PipeJointId)
      {
        if (!eng)
          return "Соединение труб";
        return "Pipe joint";
      }
      if (textId == WaterTankId)
      {
        if (!eng)
          return "Резервуар с водой";
        return "Water tank";
      }
      if (textId == WaterConsumerId)
      {
        if (!eng)
          return "Потребитель воды";
        return "Water consumer";
      }
      if (textId == FlowDemandId)
      {
        if (!eng)
          return "Требуемый расход:";
        return "Flow demand:";
      }
      if (textId == TurnedOnId)
      {
        if (!eng)
          return "Включен:";
        return "Turned on:";
      }
      if (textId == CalculatedParamsId)
      {
        if (!eng)
          return "Вычисленные параметры";
        return "Calculated Parameters";
      }
      if (textId == WaterPressureId)
      {
        if (!eng)
          return "Давление воды:";
        return "Water pressure:";
      }
      if (textId == WaterBalanceId)
      {
        if (!eng)
          return "Баланс расходов:";
        return "Water balance:";
      }
      if (textId == NodeResistId)
      {
        if (!eng)
          return "Гидравлическое сопротивление";
        return "Hydraulic Resistance";
      }
      if (textId == DesignDataResistanceId)
      {
        if (!eng)
          return "Вычисляется проектными данными";
        return "By design";
      }
      if (textId == ByHandResistanceId)
      {
        if (!eng)
          return "Задается вручную";
        return "User-defined";
      }
      if (textId == NodeSpecificResistTitleId)
      {
        if (!eng)
          return "Удельное сопротивление:";
        return "Specific resistance:";
      }
      if (textId == NodeLocalResistTitleId)
      {
        if (!eng)
          return "Местные сопротивления:";
        return "Minor losses:";
      }
      if (textId == OutletHoleDiameterTitleId)
      {
        if (!eng)
          return "Диаметр выходного отверстия:";
        return "Diameter of the outlet hole:";
      }
      if (textId == DataMethodId)
      {
        if (!eng)
          return "Задается:";
        return "Defined:";
      }
      if (textId == ResistanceCalcId)
      {
        if (!eng)
          return "Сопротивление:";
        return "Resistance:";
      }
      if (textId == NodeDescriptionId)
      {
        if (!eng)
          return "Описание узла:";
        return "Node description:";
      }
      if (textId == ConsumerTypeId)
      {
        if (!eng)
          return "Тип потребителя:";
        return "Consumer type:";
      }
      if (textId == FireValveId) {
        if (!eng)
          return "Кран пожарный";
        return "Fire valve";
      }
      if (textId == ConventionalSignId) {
        if (!eng)
          return "Условный знак";
        return "Conventional sign";

      }

      // An id that matches none of the branches gets an empty string rather than an exception,
      // whatever the language.
      return "";
    }
  }
}
