using System;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Проект проветривания рабочей зоны
    /// </summary>
    internal class CyrerixFanVentProjectReport : CyrerixVentProjectReport
    {
        public override string DisplayName => !IoC.LanguageIsEnglish ? "Проект проветривания рабочей зоны" : "Workarea ventilation design";

        /// <summary>
        /// Порядковый индекс отчета
        /// </summary>
        public override double OrderIndex => 10;

        public override bool Generate(string fileName, MineSection section)
        {
            if (fileName == null)
            {
                // A null section is not checked here; it flows to the project, whose
                // PopulateReport returns false for it.
                throw new ArgumentNullException(nameof(fileName));
            }
            // The report wraps a CyrerixFanVentProject generator built for this call alone; its
            // Generate result is passed straight back.
            return new CyrerixFanVentProject
            {
                Section = section
            }.Generate(fileName);
        }
    }
}
