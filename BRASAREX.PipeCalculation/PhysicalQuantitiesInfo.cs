/*
 * Describes the specific resistance of a pipe as a quantity, with four units that convert to and
 * from one internal value. The N·s²/m⁹ unit passes values through unchanged, so internal values
 * are in N·s²/m⁹, and the mega unit scales them by one million. The s²/m⁶ and s²/ft⁶ units divide
 * by 1000 and by Conversions.G. The foot unit then also rescales by the sixth power of
 * Conversions.MetersPerFoot. Captions and symbols follow IoC.LanguageIsEnglish on every read, and
 * each unit names its quantity through QuantityId and its system through SystemOfUnitsIds.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
    /// <summary>
    /// Удельное сопротивление водопровода
    /// </summary>
    class PipeSpecificRQuantity : IPhysicalQuantity
    {
        public static readonly Guid IdValue = Guid.Parse("70a067b7-97ce-41aa-9556-556c14cfd1cb");

        public Guid Id => IdValue;

        public string DisplayName
        {
            get
            {
                // There is no else branch: the English branch returns early, so the Russian line
                // runs only when the flag is false.
                if (IoC.LanguageIsEnglish)
                    return "Pipe specific resistance";
                return  "Удельное сопротивление водопровода";
            }
        }

    }
    /// <summary>
    /// Секунда в квадрате на метр в шестой
    /// </summary>
    class PipeSpecificRS2PerM6Unit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = Guid.Parse("af7e9b83-3ecb-4d2a-80be-c42efbd8cb66");

        public Guid Id => IdValue;

        /// <summary>
        /// Groups this unit with the other three under PipeSpecificRQuantity.
        /// </summary>
        public Guid QuantityId => PipeSpecificRQuantity.IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Square second per meter in the sixth degree";
                return  "Секунда в квадрате на метр в шестой";
            }
        }

        public string UnitStr
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "s2/m6";
                return  "с2/м6";
            }
        }

        public double PriorityIndex => 1;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // Listed only under the post-Soviet system.
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 1, DigitsAfterCommaForStorage = 3, GroupDigits = true };

        public double DisplayValue(double internalValue)
        {
            // Divides by 1000 and then by Conversions.G, so an internal value equal to 1000 ×
            // Conversions.G displays as 1. InternalValue multiplies by the same two factors, so a
            // value round-trips up to floating-point rounding.
            return internalValue / 1000 / Conversions.G;
        }

        public double InternalValue(double displayValue)
        {
            return displayValue * 1000 * Conversions.G;
        }
    }
    /// <summary>
    /// Секунда в квадрате на фут в шестой
    /// </summary>
    class PipeSpecificRS2PerFt6Unit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = Guid.Parse("c0e50d17-79b7-4fd3-9c72-5afd7c1f2bb8");

        public Guid Id => IdValue;

        public Guid QuantityId => PipeSpecificRQuantity.IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Square second per foot in the sixth degree";
                return  "Секунда в квадрате на фут в шестой";
            }
        }

        public string UnitStr
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "s2/ft6";
                return  "с2/фт6";
            }
        }

        public double PriorityIndex => 1;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 4, DigitsAfterCommaForStorage = 6, GroupDigits = true };

        public double DisplayValue(double internalValue)
        {
            // Applies the same two divisions as the metre unit, then multiplies by MetersPerFoot
            // to the sixth power. If MetersPerFoot holds the metres in one foot, this turns a
            // per-m⁶ figure into a per-ft⁶ one.
            return internalValue / 1000 / Conversions.G * Math.Pow(Conversions.MetersPerFoot, 6);
        }

        public double InternalValue(double displayValue)
        {
            // Undoes the display conversion: it multiplies by 1000 and Conversions.G, then divides
            // by the same sixth power.
            return displayValue * 1000 * Conversions.G / Math.Pow(Conversions.MetersPerFoot, 6);
        }
    }
    /// <summary>
    /// Ньютон-секунда в квадрате на метр в девятой
    /// </summary>
    class PipeSpecificRNS2PerM9Unit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = Guid.Parse("7b311dd1-b781-43df-8153-3ab8bfa926c4");

        public Guid Id => IdValue;

        public Guid QuantityId => PipeSpecificRQuantity.IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Newton square second per meter in the ninth degree";
                return "Ньютон-секунда в квадрате на метр в девятой";
            }
        }

        public string UnitStr
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "N.s2/m9";
                return "Н.с2/м9";
            }
        }

        public double PriorityIndex => 1;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // Listed under the standard system, like the mega unit below.
                yield return StandardSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Shows and stores whole numbers only.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
        {
            DigitsAfterCommaForDisplay = 0,
            DigitsAfterCommaForStorage = 0,
            GroupDigits = true
        };

        public double DisplayValue(double internalValue)
        {
            // An identity conversion: the internal value is already in this unit, and the factors
            // of the other three units are relative to it.
            return internalValue;
        }

        public double InternalValue(double displayValue)
        {
            return displayValue;
        }
    }
    /// <summary>
    /// Мега ньютон-секунда в квадрате на метр в девятой
    /// </summary>
    public class PipeSpecificRMegaNS2PerM9Unit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = Guid.Parse("0c9a5536-f319-46ff-b47d-94d808563040");

        public Guid Id => IdValue;

        public Guid QuantityId => PipeSpecificRQuantity.IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Mega newton square second per meter in the ninth degree";
                return "Мега ньютон-секунда в квадрате на метр в девятой";
            }
        }

        public string UnitStr
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "MN.s2/m9";
                return "МН.с2/м9";
            }
        }

        /// <summary>
        /// 1.1 distinguishes this unit from the plain N·s²/m⁹ unit of the same system, which uses
        /// 1.
        /// </summary>
        public double PriorityIndex => 1.1;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Sets two display decimals and caps non-zero digits after the comma at two. No storage
        /// precision is set, so storage uses the type's default.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
        {
            DigitsAfterCommaForDisplay = 2,
            MaxNonZeroDigitsAfterComma = 2,
            GroupDigits = true
        };

        public double DisplayValue(double internalValue)
        {
            // Divides by one million: an internal 2,500,000 displays as 2.5, and InternalValue
            // multiplies back.
            return internalValue / 1000000;
        }

        public double InternalValue(double displayValue)
        {
            return displayValue * 1000000;
        }
    }
}
