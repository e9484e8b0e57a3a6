/*
 * Defines the seal component type: a fixed id, a localized name, an icon, and its place and method
 * in the section air calculation.
 */
using System;
using System.Windows.Media;
using BRASAREX.Enums;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    /// <summary>
    /// Seal component type
    /// </summary>
    class ExcelSeal : IExcelAirComponentType
    {
        /// <summary>
        /// TotalSealLeakage selects a section's seals by comparing component type ids with this
        /// value.
        /// </summary>
        public static readonly Guid IdValue = new Guid("9d674d9f-3284-4f03-9abd-bc48a3cdd988");

        public Guid Id
        {
            get { return IdValue; }
        }

        public string Name
        {
            get { return IoC.LanguageIsEnglish ? "Seal" : "Глухая перемычка"; }
        }

        public ImageSource Icon
        {
            get { return UIHelpers.CreateImageSource(@"pack://application:,,,/BRASAREX;component/Images/seal.png", UriKind.RelativeOrAbsolute); }
        }

        public double CalculationOrderIndex
        {
            // At 4.0, seals fall below the default cutoff of 1000 in ComponentsConsumption and are
            // sorted by this value.
            get { return 4.0; }
        }

        public ExcelAirCalculations CalculationMethod
        {
            get
            {
                // Adjacent seals in ComponentsConsumption are therefore combined in parallel.
                return ExcelAirCalculations.Summation;
            }
        }
    }
}
