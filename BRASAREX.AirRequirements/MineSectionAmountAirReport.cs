/*
 * Produces the annual air-quantity Excel report for a mine. The report is offered only when the
 * text form of the selected air-calculation method id is one of the ids listed in Init. Generate
 * fetches the section data model from ExcelAmountAirService. It then passes that model, a template
 * path under the application base directory and the target file name to CalculationAmountAir for
 * export.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using System.IO;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirRequirements
{
    public class MineSectionAmountAirReport : IMineSectionReport
    {
        /// <summary>
        /// Set once by the constructor through Init; IsApplicable reads it.
        /// </summary>
        private List<string> MethodsCalculatingAmountAir
        { get; set; }
        private List<AmountAirSectionModel> ExcelInputData
        {
            get; set;
        } = new List<AmountAirSectionModel>();

        public MineSectionAmountAirReport()
        {
            Init();
        }

        private void Init()
        {
            // The ids are lowercase and hyphenated, the default form of Guid.ToString(), because
            // IsApplicable compares strings exactly. An id written with braces or in upper case
            // would never match.
            MethodsCalculatingAmountAir = new List<string>
            {
                "315fc24e-54d2-4e54-b90d-202d4b8b83b1",
                "9c502b34-f5e3-409c-b035-4d188b5b00e6",
                "f402c934-7fab-41b6-b87f-a62f9423045b",
                "3586f7a8-a2d9-4341-8d20-b362e84225b1",
                "172bd6c3-9d4c-4394-89d9-5e41f55f109b"
            };
        }

        private void PrepareSectionData()
        {
            ExcelAmountAirService service = new ExcelAmountAirService();
            ExcelInputData = service.PrepareDataModel();
        }

        /// <summary>
        /// Depth-first walk that appends each section and then its children, raising ColumnNum by
        /// one per level. Example: a root at column 1, its child at 2 and a grandchild at 3, added
        /// in that order.
        /// </summary>
        private void SimpleFillSections(IList<MineSection> sections, int columnCount)
        {
            foreach (var item in sections)
            {
                ExcelInputData.Add(new AmountAirSectionModel
                {
                    ParentId = item.ParentId,
                    Section = item,
                    ColumnNum = columnCount
                });

                List<MineSection> childSections = item.ChildSections.ToList();

                if (childSections.Count > 0)
                {
                    SimpleFillSections(childSections, columnCount + 1);
                }
            }
        }

        #region External functions
        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish == false)
                {
                    return "Годовой расчет количества воздуха";
                }
                return "The annual calculation of the amount of air";
            }
        }
        public double OrderIndex => 15;

        public string FileFilter
        {
            get
            {
                if (IoC.LanguageIsEnglish == false)
                {
                    return "Файлы Excel|*.xlsx";
                }
                return "Excel files|*.xlsx";
            }
        }

        public bool CanBeConfigured => false;
        public void Configure()
        {
        }

        public object ShowSubWindow()
        {
            return null;
        }

        public bool IsApplicable(MineSection section)
        {
            // Compares the method id as text against the list, so the match depends on both sides
            // using the same string format.
            var method = IoC.MethodCalculatingAmountAir.ToString();
            return MethodsCalculatingAmountAir.Contains(method);
        }

        public bool UseWaitingForm => true;

        public bool Generate(string fileName, MineSection section = null)
        {
            // Replaces ExcelInputData with the service's new model, so nothing from an earlier run
            // is carried over.
            PrepareSectionData();

            // The template is resolved against the application base directory, so the file has to
            // sit in Templates\Excel below that folder.
            string templatePath =
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Templates\Excel\calculation amount air.xlsx");
            CalculationAmountAir generator =
                new CalculationAmountAir(templatePath, fileName, ExcelInputData);
            generator.ExportToExcel();

            return true;
        } 
        #endregion

    }
}
