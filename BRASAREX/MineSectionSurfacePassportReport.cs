using System;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using BrasarexSheets = DocumentFormat.OpenXml.Spreadsheet;

namespace BRASAREX
{
  /// <summary>
  /// Fills one SurfacePassportModel from a section's air-requirement components and passes it, with
  /// the Excel template, to SurfacePassportExporter.
  /// </summary>
  public class MineSectionSurfacePassportReport : IMineSectionReport
  {
    #region Constructor

    public MineSectionSurfacePassportReport()
    {
      Init();
    }

    void Init()
    {
      // IsApplicable compares the current calculation-method id, as a string, against this list.
      // Entries must match its ToString() form exactly, since List.Contains is case-sensitive.
      MethodsCalculatingAmountAir = new List<string>()
      {
        "315fc24e-54d2-4e54-b90d-202d4b8b83b1",// Метод, определенный инструкцией по проектированию вентиляцией угольных шахт
        "9c502b34-f5e3-409c-b035-4d188b5b00e6", // Методика расчета количества воздуха по ГОСТ Р12.1.029 СТП 12.09.090-85
        "f402c934-7fab-41b6-b87f-a62f9423045b", // Метод, определно-й за основу по документу "РД 03-123-96 Временные указания по расчету вентиляции угольных шахт"
        "3586f7a8-a2d9-4341-8d20-b362e84225b1", // Метод, определенный в паспорте аэрологического обеспечения АС 2.0. 2007-2009
        "172bd6c3-9d4c-4394-89d9-5e41f55f109b", //7.	Метод, определенный инструкцией по организации расчётов и проведения комплексной ведомости вентиляции для угольных шахт
      };

      // Component type ids that ProcessingExcelData handles. A component whose type is not listed
      // is skipped before the switch, so a new case also needs its id here. SurfacePassportFormVM
      // keeps the same list to decide which sections are offered, so keep the two in step.
      _componentTypes = new List<string>()
      {
        "df8f6c33-6ab0-40cd-b760-6e1dca1516cc",
        "69808e3d-00b4-4cb4-986a-6ac8c41f6f01",
        "3695260c-acee-4a8c-acdb-00f8b97f876c",
        "d1441065-dd42-4a15-936a-ec3370966c27",
        "a5627299-1012-465e-946b-e1a5dfbb6741",
        "820a9ec1-74eb-452b-bb0e-13d432f3363e",
        "5b6ce776-7c8c-4636-8afe-b8dbe0ecc281",
      };

      // The lists are copied once per report instance, so later changes in these services are not
      // seen by this instance.
      CrossSectionTypes = ExcelRibTypeService.Default.CrossSectionTypes.OrderBy(t => t.Name).ToList();
      RibTypes = ExcelRibTypeService.Default.RibTypes.OrderBy(t => t.Name).ToList();
      FanTemplates = ExcelFanTemplateService.Default.FanTemplates.ToList();
    }
    #endregion

    #region Properties
    #region Metod
    private List<string> MethodsCalculatingAmountAir { get; set; }
    #endregion

    #region ExcelData
    private List<ExcelCrossSectionType> CrossSectionTypes { get; set; }

    private List<ExcelRibType> RibTypes { get; set; }

    private List<ExcelFanTemplate> FanTemplates { get; set; }

    private List<string> _componentTypes { get; set; }

    /// <summary>
    /// A new model is created for each section prepared. Each processed component overwrites its own
    /// cells, so a cell not written for the current section keeps its default value. When two
    /// components share a type, the last one processed wins.
    /// </summary>
    private SurfacePassportModel ExcelInputData { get; set; } = new SurfacePassportModel();
    #endregion
    #endregion

    #region IMineSectionReport
    public string DisplayName
    {
      get
      {
        if (!IoC.LanguageIsEnglish)
        {
          return "Паспорт проветривания";
        }
        else
        {
          return "Airing passports";
        }
      }
    }

    public double OrderIndex
    {
      get
      {
        return 16;
      }
    }

    public string FileFilter
    {
      get
      {
        if (!IoC.LanguageIsEnglish)
        {
            return "Файлы Excel|*.xlsx";
        }

        return "Excel files|*.xlsx";
      }
    }

    public bool CanBeConfigured
    {
      get
      {
        return false;
      }
    }

    public void Configure()
    {
    }

    /// <summary>
    /// Depends only on the global calculation method; the section argument is not read.
    /// </summary>
    public bool IsApplicable(MineSection section)
    {
      var method = IoC.MethodCalculatingAmountAir.ToString();
      return MethodsCalculatingAmountAir.Contains(method);
    }

    public bool UseWaitingForm
    {
      get { return true; }
    }

    #region ExportExcel

    /// <summary>
    /// The template is read from Templates\Excel under the application base directory. Whenever the
    /// method returns, it returns true; exceptions from preparation or export reach the caller.
    /// </summary>
    public bool Generate(string fileName, MineSection section = null)
    {
      PrepareExcelData(section);
      var exporter = new SurfacePassportExporter.SurfacePassportExporter(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates\\Excel\\surface passport.xlsx"), fileName, ExcelInputData);
      exporter.ExportToExcel();
      return true;
    }

    private void PrepareExcelData(MineSection section)
    {
      // Seal components are dropped. The rest are applied in the order returned, and that order
      // decides which one wins on shared cells.
      ExcelInputData = new SurfacePassportModel();
      var airRequirementProps = AirRequirementsMineSectionProps.Components(section);
      var components = airRequirementProps.Where(c => c.TypeId != ExcelSeal.IdValue).ToList(); // Не вентилируемые выработки
      foreach (var component in components)
      {
        ProcessingExcelData(component);
      }
    }

    /// <summary>
    /// Writes one component's custom fields into the model. Numeric text goes through GetDouble, so
    /// a missing or unparsable value becomes 0. Integer fields use Convert.ToInt32, which gives 0
    /// for null but throws on non-numeric text.
    /// </summary>
    private void ProcessingExcelData(IExcelAirComponent component)
    {
      if (component == null)
        return;

      var type = component.TypeId.ToString();
      if (!_componentTypes.Contains(type))
        return;

      switch (type)
      {
        case "5b6ce776-7c8c-4636-8afe-b8dbe0ecc281":
          {
            // C165 and C325 are both filled from ForceFanDuctL.
            ExcelInputData.C165 = GetDouble(component.CustomFields["ForceFanDuctL"]); //ВГП. Длина ставов
            var type_0 = Convert.ToInt32(component.CustomFields["ForceFanDuctType"]);
            // 0, or a missing field, gives flexible; any other value gives rigid.
            ExcelInputData.C318 = type_0 == 0 ? "Гибкий" : "Жесткий"; // ВГП. Тип ВГП
            ExcelInputData.C325 = GetDouble(component.CustomFields["ForceFanDuctL"]); // ВГП. Длина ВГП
            ExcelInputData.C326 = GetDouble(component.CustomFields["ForceFanDuctD"]);// ВГП. Диаметр ствола
            ExcelInputData.C327 = Convert.ToInt32(component.CustomFields["ForceFanDuct45Turns"]); // ВГП. Количествово поворотов на 45*
            ExcelInputData.C328 = Convert.ToInt32(component.CustomFields["ForceFanDuct90Turns"]); // ВГП. Количествово поворотов на 90*
            ExcelInputData.C339 = GetDouble(component.CustomFields["ForceFanDuctSectionL"]); // ВГП. Длина участка подачи воздуха в рабочую забою

            // An empty id leaves C370D unchanged, and an id that matches no template sets it to
            // null. Ids are compared against Guid.ToString(), which is the lowercase hyphenated
            // form.
            var fanTemplateId = component.CustomFields["ForceFanTemplate"];
            if (!string.IsNullOrEmpty(fanTemplateId))
            {
              ExcelInputData.C370D = FanTemplates.FirstOrDefault(f => f.Id.ToString().Equals(fanTemplateId))?.Name; // ВГП. Марка вентилятора
            }

            var count = Convert.ToInt32(component.CustomFields["ForceFanCount"]);
            var type_1 = Convert.ToInt32(component.CustomFields["VentilatorInstallationType"]);
            // Type 0 writes 1 to C370F and the count to C370H, and type 1 swaps them. For example,
            // three fans of type 1 give C370F = 3 and C370H = 1. Any other type leaves both cells
            // unchanged.
            switch (type_1)
            {
              case 0:  // Последовательно
                ExcelInputData.C370F = 1; // ВГП. Последовательно
                ExcelInputData.C370H = count; // ВГП. Количество вентиляторов
                break;
              case 1: // Параллельно
                ExcelInputData.C370F = count; // ВГП. Параллельно
                ExcelInputData.C370H = 1; // ВГП. Количество вентиляторов
                break;
            }
            break;
          }
        case "df8f6c33-6ab0-40cd-b760-6e1dca1516cc":
          {
            // The stored value is 60 times the field, e.g. 0.5 becomes 30.
            ExcelInputData.C177 = GetDouble(component.CustomFields["GasEmission"]) * 60; // Газовыталкивающий фактор
            ExcelInputData.C180 = GetDouble(component.CustomFields["InitialGasC"]); // Исходная концентрация
            break;
          }
        case "d1441065-dd42-4a15-936a-ec3370966c27":
          ExcelInputData.C219 = component.CustomFields["Description"]; // ДВС. Описание
          ExcelInputData.C263 = GetDouble(component.CustomFields["InitialO2C"]); // ДВС, Исходная концентрация
          var type_2 = Convert.ToInt32(component.CustomFields["DefinitionType"]);
          // Type 0 fills C246/C248 and type 1 fills C229/C231, leaving the other pair unchanged.
          // Any other type writes neither pair.
          switch (type_2)
          {
            case 0: // По ГОСТ
              ExcelInputData.C246 = GetDouble(component.CustomFields["COSpecificEmission"]); // ДВС. Удельный выброс CO
              ExcelInputData.C248 = GetDouble(component.CustomFields["NOxSpecificEmission"]); // ДВС. удельный выброс NOx
              break;
            case 1: // По сертификату
              ExcelInputData.C229 = GetDouble(component.CustomFields["COSpecificEmission"]); // ДВС. Удельный выброс CO
              ExcelInputData.C231 = GetDouble(component.CustomFields["NOxSpecificEmission"]); // ДВС. Удельный выброс NOx
              break;
          }
          break;
        case "a5627299-1012-465e-946b-e1a5dfbb6741":
          ExcelInputData.C166 = Convert.ToInt32(component.CustomFields["NumberOfPeople"]); // Максимальное списочное кол-во людей
          break;
        case "820a9ec1-74eb-452b-bb0e-13d432f3363e":
          ExcelInputData.C163 = GetDouble(component.CustomFields["CrossArea"]); // Площадь сече
          ExcelInputData.C164 = GetDouble(component.CustomFields["Length"]); // Длина взрывоопасного участка
          ExcelInputData.C167 = GetDouble(component.CustomFields["ExplosiveMass"]); // Масса взрывчатки
          // C168 and C192 are fixed values, not read from the component.
          ExcelInputData.C168 = 22; // Температура рудника
          ExcelInputData.C169 = GetDouble(component.CustomFields["VentPeriod"]); // Время основного проветривания
          ExcelInputData.C192 = 10;
          break;
        case "3695260c-acee-4a8c-acdb-00f8b97f876c":
          break;
      }
    }

    /// <summary>
    /// Uses the same cell mapping as the IExcelAirComponent overload, but takes the type from the
    /// rib item's template. A change to either mapping must be repeated in the other.
    /// </summary>
    private void ProcessingExcelData(IRibItem component)
    {
      if (component == null)
        return;

      // A template without an air-component type gives null, which is not in the list, so the item
      // is skipped.
      var type = GetComponentType(component);
      if (!_componentTypes.Contains(type))
        return;

      switch (type)
      {
        case "5b6ce776-7c8c-4636-8afe-b8dbe0ecc281":
          {
            ExcelInputData.C165 = GetDouble(component.CustomFields["ForceFanDuctL"]); //ВГП. Длина ставов
            var type_0 = Convert.ToInt32(component.CustomFields["ForceFanDuctType"]);
            ExcelInputData.C318 = type_0 == 0 ? "Гибкий" : "Жесткий"; // ВГП. Тип ВГП
            ExcelInputData.C325 = GetDouble(component.CustomFields["ForceFanDuctL"]); // ВГП. Длина ВГП
            ExcelInputData.C326 = GetDouble(component.CustomFields["ForceFanDuctD"]);// ВГП. Диаметр ствола
            ExcelInputData.C327 = Convert.ToInt32(component.CustomFields["ForceFanDuct45Turns"]); // ВГП. Количествово поворотов на 45*
            ExcelInputData.C328 = Convert.ToInt32(component.CustomFields["ForceFanDuct90Turns"]); // ВГП. Количествово поворотов на 90*
            ExcelInputData.C339 = GetDouble(component.CustomFields["ForceFanDuctSectionL"]); // ВГП. Длина участка подачи воздуха в рабочую забою

            var fanTemplateId = component.CustomFields["ForceFanTemplate"];
            if (!string.IsNullOrEmpty(fanTemplateId))
            {
              ExcelInputData.C370D = FanTemplates.FirstOrDefault(f => f.Id.ToString().Equals(fanTemplateId))?.Name; // ВГП. Марка вентилятора
            }

            var count = Convert.ToInt32(component.CustomFields["ForceFanCount"]);
            var type_1 = Convert.ToInt32(component.CustomFields["VentilatorInstallationType"]);
            switch (type_1)
            {
              case 0:  // Последовательно
                ExcelInputData.C370F = 1; // ВГП. Последовательно
                ExcelInputData.C370H = count; // ВГП. Количество вентиляторов
                break;
              case 1: // Параллельно
                ExcelInputData.C370F = count; // ВГП. Параллельно
                ExcelInputData.C370H = 1; // ВГП. Количество вентиляторов
                break;
            }
            break;
          }
        case "df8f6c33-6ab0-40cd-b760-6e1dca1516cc":
          {
            ExcelInputData.C177 = GetDouble(component.CustomFields["GasEmission"]) * 60; // Газовыталкивающий фактор
            ExcelInputData.C180 = GetDouble(component.CustomFields["InitialGasC"]); // Исходная концентрация
            break;
          }
        case "d1441065-dd42-4a15-936a-ec3370966c27":
          ExcelInputData.C219 = component.CustomFields["Description"]; // ДВС. Описание
          ExcelInputData.C263 = GetDouble(component.CustomFields["InitialO2C"]); // ДВС, Исходная концентрация
          var type_2 = Convert.ToInt32(component.CustomFields["DefinitionType"]);
          switch (type_2)
          {
            case 0: // По ГОСТ
              ExcelInputData.C246 = GetDouble(component.CustomFields["COSpecificEmission"]); // ДВС. Удельный выброс CO
              ExcelInputData.C248 = GetDouble(component.CustomFields["NOxSpecificEmission"]); // ДВС. удельный выброс NOx
              break;
            case 1: // По сертификату
              ExcelInputData.C229 = GetDouble(component.CustomFields["COSpecificEmission"]); // ДВС. Удельный выброс CO
              ExcelInputData.C231 = GetDouble(component.CustomFields["NOxSpecificEmission"]); // ДВС. Удельный выброс NOx
              break;
          }
          break;
        case "a5627299-1012-465e-946b-e1a5dfbb6741":
          ExcelInputData.C166 = Convert.ToInt32(component.CustomFields["NumberOfPeople"]); // Максимальное списочное кол-во людей
          break;
        case "820a9ec1-74eb-452b-bb0e-13d432f3363e":
          ExcelInputData.C163 = GetDouble(component.CustomFields["CrossArea"]); // Площадь сече
          ExcelInputData.C164 = GetDouble(component.CustomFields["Length"]); // Длина взрывоопасного участка
          ExcelInputData.C167 = GetDouble(component.CustomFields["ExplosiveMass"]); // Масса взрывчатки
          ExcelInputData.C168 = 22; // Температура рудника
          ExcelInputData.C169 = GetDouble(component.CustomFields["VentPeriod"]); // Время основного проветривания
          ExcelInputData.C192 = 10;
          break;
        case "3695260c-acee-4a8c-acdb-00f8b97f876c":
          break;
      }
    }

    private string GetCrossSectionTypeName(string typeId)
    {
      // An unknown id gives an empty string, not null.
      return GetCrossSectionType(CrossSectionTypes.FirstOrDefault(f => f.Id.ToString().Equals(typeId))?.Name);
    }

    private string GetCrossSectionType(string value)
    {
      if (!string.IsNullOrEmpty(value))
      {
        // The name is compared case-insensitively; only this one name is shortened.
        if (value.Equals("Прямоугольное 3/4", StringComparison.InvariantCultureIgnoreCase))
        {
          return "Прямоугольное";
        }
        else
        {
          return value;
        }
      }
      return string.Empty;
    }

    private string GetComponentType(IRibItem item)
    {
      var typeId = item.Template.Value(RibItemTemplateBase.AirComponentTypeProperty);
      return typeId?.ToString();
    }

    /// <summary>
    /// Gets the component type of a component.
    /// </summary>
    /// <param name="component">The component.</param>
    /// <returns>The component type.</returns>
    /// <exception cref="System.ArgumentNullException"><paramref name="component"/> is <see langword="null"/>.</exception>
    public static IExcelAirComponentType GetComponentType(IExcelAirComponent component)
    {
      if (component == null)
      {
        throw new ArgumentNullException("component");
      }

      // Never returns null: a type unknown to ExcelAirService yields an ExcelUnknownComponentType.
      var result = ExcelAirService.Default.ComponentType(component.TypeId);
      return result ?? new ExcelUnknownComponentType();
    }

    /// <summary>
    /// Both '.' and ',' are replaced with the current culture's currency decimal separator, so
    /// "2.5" and "2,5" parse alike. Null, empty or unparsable text gives 0.
    /// </summary>
    double GetDouble(string value)
    {
      double d = 0;
      var strDel = NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator;
      if (!double.TryParse(string.IsNullOrEmpty(value) ? string.Empty:  value.Replace(".", strDel).Replace(",", strDel), out d))
      {
        return 0;
      }

      return d;
    }

    private string GetRibTypeName(string typeId)
    {
      // An unknown id gives null, unlike GetCrossSectionTypeName.
      return RibTypes.FirstOrDefault(f => f.Id.ToString().Equals(typeId))?.Name;
    }
    #endregion
    #endregion
  }

  /// <summary>
  /// Data handed to SurfacePassportExporter. A property that is never set stays 0 for numbers and
  /// null for strings.
  /// </summary>
  public class SurfacePassportModel
  {
    public string C29 { get; set; }          // Порядок работ	
    public string C150 { get; set; }         // Источник_ тепла	
    public double C163 { get; set; }         // Площадь_сечения_(S)	
    public double C164 { get; set; }         // Длина_взрывоопасного_участка_(L)	
    public double C165 { get; set; }         // Длина_ставов	
    public int C166 { get; set; }            // Макс._списочный_состав,_чел.	
    public double C167 { get; set; }         // Масса_ВВ	
    public double C168 { get; set; }         // Температура	
    public double C169 { get; set; }         // Время_проветривания_после_взрыва	
    public double C177 { get; set; }         // Газовыталкивающий_фактор_(Cзд)	
    public double C180 { get; set; }         // Исходная_концентрация_метана_(Ciзд)	
    public string C187 { get; set; }         // Тип_забоя	
    public double C192 { get; set; }         // Последняя глубина забивки	
    public string C219 { get; set; }         // Тип_машины	
    public double C229 { get; set; }         // Выброс_CO_по_сертификату_(gzсерт)	
    public double C231 { get; set; }         // Выброс_NOx_по_сертификату_(gnxсерт)	
    public double C246 { get; set; }         // Выброс_CO_по_ГОСТ_(gzгост)	
    public double C248 { get; set; }         // Выброс_NOx_по_ГОСТ_(gnxгост)	
    public double C263 { get; set; }         // Исходная_концентрация_кислорода	
    public string C318 { get; set; }         // Тип_ВГП	
    public double C325 { get; set; }         // Длина_ВГП	
    public double C326 { get; set; }         // Диаметр_ствола	
    public int C327 { get; set; }            // Количество_поворотов_на_45⁰	
    public int C328 { get; set; }            // Количество_поворотов_на_90⁰	
    public double C339 { get; set; }         // Длина_участка_подачи_воздуха_в_рабочую_зону_забоя_(Lу)	
    public int C347 { get; set; }            // Количество_человек_на_забое	
    public int C370F { get; set; }           // Последовательно	
    public int C370H { get; set; }           // Параллельно	
    public string C370D { get; set; }        // Марка_вентилятора
  }
}
