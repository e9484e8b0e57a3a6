/*
 * Supplies the English and Russian labels for the miner properties UI, each keyed by a fixed Guid.
 * TextIds yields all 21 ids in declaration order. Text matches the requested id against a chain of
 * comparisons and picks the English string only when the language id equals
 * EnglishUILanguage.IdValue. Any other language id gets the Russian string. An id that matches
 * none of the comparisons returns an empty string.
 */
namespace BRASAREX.AirRequirements
{
   using System;
   using System.Collections.Generic;
   using BRASAREX.WelmeRen.Common;

   /// <summary>
   /// Класс для представления строк приложения с привязкой
   /// к языку пользователя
   /// </summary>
   internal class CyrerixMinerPropsText : IUITextModule
   {
      /// <summary>
      /// These are the labels for the model and gas-content section. Known1Id and Known2Id map to
      /// the same word, and they differ only by a trailing colon.
      /// </summary>
      public static readonly Guid ModelId = new Guid("83c6c926-9749-4305-bdbb-6eae85d2f376");
      public static readonly Guid RelativeCH4ContentId = new Guid("9a5aaabd-a1d3-4c1b-b781-66e721448e2a");
      public static readonly Guid Known1Id = new Guid("81683b12-1f43-4977-b6c2-821f0d580cce");
      public static readonly Guid Known2Id = new Guid("8dcbc3c9-ccdb-45f8-9916-d7e99b35597f");

      /// <summary>
      /// These are the labels for the layer section, which covers intake air, methane, temperature,
      /// depth and dust.
      /// </summary>
      public static readonly Guid LayerId = new Guid("ed61cb52-cf26-46b1-9ac1-1ad8b2750e8b");
      public static readonly Guid IntakeAirflowId = new Guid("5d5eee9c-5b34-4214-9e1c-b5ee702a1aac");
      public static readonly Guid MethaneId = new Guid("c0f250ed-7d6f-4ec9-8d8b-63706c01a94e");
      public static readonly Guid TemperatureId = new Guid("0de20c24-efb7-4681-9a4c-f30ed409adc2");
      public static readonly Guid DepthId = new Guid("9c50f9f2-3258-46a1-bba8-798ab036cf5d");
      public static readonly Guid DustId = new Guid("3bda8e09-aad7-41f4-a252-4bf5700e4ba8");
      public static readonly Guid DustCollectorsId = new Guid("ee2cbc32-7bde-4d74-b132-e37ffc3c324d");
      public static readonly Guid MaxConcentrationId = new Guid("c0ade3bc-7a1b-41f7-b05a-abd8bcc21e57");

      /// <summary>
      /// These are the labels for the longwall and airway sections.
      /// </summary>
      public static readonly Guid LongwallId = new Guid("75cad448-8e5e-4172-9eb1-9dde5309a847");
      public static readonly Guid MinerHeightId = new Guid("fe34ae8a-63ef-4493-9792-2efd66447acf");
      public static readonly Guid LongwallWidthId = new Guid("ff27cddd-2722-4184-86e9-b50410bc871b");
      public static readonly Guid SupportId = new Guid("3b043708-377b-49d1-a020-fc4269af94da");
      public static readonly Guid ConveyorId = new Guid("f33d14be-70a0-4a2a-a9ce-6655b3dcee24");
      public static readonly Guid AirwayId = new Guid("811c5412-f9b7-4390-bae5-1b46d9fcf526");
      public static readonly Guid CrossSectionId = new Guid("eb732468-5ba9-472d-8b9e-774611d46afe");
      public static readonly Guid BlindHeadingId = new Guid("047813fd-79a6-4169-94fe-6f524234edd9");
      public static readonly Guid VentilationId = new Guid("448f8909-3fa6-4b6f-95a7-c9f08801acae");

      /// <summary>
      /// This list and the comparisons in Text must stay in step. An id yielded here but not
      /// handled in Text resolves to an empty string, and a handled id missing here is not listed.
      /// </summary>
      public IEnumerable<Guid> TextIds
      {
         get
         {
            yield return ModelId;
            yield return RelativeCH4ContentId;
            yield return Known1Id;
            yield return Known2Id;
            yield return LayerId;
            yield return IntakeAirflowId;
            yield return MethaneId;
            yield return TemperatureId;
            yield return DepthId;
            yield return DustId;
            yield return DustCollectorsId;
            yield return MaxConcentrationId;
            yield return LongwallId;
            yield return MinerHeightId;
            yield return LongwallWidthId;
            yield return SupportId;
            yield return ConveyorId;
            yield return AirwayId;
            yield return CrossSectionId;
            yield return BlindHeadingId;
            yield return VentilationId;
         }
      }

      public string Text(Guid textId, Guid languageId)
      {
         // Only the exact English language id selects English, so an unknown or unexpected
         // language id falls back to Russian.
         var isEnglish = languageId == EnglishUILanguage.IdValue;

         // The order of checks has no effect on the result because every id is distinct. For
         // example, Text(DustId, EnglishUILanguage.IdValue) returns "Dust", and any other language
         // id returns "Пыль".
         if (textId == ModelId)
            return isEnglish ? "Model:" : "Модель:";
         if (textId == RelativeCH4ContentId)
            return isEnglish ? "Relative gas content" : "Относительная газообильность";
         if (textId == Known1Id)
            return isEnglish ? "Known:" : "Известна:";
         if (textId == Known2Id)
            return isEnglish ? "Known" : "Известна";

         if (textId == LayerId)
            return isEnglish ? "Layer:" : "Пласт:";
         if (textId == IntakeAirflowId)
            return isEnglish ? "Intake airflow" : "Входящий воздух";
         if (textId == MethaneId)
            return isEnglish ? "Methane:" : "Метан:";
         if (textId == TemperatureId)
            return isEnglish ? "Temperature:" : "Температура:";
         if (textId == DepthId)
            return isEnglish ? "Depth:" : "Глубина:";
         if (textId == DustId)
            return isEnglish ? "Dust" : "Пыль";
         if (textId == DustCollectorsId)
            return isEnglish ? "Collectors:" : "Зоны всасывания:";
         if (textId == MaxConcentrationId)
            return isEnglish ? "Max content:" : "Макс. концентрация:";

         if (textId == LongwallId)
            return isEnglish ? "Longwall:" : "Лава:";
         if (textId == MinerHeightId)
            return isEnglish ? "Miner height" : "Вынимаемая мощность пласта";
         if (textId == LongwallWidthId)
            return isEnglish ? "Longwall width" : "Ширина призабойной части";
         if (textId == SupportId)
            return isEnglish ? "Support:" : "Крепь:";
         if (textId == ConveyorId)
            return isEnglish ? "Conveyor:" : "Конвейер:";
         if (textId == AirwayId)
            return isEnglish ? "Airway" : "Выработка";
         if (textId == CrossSectionId)
            return isEnglish ? "Cross-section:" : "Сечение:";
         if (textId == BlindHeadingId)
            return isEnglish ? "Blind heading:" : "Тупиковая:";
         if (textId == VentilationId)
            return isEnglish ? "Ventilation:" : "Проветривание:";

         // An unmatched id returns an empty string. It does not return null or throw, so callers
         // get a blank label.
         return "";
      }
   }
}
