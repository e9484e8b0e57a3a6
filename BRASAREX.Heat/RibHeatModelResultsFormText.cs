/*
 * Maps seven Guid ids to English or Russian captions for heat model results: air and rock
 * temperature, humidity, gas concentration, air quantity, model time and airway surface. TextIds
 * lists exactly those seven, and Text answers any other id with an empty string.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
  internal class RibHeatModelResultsFormText : IUITextModule
  {
    public static readonly Guid AirTemperatureId = new Guid("7ca415dd-7534-4809-a063-35d32b48d607");
    public static readonly Guid RockTemperatureId = new Guid("bfb7c1f8-1d60-41f9-aa02-61a2a7af3243");
    public static readonly Guid RelativeHumidityId = new Guid("36623cfc-57d4-40cd-af1b-9d50365af4c8");
    public static readonly Guid GasConcentrationId = new Guid("17a81e0d-5db6-4f48-914f-c8b5d370926c");
    public static readonly Guid AirflowQuantityId = new Guid("ae08bd16-5ba6-4045-b968-4b14a80fbf50");
    public static readonly Guid ModelTimeId = new Guid("995af8bb-c717-49c9-b22b-9bd0e7e15cdb");
    public static readonly Guid AirwaySurfaceId = new Guid("0ecbc194-15bd-4238-ba71-5fd7cb2ae4eb");

    public IEnumerable<Guid> TextIds
    {
      get
      {
        yield return AirTemperatureId;
        yield return RockTemperatureId;
        yield return RelativeHumidityId;
        yield return GasConcentrationId;
        yield return AirflowQuantityId;
        yield return ModelTimeId;
        yield return AirwaySurfaceId;
      }
    }

    public string Text(Guid textId, Guid languageId)
    {
      // Only the English language id selects English; every other id gets Russian.
      bool isRus = languageId != EnglishUILanguage.IdValue;

      if (textId == AirTemperatureId)
        return isRus ? "Температура воздуха" : "Air Temperature";
      if (textId == RockTemperatureId)
        return isRus ? "Температура породы" : "Rock Temperature";
      if (textId == RelativeHumidityId)
        return isRus ? "Влажность воздуха" : "Relative Humidity";
      if (textId == GasConcentrationId)
        return isRus ? "Концентрация газа" : "Gas Concentration";
      if (textId == AirflowQuantityId)
        return isRus ? "Расход воздуха" : "Air Quantity";
      // The unit is part of the caption, so model time is labelled in minutes in both languages.
      if (textId == ModelTimeId)
        return isRus ? "Модельное время, мин" : "Model Time, min";
      // The triangle marks belong to the string itself in both languages.
      if (textId == AirwaySurfaceId)
        return isRus ? "▾ Поверхность выработки ▾" : "▾ Airway Surface ▾";

      return "";
    }
  }
}
