using System;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Периметр поперечного сечения выработки.
    /// </summary>
    public class RibPerimeterQuantity : IPhysicalQuantity
    {
        /// <summary>
        /// Id ФВ.
        /// </summary>
        public static readonly Guid IdValue = new Guid("fa946bee-343c-412a-9140-18a1ded16f15");

        /// <inheritdoc/>
        public Guid Id
        {
            // Both perimeter units bind here through this Guid. Changing it breaks them.
            get { return IdValue; }
        }

        /// <summary>
        /// Отображаемое имя ФВ.
        /// </summary>
        public string DisplayName
        {
            // The perimeter is measured around the airway cross-section, alongside the
            // cross-section area quantity.
            get { return IoC.LanguageIsEnglish ? "Perimeter of the airway cross-section" : "Периметр поперечного сечения выработки"; }
        }
    }
}
