using System;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Диаметр трубы (Excel)
    /// </summary>
    public class CommonPipeDiameterQuantity : IPhysicalQuantity
    {
        /// <summary>
        /// Id ФВ.
        /// </summary>
        public static readonly Guid IdValue = new Guid("43cb8d69-51a8-4b91-af27-8a08a2656284");

        /// <inheritdoc/>
        public Guid Id
        {
            // The quantity is found by this fixed Guid, so changing it breaks every unit whose
            // QuantityId points here.
            get { return IdValue; }
        }

        /// <summary>
        /// Отображаемое имя ФВ.
        /// </summary>
        public string DisplayName
        {
            // The Russian name says "водопровод" where the type summary says "труба". Both refer
            // to the same quantity.
            get { return IoC.LanguageIsEnglish ? "Pipe diameter (Excel)" : "Диаметр водопровода (Excel)"; }
        }
    }
}
