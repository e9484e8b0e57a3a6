namespace BRASAREX.WelmeRen.Common
{
    using System;
    using System.Collections.Generic;
    
    
    /// <summary>
    /// Tilt angle in degrees. The stored value is also in degrees, so no conversion is done in
    /// either direction.
    /// </summary>
    public class TiltDegreeUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Id единицы ФВ.
        /// </summary>
        public static readonly Guid IdValue = new Guid("f0dd07f8-4782-4574-a3d2-22f998cb26ef");

        /// <inheritdoc/>
        public Guid Id
        {
            get { return IdValue; }
        }

        /// <inheritdoc/>
        public Guid QuantityId
        {
            get { return DegreeQuantity.IdValue; }
        }

        /// <summary>
        /// Отображаемое имя единицы ФВ.
        /// </summary>
        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Angle tilt" : "Угол наклона"; }
        }

        /// <inheritdoc/>
        public string UnitStr
        {
            // Both language branches return the same degree sign.
            get { return IoC.LanguageIsEnglish ? "°" : "°"; }
        }

        /// <inheritdoc/>
        public double PriorityIndex
        {
            get { return 1; }
        }
        
        /// <inheritdoc/>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get 
            {
                // Both metric systems list this unit. No imperial unit is shown for the angle.
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        /// <inheritdoc/>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get 
            { 
                // The angle shows as whole degrees, so 12.6° shows as 13. Storage keeps 0.01°.
                return new PhysicalQuantityUnitFormatting 
                { 
                    DigitsAfterCommaForDisplay = 0, 
                    DigitsAfterCommaForStorage = 2
                };
            }
        }

        /// <inheritdoc/>
        public double DisplayValue(double internalValue)
        {
            // Пересчет значения из условного внутреннего формата в отображаемый формат.
            // Тут условно, что внутри текущее значение в градусах.
            return internalValue;
        }

        /// <inheritdoc/>
        public double InternalValue(double displayValue)
        {
            // Пересчет значения из отображаемого формата во внутренний формат
            return displayValue;
        }
    }
}
