/*
 * Defines the tilt-angle quantity with a fixed Guid and a name that follows the current language;
 * unlike the other quantity classes here, it also supplies its own default formatting.
 */
using System;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Градусы
    /// </summary>
    public class DegreeQuantity : IPhysicalQuantity
    {
        /// <summary>
        /// Id ФВ.
        /// </summary>
        public static readonly Guid IdValue = new Guid("e055f106-7a4f-4925-85f8-6766f530739f");

        /// <inheritdoc/>
        public Guid Id
        {
            get { return IdValue; }
        }

        /// <summary>
        /// Отображаемое имя ФВ.
        /// </summary>
        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Angle tilt" : "Угол наклона"; }
        }
        
        /// <inheritdoc/>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get 
            { 
                // Whole degrees on screen and two decimals in storage; GroupDigits stays at its
                // default, and each read builds a new object.
                return new PhysicalQuantityUnitFormatting 
                { 
                    DigitsAfterCommaForDisplay = 0, 
                    DigitsAfterCommaForStorage = 2
                }; 
            }
        }
    }
}
