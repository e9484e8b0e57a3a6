/*
 * Defines the air calculation methods as a small class hierarchy. AirCalculationMethodBase gives
 * every IAirCalculationMethod member a neutral default, and each sealed subclass adds only a fixed
 * Id, a name in the current language and an order index. ZalrerenMethod groups four methods plus
 * Galravex1Method, and DalnoraMethod lives in its own namespace but uses the same base. Other code
 * asks the selected method which sections or consumer types to hide, as CameraProps does with
 * SupressedPropsSectionIds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Методика расчета количества воздуха в простейшем виде: без коэффициента неравномерности (1),
    /// без шаблонов перемычек, проницаемость поверхности 1, ничего не скрыто, двигатели суммируются.
    /// Методики отличаются идентификатором, названием и тем, что по ним выбирают расчеты составляющих.
    /// </summary>
    internal abstract class AirCalculationMethodBase : IAirCalculationMethod
    {
        public abstract Guid Id { get; }

        public abstract string Name { get; }

        public abstract double OrderIndex { get; }

        /// <summary>
        /// Both arguments are ignored here; an override can vary the factor by level count and vent
        /// doors.
        /// </summary>
        public virtual double VariationFactor(int levelCount, bool hasVentDoors) => 1.0;

        /// <summary>
        /// Returns an empty sequence rather than null, so callers can enumerate it without a null
        /// check.
        /// </summary>
        public virtual IEnumerable<SealWallTemplate> SealWallTemplates => Enumerable.Empty<SealWallTemplate>();

        /// <summary>
        /// Every wall type and surface gets permeability 1 unless a method overrides this.
        /// </summary>
        public virtual double SealSurfacePermeability(SealWallTypes wallType, SealWallSurfaces surface) => 1;

        /// <summary>
        /// CameraProps.IsApplicable returns false when this list holds its id, so a method hides a
        /// section just by listing that section's Guid here.
        /// </summary>
        public virtual IEnumerable<Guid> SupressedPropsSectionIds => Enumerable.Empty<Guid>();

        public virtual IEnumerable<Guid> SupressedConsumerTypeIds => Enumerable.Empty<Guid>();

        public virtual bool ShowEnginesExhaustPanel => false;

        /// <summary>
        /// Engines are combined by summation unless a method overrides this; the exhaust panel
        /// stays hidden with this default.
        /// </summary>
        public virtual AirCalculations EngineCalculation => AirCalculations.Summation;

        public IReadOnlyCollection<HierarchySitesRuleModel> HierarchySitesRule { get; }
    }

    internal sealed class StandardMethod : AirCalculationMethodBase
    {
        /// <summary>
        /// The id is static, so it can be compared without creating the method; Id returns this
        /// same value.
        /// </summary>
        public static readonly Guid IdValue = new Guid("9fbd3f68-3d0b-488f-9135-13e8535e60b0");

        public override Guid Id => IdValue;

        public override string Name => IoC.LanguageIsEnglish ? "Standard" : "Стандартный";

        /// <summary>
        /// Order indexes across the file run from 0 to 14 with no repeats; Standard takes 0 and
        /// Dalnora takes 1.
        /// </summary>
        public override double OrderIndex => 0;
    }

    internal sealed class CyrerixMethod : AirCalculationMethodBase
    {
        public static readonly Guid IdValue = new Guid("10fcf3ee-52b6-48f8-b2a5-3f4abc47f428");

        public override Guid Id => IdValue;

        /// <summary>
        /// The name is the same in both languages, so the language test changes nothing here.
        /// </summary>
        public override string Name => IoC.LanguageIsEnglish ? "Cyrerix" : "Cyrerix";

        public override double OrderIndex => 2;
    }

    internal sealed class EVDATOMethod : AirCalculationMethodBase
    {
        public static readonly Guid IdValue = new Guid("82f8bd20-ec0a-44e3-995e-df76069a19ef");

        public override Guid Id => IdValue;

        public override string Name => IoC.LanguageIsEnglish ? "EVDATO" : "EVDATO";

        public override double OrderIndex => 3;
    }

    internal sealed class PrineRiaMethod : AirCalculationMethodBase
    {
        public static readonly Guid IdValue = new Guid("0aadc252-c89d-4071-90c8-17ef00040905");

        public override Guid Id => IdValue;

        public override string Name => IoC.LanguageIsEnglish ? "PrineRia" : "PrineRia";

        public override double OrderIndex => 4;
    }

    internal sealed class MelnoroMethod : AirCalculationMethodBase
    {
        public static readonly Guid IdValue = new Guid("db23842b-1c52-4990-b27c-781a77a383f6");

        public override Guid Id => IdValue;

        public override string Name => IoC.LanguageIsEnglish ? "Melnoro" : "Melnoro";

        public override double OrderIndex => 5;
    }

    /// <summary>
    /// Derives from ZalrerenMethod, declared further down, so an "is ZalrerenMethod" test matches
    /// it too.
    /// </summary>
    internal sealed class Galravex1Method : ZalrerenMethod
    {
        public static readonly Guid IdValue = new Guid("9c502b34-f5e3-409c-b035-4d188b5b00e6");

        public override Guid Id => IdValue;

        public override string Name => IoC.LanguageIsEnglish ? "Galravex 1" : "Galravex 1";

        public override double OrderIndex => 6;
    }

    internal sealed class TalnovexMethod : AirCalculationMethodBase
    {
        public static readonly Guid IdValue = new Guid("b6444f95-a5f8-4267-8977-99df99284e5a");

        public override Guid Id => IdValue;

        public override string Name => IoC.LanguageIsEnglish ? "Talnovex" : "Talnovex";

        public override double OrderIndex => 7;
    }

    internal sealed class CydetecMethod : AirCalculationMethodBase
    {
        public static readonly Guid IdValue = new Guid("9935232d-d072-4090-bf08-593c0db58bf9");

        public override Guid Id => IdValue;

        public override string Name => IoC.LanguageIsEnglish ? "Cydetec" : "Cydetec";

        public override double OrderIndex => 8;
    }

    internal sealed class BranotixMethod : AirCalculationMethodBase
    {
        public static readonly Guid IdValue = new Guid("e5a17f92-1366-42ed-9c57-c29a2e8d42b7");

        public override Guid Id => IdValue;

        public override string Name => IoC.LanguageIsEnglish ? "Branotix" : "Branotix";

        public override double OrderIndex => 9;
    }

    internal sealed class RenvitroMethod : AirCalculationMethodBase
    {
        public static readonly Guid IdValue = new Guid("061f3260-291a-4205-913e-3eca37e0fa0a");

        public override Guid Id => IdValue;

        public override string Name => IoC.LanguageIsEnglish ? "Renvitro" : "Renvitro";

        public override double OrderIndex => 10;
    }

    /// <summary>
    /// Методики рудников Zalreren
    /// </summary>
    internal abstract class ZalrerenMethod : AirCalculationMethodBase
    {
    }

    /// <summary>
    /// Like the other Zalreren methods, it adds nothing to the shared defaults but an id, a
    /// localized name and an order index.
    /// </summary>
    internal sealed class GorozubovskoeMethod : ZalrerenMethod
    {
        public static readonly Guid IdValue = new Guid("3856fc7e-8b4b-41bb-91a1-1fd6fb980d2a");

        public override Guid Id => IdValue;

        public override string Name => IoC.LanguageIsEnglish ? "Gorozubovskoe" : "Горозубовское";

        public override double OrderIndex => 11;
    }

    internal sealed class OctyabrskoeMethod : ZalrerenMethod
    {
        public static readonly Guid IdValue = new Guid("e8d87af4-78b9-4a1e-a48b-50fe223744dd");

        public override Guid Id => IdValue;

        public override string Name => IoC.LanguageIsEnglish ? "Octyabrskoe" : "Октябрьское";

        public override double OrderIndex => 12;
    }

    internal sealed class TalnahskoeMethod : ZalrerenMethod
    {
        public static readonly Guid IdValue = new Guid("46fb3808-8853-43dd-889a-c597b4ef2845");

        public override Guid Id => IdValue;

        public override string Name => IoC.LanguageIsEnglish ? "Talnahskoe" : "Талнахское";

        public override double OrderIndex => 13;
    }

    internal sealed class KalargonskoeMethod : ZalrerenMethod
    {
        public static readonly Guid IdValue = new Guid("489b1b47-4bd0-481d-8722-a1d66395dae3");

        public override Guid Id => IdValue;

        public override string Name => IoC.LanguageIsEnglish ? "Kalargonskoe" : "Каларгонское";

        public override double OrderIndex => 14;
    }
}

namespace BRASAREX.AirRequirements.Calculation.Methods.Dalnora
{

    /// <summary>
    /// Sits in a separate namespace, but it derives from the same base and its order index 1 places
    /// it right after Standard.
    /// </summary>
    internal sealed class DalnoraMethod : AirCalculationMethodBase
    {
        public static readonly Guid IdValue = new Guid("d8a0c868-e070-492c-bb1c-7c2e9768af6d");

        public override Guid Id => IdValue;

        public override string Name => IoC.LanguageIsEnglish ? "Dalnora" : "Дальнора";

        public override double OrderIndex => 1;
    }
}
