/*
 * Defines the fixed set of factors for air requirement calculations: flow separation, its
 * recirculation variant, minimum air velocity, oxygen, several gases, heat, dust and battery gas.
 * Each factor gives a constant id, a localized full name, a short label, a sort index and a flag
 * for whether recirculation is allowed. The sort index, not the order of declaration, sets where a
 * factor stands among the others, running from -1 for flow separation up to 12 for battery gas.
 * Only the flow separation and minimum velocity factors allow recirculation; all others return
 * false.
 */
using System;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    #region Factors

    /// <summary>
    /// Разделение потока
    /// </summary>
    internal class SeparationFactor : IAirCalculationFactor
    {
        /// <summary>
        /// Fixed identifier that stored data uses to refer to this factor.
        /// </summary>
        public static readonly Guid IdValue = new Guid("AA6AEEF8-F6C7-43D9-B847-8CD06C5F3244");

        public Guid Id => IdValue;
        /// <summary>
        /// Both names are chosen on every read, so they follow the current language setting.
        /// </summary>
        public string Name => IoC.LanguageIsEnglish ? "Flow separation" : "Разделение потока";
        public string ShortName => IoC.LanguageIsEnglish ? "Separ" : "Разд";
        /// <summary>
        /// At -1 this factor sorts before every other factor in this file, including its
        /// recirculation variant at 0.
        /// </summary>
        public double OrderIndex => -1;
        /// <summary>
        /// One of the two factors here that allow recirculation; the other is minimum air velocity.
        /// </summary>
        public bool AllowsRecirculation => true;
    }

    /// <summary>
    /// Разделение потока (рециркуляция)
    /// </summary>
    internal class RecSeparationFactor : IAirCalculationFactor
    {
        public static readonly Guid IdValue = new Guid("AB70DE36-7520-419D-8C37-65DC9D75C4E2");

        public Guid Id => IdValue;
        public string Name => IoC.LanguageIsEnglish ? "Flow separation (recirculation)" : "Разделение потока (рециркуляция)";
        /// <summary>
        /// The asterisk in the short label tells this variant apart from plain flow separation.
        /// </summary>
        public string ShortName => IoC.LanguageIsEnglish ? "Separ*" : "Разд*";
        public double OrderIndex => 0;
        /// <summary>
        /// Unlike plain flow separation, this variant does not allow recirculation.
        /// </summary>
        public bool AllowsRecirculation => false;
    }

    internal class O2Factor : IAirCalculationFactor
    {
        public static readonly Guid IdValue = new Guid("ADDE32AD-8C74-405B-B375-3439A46BF072");

        public Guid Id => IdValue;
        public string Name => IoC.LanguageIsEnglish ? "Oxygen" : "Кислород";
        /// <summary>
        /// Short label is a chemical formula, so it is the same in both languages.
        /// </summary>
        public string ShortName => "O2";
        public double OrderIndex => 1;
        public bool AllowsRecirculation => false;
    }

    internal class VMinFactor : IAirCalculationFactor
    {
        public static readonly Guid IdValue = new Guid("A547C801-4D01-4323-8979-B7B99E19A6E3");

        public Guid Id => IdValue;
        public string Name => IoC.LanguageIsEnglish ? "Min air velocity" : "Минимальная скорость воздуха";
        public string ShortName => "Vmin";
        public double OrderIndex => 2;
        /// <summary>
        /// Allows recirculation, like plain flow separation; the other factors here do not.
        /// </summary>
        public bool AllowsRecirculation => true;
    }

    internal class CH4Factor : IAirCalculationFactor
    {
        public static readonly Guid IdValue = new Guid("B9AFCB19-44F5-44B0-982E-C53A697B111E");

        public Guid Id => IdValue;
        public string Name => IoC.LanguageIsEnglish ? "Methane" : "Метан";
        public string ShortName => "CH4";
        public double OrderIndex => 3;
        public bool AllowsRecirculation => false;
    }

    internal class CO2Factor : IAirCalculationFactor
    {
        public static readonly Guid IdValue = new Guid("169bcb8c-0e9a-427b-9d3e-588580bf9fc1");

        public Guid Id => IdValue;
        public string Name => IoC.LanguageIsEnglish ? "Carbon dioxide" : "Углекислый газ";
        public string ShortName => "CO2";
        /// <summary>
        /// At 5.1 this sorts right after carbon monoxide at 5 and before nitrogen oxides at 6,
        /// although it is declared before carbon monoxide.
        /// </summary>
        public double OrderIndex => 5.1;
        public bool AllowsRecirculation => false;
    }

    internal class COFactor : IAirCalculationFactor
    {
        public static readonly Guid IdValue = new Guid("0940bbdb-b325-4292-9e09-e18f2785817d");

        public Guid Id => IdValue;
        public string Name => IoC.LanguageIsEnglish ? "Carbon monoxide" : "Окись углерода";
        public string ShortName => "CO";
        /// <summary>
        /// Sits at 5, directly ahead of carbon dioxide at 5.1.
        /// </summary>
        public double OrderIndex => 5;
        public bool AllowsRecirculation => false;
    }

    internal class NOxFactor : IAirCalculationFactor
    {
        public static readonly Guid IdValue = new Guid("E28B896F-796C-420C-85FE-BD115E17DD3D");

        public Guid Id => IdValue;
        public string Name => IoC.LanguageIsEnglish ? "Nitrogen oxides" : "Окислы азота";
        public string ShortName => "NOx";
        public double OrderIndex => 6;
        public bool AllowsRecirculation => false;
    }

    internal class H2SFactor : IAirCalculationFactor
    {
        public static readonly Guid IdValue = new Guid("4DB7C7A5-9F4E-4DD1-BB64-9C36BD3152C6");

        public Guid Id => IdValue;
        public string Name => IoC.LanguageIsEnglish ? "Hydrogen sulfide" : "Сероводород";
        public string ShortName => "H2S";
        public double OrderIndex => 7;
        public bool AllowsRecirculation => false;
    }

    internal class SO2Factor : IAirCalculationFactor
    {
        public static readonly Guid IdValue = new Guid("F4F5C9EE-DAD1-4651-AB42-4B43B40327EF");

        public Guid Id => IdValue;
        public string Name => IoC.LanguageIsEnglish ? "Sulfur dioxide" : "Сернистый газ";
        public string ShortName => "SO2";
        public double OrderIndex => 8;
        public bool AllowsRecirculation => false;
    }

    internal class HeatFactor : IAirCalculationFactor
    {
        public static readonly Guid IdValue = new Guid("E76C2A38-B0A4-4698-BD08-77A4D650314C");

        public Guid Id => IdValue;
        public string Name => IoC.LanguageIsEnglish ? "Heat" : "Тепло";
        /// <summary>
        /// Short label is a single letter chosen by language, unlike the gas factors, which use
        /// formulas.
        /// </summary>
        public string ShortName => IoC.LanguageIsEnglish ? "H" : "Т";
        public double OrderIndex => 9;
        public bool AllowsRecirculation => false;
    }

    internal class DustFactor : IAirCalculationFactor
    {
        public static readonly Guid IdValue = new Guid("A3BED6FD-2A1E-4BBA-9DEE-F1D2D8F407AD");

        public Guid Id => IdValue;
        public string Name => IoC.LanguageIsEnglish ? "Dust" : "Пыль";
        public string ShortName => IoC.LanguageIsEnglish ? "D" : "П";
        /// <summary>
        /// Sorts after heat at 9 and before manganese dioxide at 11.
        /// </summary>
        public double OrderIndex => 10;
        public bool AllowsRecirculation => false;
    }

    internal class MnO2Factor : IAirCalculationFactor
    {
        public static readonly Guid IdValue = new Guid("55f00c8f-23aa-4e77-98c1-9a83a69ba10a");

        public Guid Id => IdValue;
        public string Name => IoC.LanguageIsEnglish ? "Manganese dioxide" : "Оксид марганца";
        public string ShortName => "MnO2";
        public double OrderIndex => 11;
        public bool AllowsRecirculation => false;
    }

    internal class BatteryGasFactor : IAirCalculationFactor
    {
        public static readonly Guid IdValue = new Guid("3df602ab-a6bb-418e-873f-e32d5217cb1b");

        public Guid Id => IdValue;
        public string Name => IoC.LanguageIsEnglish ? "Battery gas" : "Газы из аккумуляторов";
        /// <summary>
        /// Index 12 is the highest in this file, so battery gas sorts last among these factors.
        /// </summary>
        public string ShortName => IoC.LanguageIsEnglish ? "B.G" : "Акк";
        public double OrderIndex => 12;
        public bool AllowsRecirculation => false;
    }

    #endregion

}
