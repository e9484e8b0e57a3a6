using System;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Длина выработки.
    /// </summary>
    public class RibLengthQuantity : IPhysicalQuantity
    {
        /// <summary>
        /// Id ФВ.
        /// </summary>
        public static readonly Guid IdValue = new Guid("f02bff0d-016d-4731-8bbd-1dc9eaa71456");

        /// <inheritdoc/>
        public Guid Id
        {
            // The length units in metres, kilometres, feet and miles all bind here through this
            // Guid.
            get { return IdValue; }
        }

        /// <summary>
        /// Отображаемое имя ФВ.
        /// </summary>
        public string DisplayName
        {
            // "Rib" in the type names corresponds to the airway in the display names.
            get { return IoC.LanguageIsEnglish ? "Airway length" : "Длина выработки"; }
        }
    }
}
