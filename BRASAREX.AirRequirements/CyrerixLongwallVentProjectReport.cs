namespace BRASAREX.AirRequirements
{
    using BRASAREX.WelmeRen.Common;
    using System;

    /// <summary>
    /// Cyrerix longwall ventilation project report
    /// </summary>
    internal class CyrerixLongwallVentProjectReport : CyrerixVentProjectReport
    {
        /// <summary>
        /// DisplayName property
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Longwall ventilation design" : "Проект проветривания лавы";
            }
        }

        /// <summary>
        /// Order index property
        /// </summary>
        public override double OrderIndex
        {
            get
            {
                // Sets where this report appears among the others. Reports are ordered by this
                // number.
                return 11.0;
            }
        }

        /// <summary>
        /// Generates report
        /// </summary>
        /// <param name="fileName">File name</param>
        /// <param name="section">Mine section</param>
        public override bool Generate(string fileName, MineSection section)
        {
            // A null fileName is rejected here. A null section is passed on unchanged.
            if (fileName == null)
            {
                throw new ArgumentNullException(nameof(fileName));
            }

            // Generation is handed to CyrerixLongwallVentProject, and its result is returned.
            var report = new CyrerixLongwallVentProject { Section = section };
            return report.Generate(fileName);
        }
    }
}
