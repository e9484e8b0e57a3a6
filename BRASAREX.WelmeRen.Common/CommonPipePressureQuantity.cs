using System;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Давление в трубе (Excel)
    /// </summary>
    public class CommonPipePressureQuantity : IPhysicalQuantity
    {
        /// <summary>
        /// Id ФВ.
        /// </summary>
        public static readonly Guid IdValue = new Guid("e37ca23c-8843-40e0-ac73-1c6071e400bf");

        /// <inheritdoc/>
        public Guid Id
        {
            // Units refer to this quantity through this Guid. Changing it orphans the MPa unit.
            get { return IdValue; }
        }

        /// <summary>
        /// Отображаемое имя ФВ.
        /// </summary>
        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Pipe pressure (Excel)" : "Давление в водопроводе (Excel)"; }
        }
    }
}
