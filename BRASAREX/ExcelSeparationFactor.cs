using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    /// <summary>
    /// Factor that shows cross points
    /// </summary>
    class ExcelSeparationFactor : IExcelAirCalculationFactor
    {
        /// <summary>
        /// ApplyLeakage and TotalSealLeakage store the leakage flow under this Id.
        /// </summary>
        public static readonly Guid IdValue = new Guid("aa6aeef8-f6c7-43d9-b847-8cd06c5f3244");

        public Guid Id { get { return IdValue; } }

        public string Name
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Flow separation" : "Разделение потока";
            }
        }

        public string ShortName
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Separ" : "Разд";
            }
        }

        /// <summary>
        /// Order index that is lower than process's orders so it will be calculated first
        /// </summary>
        public double OrderIndex { get { return -1; } }

        /// <summary>
        /// Unlike ExcelRecSeparationFactor, this factor allows recirculation.
        /// </summary>
        public bool AllowsRecirculation { get { return true; } }
    }
}
