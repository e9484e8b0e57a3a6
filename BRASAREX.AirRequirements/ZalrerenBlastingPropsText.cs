/*
 * Supplies the fixed English and Russian captions for a blasting and ventilation input form
 * through the IUITextModule contract. TextIds lists the 24 Guid keys, and Text turns a key plus a
 * language id into its caption. The keys are static readonly fields, so each enumeration and each
 * lookup compare against the same values. Every key that TextIds yields has a branch in Text, so
 * none of them resolves to the empty fallback.
 */
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
  internal class ZalrerenBlastingPropsText : IUITextModule
  {
    /// <summary>
    /// An iterator, so the sequence is rebuilt lazily on each enumeration. It yields all 24 key
    /// fields exactly once, in an order unlike the one Text tests them in.
    /// </summary>
    public IEnumerable<System.Guid> TextIds
    {
      get
      {
        // The Guid fields are static readonly and set by the type initializer before any member of
        // the class is used, so the values yielded here are never default Guids.
        yield return HeightId;
        yield return ConstructionId;
        yield return UsualMethodId;
        yield return DrillingRigId;
        yield return ExplosiveId;
        yield return MassId;
        yield return VentilationId;
        yield return PeriodId;
        yield return BlastingTypeId;
        yield return HorizontalStopeId;
        yield return RaiseId;
        yield return CameraId;
        yield return ThroughAirwayId;
        yield return AirwayId;
        yield return LengthId;
        yield return CrossSectionId;
        yield return WaterContentId;
        yield return FanDuctId;
        yield return DiameterId;
        yield return LeakageId;
        yield return VolumeId;
        yield return CrossSectionTypeId;
        yield return DuctLagId;
        yield return TimeId;
      }
    }

    /// <summary>
    /// Resolves a caption with a linear chain of equality tests. No two keys are equal, so the
    /// order of the tests does not change the result, and a lookup takes at most 24 comparisons.
    /// For example, Text(MassId, EnglishUILanguage.IdValue) returns "Mass:", while MassId with any
    /// other language id returns "Масса:".
    /// </summary>
    public string Text(System.Guid textId, System.Guid languageId)
    {
      // Only the English language id selects English. Every other language id, including one this
      // module never expects, falls through to the Russian text rather than to the empty result.
      bool isEnglish = languageId == EnglishUILanguage.IdValue;
      if (textId == ExplosiveId)
          return isEnglish ? "Explosive" : "Взрывчатое вещество";
      if (textId == MassId)
          return isEnglish ? "Mass:" : "Масса:";
      if (textId == VentilationId)
          return isEnglish ? "Ventilation" : "Проветривание";
      if (textId == PeriodId)
          return isEnglish ? "Period:" : "Время:";
      if (textId == BlastingTypeId)
          return isEnglish ? "Blasting type:" : "Тип взрывных работ:";
      if (textId == HorizontalStopeId)
          return isEnglish ? "Horizontal stope" : "Тупиковая выработка в проходке";
      if (textId == RaiseId)
          return isEnglish ? "Raise" : "Восстающая выработка";
      if (textId == ThroughAirwayId)
          return isEnglish ? "Through airway" : "Дробление негабаритов";
      if (textId == CameraId)
          return isEnglish ? "Room mining" : "Камерная или слоевая система разработки";
      if (textId == AirwayId)
          return isEnglish ? "Airway" : "Выработка";
      if (textId == LengthId)
          return isEnglish ? "Length:" : "Длина:";
      if (textId == CrossSectionId)
          return isEnglish ? "Cross-section:" : "Сечение:";
      if (textId == WaterContentId)
          return isEnglish ? "Water content:" : "Обводненность:";
      if (textId == FanDuctId)
          return isEnglish ? "Fan duct" : "Воздуховод";
      if (textId == DiameterId)
          return isEnglish ? "Diameter:" : "Диаметр:";
      if (textId == LeakageId)
          return isEnglish ? "Leakage:" : "Утечки:";
      if (textId == HeightId)
          return isEnglish ? "Height:" : "Высота:";
      if (textId == ConstructionId)
          return isEnglish ? "Construction:" : "Проходка:";
      if (textId == UsualMethodId)
          return isEnglish ? "Usual method" : "Обычный способ";
      if (textId == DrillingRigId)
          return isEnglish ? "Drilling rig" : "КПВ-1м";
      if (textId == VolumeId)
          return isEnglish ? "Volume:" : "Объем:";
      if (textId == CrossSectionTypeId)
          return isEnglish ? "Section type:" : "Тип сечения:";
      if (textId == DuctLagId)
          return isEnglish ? "Lag:" : "Отставание:";
      // The Russian caption is the same as PeriodId's, so only the Guid, not the displayed text,
      // tells these two entries apart.
      if (textId == TimeId)
          return isEnglish ? "Time:" : "Время:";

      // Reached only for an id that is not one of the 24 keys above. It yields an empty caption
      // instead of throwing, whatever the language.
      return "";
    }

    /// <summary>
    /// Each key is parsed from its literal once, when the type initializes. Text compares against
    /// these same field values, so a key changed here changes what both Text and TextIds use, and
    /// any caller still passing the previous Guid gets the empty caption.
    /// </summary>
    public static readonly System.Guid ExplosiveId = new System.Guid("c847e06f-49f9-4e4c-9be4-36001a00fddd");
    public static readonly System.Guid MassId = new System.Guid("66dccda9-369e-4afa-8b36-8d324479c17a");
    public static readonly System.Guid VentilationId = new System.Guid("85ba6c0d-48fb-435a-b1bc-83e764b8f0bc");
    public static readonly System.Guid PeriodId = new System.Guid("81931af6-b930-45d5-ba6e-326b2596f936");
    public static readonly System.Guid BlastingTypeId = new System.Guid("adfaf73a-3fd0-4e30-bdab-52e006a44738");
    public static readonly System.Guid HorizontalStopeId = new System.Guid("0ce2a145-6f55-4ff1-b0ab-8eff58e6d1b1");
    public static readonly System.Guid RaiseId = new System.Guid("8a256f5e-4f02-4c15-88ef-934f0945a72a");
    public static readonly System.Guid ThroughAirwayId = new System.Guid("efbd392c-dc48-40ec-ac04-330ddd0940e1");
    public static readonly System.Guid CameraId = new System.Guid("ddd69365-818f-4fc6-9dec-ed3014d33646");
    public static readonly System.Guid AirwayId = new System.Guid("024c948f-0185-40f6-b1e2-63115949db34");
    public static readonly System.Guid LengthId = new System.Guid("ae3b3ef5-939f-4d7e-afea-aabac1e2a4ea");
    public static readonly System.Guid CrossSectionId = new System.Guid("ec843a03-f839-4029-8a05-aa9f290e4838");
    public static readonly System.Guid WaterContentId = new System.Guid("27a90deb-1a73-4b5e-9d86-ebec4e07e425");
    public static readonly System.Guid FanDuctId = new System.Guid("e075ef32-0232-4622-9966-536a5003c6b5");
    public static readonly System.Guid DiameterId = new System.Guid("abc1ce3b-0788-43e5-a1c2-744777434284");
    public static readonly System.Guid LeakageId = new System.Guid("87186dea-e615-451e-b0a5-2e4212c86c93");
    public static readonly System.Guid HeightId = new System.Guid("8735fe78-dc04-42df-a93d-d93862e6228a");
    public static readonly System.Guid ConstructionId = new System.Guid("2e5f710c-e413-4b17-a298-6a96f1135488");
    public static readonly System.Guid UsualMethodId = new System.Guid("8282e0ce-5b9e-4deb-b551-e05d5751b7b5");
    public static readonly System.Guid DrillingRigId = new System.Guid("15f10bee-ad26-4188-bdc3-42a12d1fd498");
    public static readonly System.Guid VolumeId = new System.Guid("0db882e1-b038-41f2-bb89-af64882d94d0");
    public static readonly System.Guid CrossSectionTypeId = new System.Guid("edbc5846-875c-4d63-89e3-bd5da15e5661");
    public static readonly System.Guid DuctLagId = new System.Guid("f6ba8225-6cdb-4d94-99ad-0a75d749fe83");
    public static readonly System.Guid TimeId = new System.Guid("c964b094-5d68-4a8c-a1c3-824fb9df5f43");
  }
}
