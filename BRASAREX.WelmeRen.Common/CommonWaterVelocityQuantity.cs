using System;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Скорость воды (Excel)
    /// </summary>
    public class CommonWaterVelocityQuantity : IPhysicalQuantity
    {
        /// <summary>
        /// Id ФВ.
        /// </summary>
        public static readonly Guid IdValue = new Guid("7406f7ed-6e52-4380-929f-5fb55e3e0c6f");

        /// <inheritdoc/>
        public Guid Id
        {
            // The velocity unit points here through this Guid.
            get { return IdValue; }
        }

        /// <summary>
        /// Отображаемое имя ФВ.
        /// </summary>
        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Water velocity (Excel)" : "Скорость воды (Excel)"; }
        }
    }
}
