using System;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Сопротивление трению кг/м³ (Alpha).
    /// </summary>
    public class RibFrictionFactorQuantity : IPhysicalQuantity
    {
        /// <summary>
        /// Id ФВ.
        /// </summary>
        public static readonly Guid IdValue = new Guid("98b358c5-e24e-4a62-bdd6-732c46e6f358");

        /// <inheritdoc/>
        public Guid Id
        {
            // All three friction units point here through this Guid.
            get { return IdValue; }
        }

        /// <summary>
        /// Отображаемое имя ФВ.
        /// </summary>
        public string DisplayName
        {
            // The Russian name calls it the alpha coefficient of the airway walls. The English one
            // says "Friction factor".
            get { return IoC.LanguageIsEnglish ? "Friction factor" : "Коэффициент альфа у стенок выработки"; }
        }
    }
}
