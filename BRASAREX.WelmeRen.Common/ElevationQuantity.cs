using System;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Отметка узлов
    /// </summary>
    public class ElevationQuantity : IPhysicalQuantity
    {
        /// <summary>
        /// Id ФВ.
        /// </summary>
        public static readonly Guid IdValue = new Guid("0a847be9-841f-42f0-9d5d-04c525cef1be");

        /// <inheritdoc/>
        public Guid Id
        {
            // Both elevation units bind here through this Guid.
            get { return IdValue; }
        }

        /// <summary>
        /// Отображаемое имя ФВ.
        /// </summary>
        public string DisplayName
        {
            // The Russian name means "node coordinates", while the English one says "Elevation".
            // Both label the same value.
            get { return IoC.LanguageIsEnglish ? "Elevation" : "Координаты узлов"; }
        }
    }
}
