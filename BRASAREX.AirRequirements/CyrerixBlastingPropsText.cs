using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.AirRequirements
{
  /// <summary>
  /// Cyrerix blasting properties text module.
  /// </summary>
  internal class CyrerixBlastingPropsText : IUITextModule
  {
    /// <summary>
    /// "Ventilation period" text ID.
    /// </summary>
    public static readonly Guid VentilationId = new Guid("ff001096-81a3-471f-b1e6-3040b7f1b8ef");

    /// <summary>
    /// "Explosive" text ID.
    /// </summary>
    public static readonly Guid ExplosiveId = new Guid("c26b2144-e21d-4806-be28-09941d4f46b1");

    /// <summary>
    /// "Exploded rock mass" text ID.
    /// </summary>
    public static readonly Guid ExplodedRockMassId = new Guid("b4301e88-8808-46a7-81bf-933e8902b329");

    /// <summary>
    /// "Volume" text ID.
    /// </summary>
    public static readonly Guid VolumeId = new Guid("b8f4ba92-1009-4239-a208-0036b02f3c9f");

    /// <summary>
    /// "Airway" text ID.
    /// </summary>
    public static readonly Guid AirwayId = new Guid("a9680a74-84c8-40c3-b580-e2319a0ae995");

    /// <summary>
    /// "Layer" text ID.
    /// </summary>
    public static readonly Guid LayerId = new Guid("81372974-db7f-4e4f-8848-2510960d5413");

    /// <summary>
    /// "Blind heading" text ID.
    /// </summary>
    public static readonly Guid BlindHeadingId = new Guid("ee9d3690-291e-4d86-9738-5ad8e9d70e7e");

    /// <summary>
    /// "Ore breaking" text ID.
    /// </summary>
    public static readonly Guid OreBreakingId = new Guid("152f926b-15d1-4620-8d00-965394c53e9f");

    /// <summary>
    /// "Fan-shaped" text ID.
    /// </summary>
    public static readonly Guid FanShapedId = new Guid("21b33b3d-7576-43a7-86cc-4ba6946e7ebb");

    /// <summary>
    /// "Small blastholes" text ID.
    /// </summary>
    public static readonly Guid SmallBlastholesId = new Guid("bea53180-4107-45c4-a2a1-879ccb377ca8");

    /// <summary>
    /// "Area of cross-section" text ID.
    /// </summary>
    public static readonly Guid CrossAreaId = new Guid("c2720ee5-4108-421c-ba51-fb0383a5c270");

    /// <summary>
    /// The "Width" text ID.
    /// </summary>
    public static readonly Guid WidthId = new Guid("7693a9ba-eef9-48e8-9d66-aec2adbefc38");
 /// <summary>
    /// The "Height" text ID.
    /// </summary>
    public static readonly Guid HeightId = new Guid("07605658-a312-4fb6-945b-079e4a9b9125");
 /// <summary>
    /// The "Length" text ID.
    /// </summary>
    public static readonly Guid LengthId = new Guid("1edae4a4-9502-4d92-9288-dfb6144e36e5");


    /// <summary>
    /// Получить список текстовых идентификаторов, поддерживаемых для переводов
    /// </summary>
    public IEnumerable<Guid> TextIds
    {
      get
      {
        yield return VentilationId;
        yield return ExplosiveId;
        yield return ExplodedRockMassId;
        yield return VolumeId;
        yield return AirwayId;
        yield return LayerId;
        yield return BlindHeadingId;
        yield return OreBreakingId;
        yield return FanShapedId;
        yield return SmallBlastholesId;
        yield return CrossAreaId;
        yield return WidthId;
        yield return HeightId;
        yield return LengthId;
      }
    }

    /// <summary>
    /// Получить перевод текста
    /// </summary>
    /// <param name="textId"> The unique text identifier. </param>
    /// <param name="languageId"> Вариант языка </param>
    public string Text(Guid textId, Guid languageId)
    {
      // Any language other than English falls back to Russian.
      var english = languageId == EnglishUILanguage.IdValue;

      if (textId == VentilationId) return english ? "Ventilation:" : "Проветривание:";
      if (textId == ExplosiveId) return english ? "Explosive:" : "Взрывчатка:";
      if (textId == ExplodedRockMassId) return english ? "Exploded rock mass" : "Взрываемая горная масса";
      if (textId == VolumeId) return english ? "Volume:" : "Объем:";
      if (textId == AirwayId) return english ? "Airway" : "Выработка";
      if (textId == LayerId) return english ? "Layer:" : "Пласт:";
      if (textId == BlindHeadingId) return english ? "Blind heading:" : "Тупиковая:";
      if (textId == OreBreakingId) return english ? "Ore breaking:" : "Отбойка руды:";
      if (textId == FanShapedId) return english ? "Fan-shaped" : "Веерная";
      if (textId == SmallBlastholesId) return english ? "Small blastholes" : "Мелкошпуровая";
      if (textId == CrossAreaId) return english ? "Cross-area:" : "Сечение:";
      if (textId == WidthId) return english ? "Width:" : "Ширина:";
      if (textId == HeightId) return english ? "Height:" : "Высота:";
      if (textId == LengthId) return english ? "Length:" : "Длина:";

      // An unknown text id yields an empty string rather than an error.
      return "";
    }
  }
}
