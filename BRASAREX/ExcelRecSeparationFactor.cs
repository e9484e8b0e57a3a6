/*
 * Describes the flow-separation factor for recirculation, which exposes a fixed id, English or
 * Russian names chosen by the IoC language flag, an order index and a recirculation flag.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    /// <summary>
    /// Factor that shows separation for recirculation
    /// </summary>
    class ExcelRecSeparationFactor : IExcelAirCalculationFactor
    {
        public static readonly Guid IdValue = new Guid("ab70de36-7520-419d-8c37-65dc9d75c4e2");

        public Guid Id { get { return IdValue; } }

        public string Name
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Flow separation (recirculation)" : "Разделение потока (рециркуляция)";
            }
        }

        public string ShortName
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Separ*" : "Разд*";
            }
        }

        /// <summary>
        /// Zero places it after ExcelSeparationFactor, whose order index is -1.
        /// </summary>
        public double OrderIndex { get { return 0; } }

        /// <summary>
        /// Unlike ExcelSeparationFactor, this factor does not allow recirculation.
        /// </summary>
        public bool AllowsRecirculation { get { return false; } }
    }
}
