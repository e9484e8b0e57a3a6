/*
 * Provides English and Russian labels for the mass-blasting panel, each keyed by a fixed Guid.
 * TextIds lists all 19 ids, and Text maps an id plus a language id to a string. Any language id
 * other than the English one gets the Russian text, and an unknown text id gives an empty string.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;


namespace BRASAREX.AirRequirements
{
  internal class MassBlastingPropsText : IUITextModule
  {
    /// <summary>
    /// VentilationId and PeriodId form the two halves of one label, giving "Ventilation period:" in
    /// English; the Russian wording splits across the same two ids in a different way.
    /// </summary>
    public static readonly Guid VentilationId = new Guid("644a190c-88b9-4160-8657-5bc3ec5754ec");
    public static readonly Guid PeriodId = new Guid("f274bfb9-73b0-4f9f-b2d6-f12924a24778");


    /// <summary>
    /// These two are static but not readonly, unlike the other ids in this class.
    /// </summary>
    public static Guid ReturnAirflowRibsId = new Guid("B4753F1D-B790-4C6C-AABE-B4C1311B5656");
    public static Guid VolumeId = new Guid("44F549E8-AB44-460A-B923-D57A8EBCB003");


    public static readonly Guid ExplosiveId = new Guid("7f9e58c1-9cac-42fb-a004-4ad10049f5db");
    public static readonly Guid MassId = new Guid("55bf0a61-733c-403e-a045-79d665170f9f");
    public static readonly Guid FumesId = new Guid("cc6f11ce-812e-4ff3-ad31-0cd37b94a91c");
    public static readonly Guid MiningMethodId = new Guid("9ff3f862-27eb-44c8-80a5-a3f37e1a3fef");
    public static readonly Guid SublevelCavingId = new Guid("0e1fa64b-c09b-4731-a9af-5118434ff61b");
    public static readonly Guid LevelCavingId = new Guid("b2816e61-fe77-4d51-99ed-60efedc45913");
    public static readonly Guid RoomsId = new Guid("391bff59-df94-4ce8-9844-c589eb9a24d3");
    public static readonly Guid PilarExtractionId = new Guid("e218d623-eae5-437c-8f1e-d1a525b8cf9d");
    public static readonly Guid ContactSurfacesId = new Guid("4b9c3de4-ff49-4111-9d49-83047a9ee4bc");
    public static readonly Guid TopId = new Guid("f23e3670-0103-4583-bc87-26b82a8ceaca");
    public static readonly Guid TopAndOneSideId = new Guid("fac25728-e16a-41da-82cd-4ca19e2eafac");
    public static readonly Guid TopAndSeveralSidesId = new Guid("88666d62-c0cd-4a34-8dba-5159bcb7e470");
    public static readonly Guid DeepBreakingWellsId = new Guid("5ed508ce-39c8-445e-8728-aa68dea9d0a0");
    public static readonly Guid RoomVolumeId = new Guid("f9a1199c-62f1-4e95-91e5-15330c3f7103");
    public static readonly Guid SeveralLevelsId = new Guid("6be03331-987b-42df-97b8-c446a8c7614b");


    /// <summary>
    /// Yields each id declared above exactly once, in declaration order; an id added to the class
    /// must also be added here and to Text.
    /// </summary>
    public IEnumerable<Guid> TextIds
    {
      get
      {
        yield return VentilationId;
        yield return PeriodId;
        yield return ReturnAirflowRibsId;
        yield return VolumeId;
        yield return ExplosiveId;
        yield return MassId;
        yield return FumesId;
        yield return MiningMethodId;
        yield return SublevelCavingId;
        yield return LevelCavingId;
        yield return RoomsId;
        yield return PilarExtractionId;
        yield return ContactSurfacesId;
        yield return TopId;
        yield return TopAndOneSideId;
        yield return TopAndSeveralSidesId;
        yield return DeepBreakingWellsId;
        yield return RoomVolumeId;
        yield return SeveralLevelsId;
      }
    }


    public string Text(Guid textId, Guid languageId)
    {
      // Only the English language id selects English; every other language id, including unknown
      // ones, falls through to Russian.
      var english = languageId == EnglishUILanguage.IdValue;

      if (textId == VentilationId)
        return english ? "Ventilation" : "Время";

      if (textId == PeriodId)
        return english ? "period:" : "проветривания:";

      if (textId == ReturnAirflowRibsId)
        return english ? "Return airflow airways" : "Выработки в сторону исходящей струи";

      if (textId == VolumeId)
        return english ? "Total volume:" : "Общий объем:";

      if (textId == ExplosiveId)
        return english ? "Explosive" : "Взрывчатое вещество";

      if (textId == MassId)
        return english ? "Mass:" : "Масса:";

      if (textId == FumesId)
        return english ? "Fumes:" : "Газовость:";

      if (textId == MiningMethodId)
        return english ? "Mining method:" : "Система разработки:";

      if (textId == SublevelCavingId)
        return english ? "Sublevel caving" : "Подэтажное обрушение";

      if (textId == LevelCavingId)
        return english ? "Level caving" : "Этажное обрушение";

      if (textId == RoomsId)
        return english ? "Rooms" : "Камеры";

      if (textId == PilarExtractionId)
        return english ? "Pillar extraction" : "Погашение пустот";

      if (textId == ContactSurfacesId)
        return english ? "Contact surfaces with broken ore:" : "Контактные поверхности с отбитой рудой:";

      if (textId == TopId)
        return english ? "Top" : "Верхняя";

      if (textId == TopAndOneSideId)
        return english ? "Top and one side" : "Верхняя и одна боковая";

      // The Russian label names two or three sides, while the English one says several.
      if (textId == TopAndSeveralSidesId)
        return english ? "Top and several sides" : "Верхняя и две-три боковых";

      if (textId == DeepBreakingWellsId)
        return english ? "Deep ore breaking wells" : "Отбойка руды глубокими скважинами";

      if (textId == RoomVolumeId)
        return english ? "Room volume:" : "Объем камеры:";

      if (textId == SeveralLevelsId)
        return english ? "More than two levels" : "Число этажей более двух";

      // Reached for any id not matched above.
      return "";
    }
  }
}
