using System;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Площадь поперечного сечения выработки/вентока
    /// </summary>
    public class RibCrossAreaQuantity : IPhysicalQuantity
    {
        /// <summary>
        /// Id ФВ.
        /// </summary>
        public static readonly Guid IdValue = new Guid("41bfe512-0852-4045-9e36-c42da3440f10");

        /// <inheritdoc/>
        public Guid Id
        {
            // The m2 and ft2 units both bind to this quantity through this Guid.
            get { return IdValue; }
        }

        /// <summary>
        /// Отображаемое имя ФВ.
        /// </summary>
        public string DisplayName
        {
            // The Russian name covers both a mine working and a ventilation opening. The English
            // text names only the airway.
            get { return IoC.LanguageIsEnglish ? "Cross-sectional area of the airway" : "Площадь поперечного сечения выработки/вентокна"; }
        }
    }
}
