using System;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Расход воды (Excel)
    /// </summary>
    public class CommonWaterFlowQuantity : IPhysicalQuantity
    {
        /// <summary>
        /// Id ФВ.
        /// </summary>
        public static readonly Guid IdValue = new Guid("7653e82f-cb8c-49e9-b256-cf7a710c94dd");

        /// <inheritdoc/>
        public Guid Id
        {
            // The flow unit binds to this quantity through this Guid.
            get { return IdValue; }
        }

        /// <summary>
        /// Отображаемое имя ФВ.
        /// </summary>
        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Water flow (Excel)" : "Расход воды (Excel)"; }
        }
    }
}
