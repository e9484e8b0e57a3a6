/*
 * Exports a ventilation passport to Excel for one mine section. ShowSubWindow lets the user pick
 * the section in a modal SurfacePassportForm and keeps it in _section. Generate then resets
 * ExcelInputData, fills it from that section's components and hands it with the Excel template to
 * PassportVentilationExporter. IsApplicable also caches the current air-calculation method in
 * _currentCalculatedMethod, which the welding case later reads. So the calls must go IsApplicable,
 * then ShowSubWindow, then Generate.
 */
using DocumentFormat.OpenXml.Office.CustomUI;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;


namespace BRASAREX.AirRequirements
{ 
    public class MineSectionPassportVentilationReport : IMineSectionReport
    {
        /// <summary>
        /// Set only by ShowSubWindow and read by Generate. It stays null until a section has been
        /// selected in the dialog.
        /// </summary>
        private MineSection _section;

        

        public string DisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Airing passports" : "Паспорт проветривания";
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
                return IoC.LanguageIsEnglish ? "Excel files|*.xlsx" : "Файлы Excel|*.xlsx";
            }
        }


        public bool CanBeConfigured
        {
            get
            {
                return false;
            }
        }


        /// <summary>
        /// Empty body, which matches CanBeConfigured returning false.
        /// </summary>
        public void Configure() { }


        /// <summary>
        /// The selection is read from the dialog's view model after ShowDialog returns, however the
        /// dialog was closed. The same object is stored in _section and returned.
        /// </summary>
        public object ShowSubWindow()
        {
            var window = new SurfacePassportForm()
            {
                Owner = IoC.Shell.OwnerForDialogs
            };

            window.ShowDialog();

            // The null-conditional gives null when nothing was selected, and that null is stored
            // and returned.
            _section = window.ViewModel.SelectedSection?.Section;

            return _section;
        }
        /// <summary>
        /// Holds the string forms of the calculation methods this report supports. Init fills it
        /// and IsApplicable tests against it.
        /// </summary>
        private List<string> MethodsCalculatingAmountAir { get; set; }

        /// <summary>
        ///  Распространяемые участки
        /// </summary>
        private List<string> _componentTypes { get; set; }
        /// <summary>
        /// Текущий рассчитанный метод
        /// </summary>
        private string _currentCalculatedMethod { get; set; }

        /// <summary>
        /// Метод доступен для отчёта
        /// </summary>
        public bool IsApplicable(MineSection section)
        {
            // Cached for ProcessingExcelData, which calls Equals on this value in the welding
            // case. IsApplicable must therefore have run before Generate reaches such a component.
            _currentCalculatedMethod = IoC.MethodCalculatingAmountAir.ToString();
            // The test is exact string equality, so the text must match a list entry character for
            // character, including letter case.
            return MethodsCalculatingAmountAir.Contains(_currentCalculatedMethod);
        }

        public bool UseWaitingForm => true;

        /// <summary>
        /// Replaced with a fresh instance at the start of each Generate call.
        /// </summary>
        private PassportVentilationModel ExcelInputData { get; set; } = new PassportVentilationModel();

        /// <summary>
        /// Kept as a Guid because two places use it: its string form is one of the supported
        /// methods in Init, and the welding case compares against it to pick the ambient
        /// temperature.
        /// </summary>
        private readonly Guid _galravex1Method = new Guid("9c502b34-f5e3-409c-b035-4d188b5b00e6");

        /// <summary>
        /// Конструктор
        /// </summary>
        public MineSectionPassportVentilationReport()
        {
            Init();
        }

        private void Init()
        {
            MethodsCalculatingAmountAir = new List<string>
            {
                "315fc24e-54d2-4e54-b90d-202d4b8b83b1",
                _galravex1Method.ToString(),
                "f402c934-7fab-41b6-b87f-a62f9423045b",
                "3586f7a8-a2d9-4341-8d20-b362e84225b1",
                "172bd6c3-9d4c-4394-89d9-5e41f55f109b"
            };
            // Must match the list in SurfacePassportFormVM. The dialog offers only sections that
            // have a component of one of these types, and ProcessingExcelData skips every other
            // type.
            _componentTypes = new List<string>()
            {
                "df8f6c33-6ab0-40cd-b760-6e1dca1516cc",
                "69808e3d-00b4-4cb4-986a-6ac8c41f6f01",
                "3695260c-acee-4a8c-acdb-00f8b97f876c",
                "d1441065-dd42-4a15-936a-ec3370966c27",
                "a5627299-1012-465e-946b-e1a5dfbb6741",
                "820a9ec1-74eb-452b-bb0e-13d432f3363e",
                "5b6ce776-7c8c-4636-8afe-b8dbe0ecc281"
            };
        }
        /// <summary>
        /// Works on the section stored by ShowSubWindow and returns true whenever the export does
        /// not throw.
        /// </summary>
        public bool Generate(string fileName, MineSection section = null)
        {
            // Each run starts from empty values, so nothing of an earlier section's passport stays.
            ExcelInputData = new PassportVentilationModel();
            PrepareExcelData(_section);

            // The template path is built from the application base directory. The exporter gets
            // the template, the output fileName and the filled model.
            var exporter = new PassportVentilationExporter(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates\\Excel\\passport of ventilation.xlsx"), fileName, ExcelInputData);

            exporter.ExportToExcel();

            return true;
        }

        private void PrepareExcelData(MineSection section)
        {
            // The section name goes into two cells of the template, C29 and C605.
            ExcelInputData.C29 = section.DisplayName;
            ExcelInputData.C605 = section.DisplayName;
            // Проверка компонентов который есть на рабочем участке

            var components = MineSectionProps.Components(section).Where(c => c.TypeId != Seal.IdValue).ToList();

            // Components are handled in list order. If two components share a type, the later one
            // overwrites the cells written by the earlier one.
            foreach (var component in components)
            {
                ProcessingExcelData(component);
            }
        }

        private string GetComponentType(IRibItem item)
        {
            var templateId = item.Template.Value(RibItemTemplateBase.AirComponentTypeProperty);
            return templateId != null ? templateId.ToString() : null;
        }


        /// <summary>
        /// Null components and types outside _componentTypes are ignored. Two listed types have no
        /// case in the switch below, so they pass the filter but leave the model unchanged.
        /// </summary>
        private void ProcessingExcelData(IAirComponent component)
        {
            if (component == null)
            {
                return;
            }

            var componentType = component.TypeId.ToString();

            if (!_componentTypes.Contains(componentType))
            {
                return;
            }
            switch (componentType)
            {
                case "d1441065-dd42-4a15-936a-ec3370966c27": // Дробильные агрегаты
                    ExcelInputData.C213 = component.CustomFields["Description"]; // Наименование оборудования
                    ExcelInputData.C256 = CommonUtils.GetDouble(component.CustomFields["InitialO2C"]); // Начальное содержание кислорода в исходящей вентиляционной струе

                    // A value of 0 fills C239/C241, a value of 1 fills C223/C225, and any other
                    // value fills neither pair. A null field converts to 0.
                    switch (Convert.ToInt32(component.CustomFields["DefinitionType"])) // расчетный метод Дробильных агрегатов
                    {
                        case 0:
                            ExcelInputData.C239 = CommonUtils.GetDouble(component.CustomFields["COSpecificEmission"]); // Выделение CO из смазанной породы
                            ExcelInputData.C241 = CommonUtils.GetDouble(component.CustomFields["NOxSpecificEmission"]); // Выделение NOx из смазанной породы
                            break;
                        case 1:
                            ExcelInputData.C223 = CommonUtils.GetDouble(component.CustomFields["COSpecificEmission"]); // Выделение CO от 1т. взрывчатки
                            ExcelInputData.C225 = CommonUtils.GetDouble(component.CustomFields["NOxSpecificEmission"]); // Выделение NOx от 1т. взрывчатки
                            break;
                    }
                    ExcelInputData.C288 = CommonUtils.GetDouble(component.CustomFields["InitialCOConcentration"]); // Начальная концентрация СО
                    ExcelInputData.C287 = CommonUtils.GetDouble(component.CustomFields["InitialNOxConcentration"]); // Начальная концентрация NOx
                    ExcelInputData.C285 = CommonUtils.GetDouble(component.CustomFields["CameraWidth"]); // Ширина камеры
                    ExcelInputData.C286 = CommonUtils.GetDouble(component.CustomFields["CameraHeight"]); // Высота камеры
                    ExcelInputData.C289 = CommonUtils.GetDouble(component.CustomFields["LengthFromPipelineToPlaceOfLoading"]); // Длина от трубопровода до места погрузки
                    break;
                case "a5627299-1012-465e-946b-e1a5dfbb6741": // Число людей
                    ExcelInputData.C161 = Convert.ToInt32(component.CustomFields["NumberOfPeople"]);//Расчетное количество человек
                    break;
                // C163 is 35 when the cached method equals _galravex1Method and 22 otherwise. It
                // does not depend on any field of the component.
                case "820a9ec1-74eb-452b-bb0e-13d432f3363e": // сварка
                    ExcelInputData.C158 = CommonUtils.GetDouble(component.CustomFields["CrossArea"]);// площадь сечения выработки в свету
                    ExcelInputData.C159 = CommonUtils.GetDouble(component.CustomFields["Length"]);// Длина
                    ExcelInputData.C162 = CommonUtils.GetDouble(component.CustomFields["ExplosiveMass"]);// Масса взрывчатки
                    //Температура окружающей среды
                    ExcelInputData.C163 = _currentCalculatedMethod.Equals(_galravex1Method.ToString()) ? 35 : 22;
                    ExcelInputData.C164 = CommonUtils.GetDouble(component.CustomFields["VentPeriod"]); // Период выделения сварочной или других газов
                    ExcelInputData.C187 = CommonUtils.GetDouble(component.CustomFields["DuctLag"]);
                    // This value is an empty string when the stored cross-section type is 3.
                    ExcelInputData.C182 = GetCrossSectionTypeName(component);
                    break;
                case "df8f6c33-6ab0-40cd-b760-6e1dca1516cc": // DI
                    // The stored emission value is multiplied by 60. For example, 0.5 is written
                    // as 30.
                    ExcelInputData.C172 = CommonUtils.GetDouble(component.CustomFields["GasEmission"]) * 60; // Газовыделение СО или другого газа
                    ExcelInputData.C175 = CommonUtils.GetDouble(component.CustomFields["InitialGasC"]); // Начальная концентрация
                    break;
                case "5b6ce776-7c8c-4636-8afe-b8dbe0ecc281": // ДГУ
                    // ForceFanDuctL fills both C160 and C329.
                    ExcelInputData.C160 = CommonUtils.GetDouble(component.CustomFields["ForceFanDuctL"]);
                    // Only 0 gives "Гибкий"; any other number gives "Жесткий".
                    ExcelInputData.C322 = Convert.ToInt32(component.CustomFields["ForceFanDuctType"]) == 0 ? "Гибкий" : "Жесткий"; // Тип вентсети
                    ExcelInputData.C329 = CommonUtils.GetDouble(component.CustomFields["ForceFanDuctL"]); // Полная длинна вентсети
                    ExcelInputData.C330 = CommonUtils.GetDouble(component.CustomFields["ForceFanDuctD"]); // Диаметр вентсети
                    ExcelInputData.C331 = Convert.ToInt32(component.CustomFields["ForceFanDuct45Turns"]); // Число поворотов на 45
                    ExcelInputData.C332 = Convert.ToInt32(component.CustomFields["ForceFanDuct90Turns"]); // Число поворотов на 90
                    ExcelInputData.C343 = CommonUtils.GetDouble(component.CustomFields["ForceFanDuctSectionL"]); // Длина участка, изолированного перемычкой

                    var fanTemplateId = component.CustomFields["ForceFanTemplate"];
                    // The lookup runs only when a template id is stored. It compares each
                    // template's Id text with that value exactly, and when nothing matches, C372D
                    // is set to null.
                    if (!string.IsNullOrEmpty(fanTemplateId))
                    {
                        var fanTemplate = FanTemplateService.Default.FanTemplates.FirstOrDefault(f => f.Id.ToString().Equals(fanTemplateId));
                        ExcelInputData.C372D = fanTemplate?.Name; // Тип ВУ
                    }
                    var count = Convert.ToInt32(component.CustomFields["ForceFanCount"]); // Количество аппаратов и параллельно
                    var installType = Convert.ToInt32(component.CustomFields["VentilatorInstallationType"]);
                    // Sets the design and actual unit counts from ForceFanCount. For example, with
                    // a count of 3, value 0 gives C372F 1 and C372H 3, while value 1 gives C372F 3
                    // and C372H 1. Any other value leaves both unset.
                    switch (installType)
                    {
                        case 0: // ПОСЛЕДОВАТЕЛЬНО
                            ExcelInputData.C372F = 1; // расчетное
                            ExcelInputData.C372H = count; // фактическое
                            break;
                        case 1: // ПАРАЛЛЕЛЬНО

                            ExcelInputData.C372F = count; // расчетное
                            ExcelInputData.C372H = 1; // фактическое
                            break;
                    }
                    break;
            }


        }
        /// <summary>
        /// A null or empty field counts as type 0. Text that is not numeric makes int.Parse throw.
        /// Type 3 yields an empty string; any other type yields the CrossSectionTypeVM display
        /// name.
        /// </summary>
        private string GetCrossSectionTypeName(IAirComponent component)
        {
            var areaTypeStr = component.CustomFields["CrossAreaTypeRib"];
            var areaType = string.IsNullOrEmpty(areaTypeStr) ? 0 : int.Parse(areaTypeStr);
            var vm = new CrossSectionTypeVM((CrossSectionTypes)areaType);
            return areaType != 3 ? vm.DisplayName : string.Empty;
        }
    }
}
