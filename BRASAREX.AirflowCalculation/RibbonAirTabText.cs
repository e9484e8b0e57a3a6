/*
 * Supplies the English and Russian captions and tooltips for the ventilation ribbon tab through
 * the IUITextModule contract. TextIds announces which text identifiers this module answers for.
 * Text maps an identifier and a language identifier to a string by comparing the identifier with
 * the static Guid fields one by one. Both members read the same eighteen fields, so a new caption
 * needs a field, a yield in TextIds and a branch in Text. The class keeps no instance state, so
 * its members can be called in any order.
 */
using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
  /// <summary>
  /// Предоставляет текст для использования во вкладке вентиляционных объектов ленты.
  /// </summary>
  internal class RibbonAirTabText : IUITextModule
  {    
    /// <summary>
    /// Получить идентификаторы всех поддерживаемых текстовых элементов.
    /// </summary>
    public IEnumerable<Guid> TextIds
    {
      // The getter is an iterator, so the sequence is produced lazily on every enumeration and
      // nothing is cached. Its order differs from the branch order in Text, which does not matter
      // because Text matches by identifier alone.
      get
      {
        // Each of the eighteen identifiers yielded here has a matching branch in Text, so no
        // listed identifier falls through to the empty string.
        yield return ExportToExcelId;
        yield return ExportToExcelTooltipId;
        yield return CreatePressureChartId;
        yield return CreatePressureChartTooltipId;        
        yield return ResultsId;
        yield return MeasurePressureDropId;
        yield return MeasurePressureTooltipDropId;
        yield return MeasurePowerInputId;
        yield return MeasurePowerInputTooltipId;
        yield return VentilationModesId;
        yield return AddVentModeId;
        yield return SaveAirflowTooltipId;
        yield return EditVentModeId;
        yield return UpdateVentModeId;
        yield return DeleteVentModeId;
        yield return ApplyVentModeId;
        yield return CreateTemperatureChartId;
        yield return CreateGasConcentrationChartId;
      }
    }

    /// <summary>
    /// Получить текст по идентификатору текстового элемента и языка.
    /// </summary>
    /// <param name="textId">Идентификатор текстового элемента.</param>
    /// <param name="languageId">Идентификатор языка.</param>
    /// <returns>Текст в соответствии с запрошенным текстовым элементом и языком.</returns>
    public string Text(Guid textId, Guid languageId)
    {
      // Only the English language identifier selects English, and every other language identifier
      // gets the Russian text. For example, Text(ResultsId, EnglishUILanguage.IdValue) returns
      // "Results", while the same call with any other language identifier returns "Результаты".
      var isEnglish = languageId == EnglishUILanguage.IdValue;

      // The checks run top to bottom and return on the first match. Each field holds a different
      // Guid literal, so at most one branch can match and the order of the branches does not
      // change the result.
      if (textId == ExportToExcelId)
        return isEnglish
          ? "Export to Excel"
          : "Экспорт в Excel";

      if (textId == ExportToExcelTooltipId)
        return isEnglish
          ? "Exports airways' ventilation parameters to an Excel file. The set of exported parameters can be chosen by selecting the corresponding items in the parameter list."
          : "Экспортировать модельные параметры выработок в виде таблицы в формате Excel. То, какие именно экспортируются параметры, можно выбирать, расставляя галочки в соответствующем списке параметров.";

      // This short caption and its tooltip in the next branch use separate identifiers, so each
      // one is requested and resolved on its own.
      if (textId == CreatePressureChartId)
        return isEnglish
          ? "Create Pressure Chart"
          : "Депрессиограмма";

      if (textId == CreatePressureChartTooltipId)
        return isEnglish
          ? "Creates a pressure chart along a selected schema path."
          : "Создать график давления вдоль выбранного пути на схеме.";

      // The temperature and gas concentration charts have captions only, and no tooltip identifier
      // exists for them here, unlike the pressure chart.
      if (textId == CreateTemperatureChartId)
        return isEnglish
          ? "Create Temperature Chart"
          : "Термограмма";

      if (textId == CreateGasConcentrationChartId)
        return isEnglish
          ? "Create gas concentration chart"
          : "Диаграмма концентраций газов";

      if (textId == ResultsId)
        return isEnglish
          ? "Results"
          : "Результаты";
      
      if (textId == MeasurePressureDropId)
        return isEnglish
          ? "Measure Pressure Drop"
          : "Падение давления";

      if (textId == MeasurePressureTooltipDropId)
        return isEnglish
          ? "Measures a pressure drop along a selected schema path."
          : "Измерить перепад давления вдоль выбранного на схеме пути.";

      if (textId == MeasurePowerInputId)
        return isEnglish
          ? "Measure Power Input"
          : "Затраты";

      if (textId == MeasurePowerInputTooltipId)
        return isEnglish
          ? "Measures a power input along a selected schema path."
          : "Измерить затраты на проветривание вдоль выбранного на схеме пути.";

      if (textId == VentilationModesId)
        return isEnglish
          ? "Ventilation Modes"
          : "Режимы проветривания";

      if (textId == AddVentModeId)
        return isEnglish
          ? "Add ventilation mode"
          : "Добавить режим проветривания";

      if (textId == SaveAirflowTooltipId)
        return isEnglish
          ? "Creation of new ventilation modes to enable setting properties in ventilation facilities for various mine ventilation options."
          : "Создание новых режимов проветривания для получения возможности задания свойств в вентиляционных объектах при различных вариантах проветривания рудника.";

      if (textId == EditVentModeId)
        return isEnglish
          ? "Edit"
          : "Редактировать";

      if (textId == UpdateVentModeId)
        return isEnglish
          ? "Save Current Airflow"
          : "Сохранить текущие расходы";

      if (textId == DeleteVentModeId)
        return isEnglish
          ? "Delete"
          : "Удалить";

      if (textId == ApplyVentModeId)
        return isEnglish
          ? "Apply"
          : "Применить";

      // Reached for any identifier not listed in TextIds. An empty string is returned rather than
      // null or an exception, so callers always receive a non-null string.
      return string.Empty;
    }

    /// <summary>
    /// These identifiers are the keys shared by TextIds and Text. Static readonly fields are
    /// created once, when the type is first used, and changing a value changes which requests this
    /// module answers.
    /// </summary>
    public static readonly Guid ExportToExcelId = new Guid("337FA3B3-337C-42C0-96FA-BD7FBF4CD3E4");
    public static readonly Guid ExportToExcelTooltipId = new Guid("48580D92-1831-4B1A-88F2-8A04C87B3CA1");
    public static readonly Guid CreatePressureChartId = new Guid("0D858005-D364-46BF-A8CD-A5BF53D33A8A");
    public static readonly Guid CreatePressureChartTooltipId = new Guid("C8A7B25B-3801-4723-9750-F6C68856E60E");
    public static readonly Guid CreateTemperatureChartId = new Guid("2210DFCF-EFD3-44AF-A925-C2CED64BF1F4");
    public static readonly Guid CreateGasConcentrationChartId = new Guid("936F9727-3055-495C-A57B-891E672FE61E");
    public static readonly Guid MeasurePressureDropId = new Guid("3CAB2AB1-0191-49E3-99EE-BFA734227BBF");
    public static readonly Guid MeasurePressureTooltipDropId = new Guid("29C6767D-FF6A-4006-B78F-344E29BFE75C");
    public static readonly Guid MeasurePowerInputId = new Guid("AFC5DDB9-29A7-4D78-8147-B4D0D453E38B");
    public static readonly Guid MeasurePowerInputTooltipId = new Guid("F7AD312B-B124-425E-A79C-2A47707155F0");
    public static readonly Guid ResultsId = new Guid("C60C9DF9-9EB4-4ED8-A35D-E2D85D2BF903");
    public static readonly Guid VentilationModesId = new Guid("8DE766C8-90B0-460A-8D04-1265CBAC4AF9");
    public static readonly Guid AddVentModeId = new Guid("346A69C5-7ADA-4915-AA26-A28899ED66D7");
    public static readonly Guid SaveAirflowTooltipId = new Guid("6AE47E17-2D2C-4A8C-980B-33BE9B55A95D");
    public static readonly Guid EditVentModeId = new Guid("A562EC6E-E5B6-4052-839E-9B097471C9AC");
    public static readonly Guid UpdateVentModeId = new Guid("119539EB-5646-4F97-AA8F-6CA9A2A06CEF");
    public static readonly Guid ApplyVentModeId = new Guid("3439989D-5981-4A4A-A8E2-B34B6E381B18");
    public static readonly Guid DeleteVentModeId = new Guid("B7D5610E-DBE7-43CC-B75D-B0E8F2152422");
  }
}
