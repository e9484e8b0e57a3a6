/*
 * Computes EVDATO air requirements for an engine from CO, NOx and oxygen, then scales and floors
 * them. CO and NOx come either from measured exhaust concentrations or from specific emissions per
 * power. Oxygen is added only when the initial O2 level exceeds 20. The factors are then reduced
 * when the section holds several engines and by the duty-cycle ratio. The horsepower minimum is
 * checked last, so it is never scaled down.
 */
using System;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class EVDATOEngineCalculation : IAirComponentCalculation
    {
        public bool IsApplicable(IAirComponent component) => 
            component.TypeId == Engine.IdValue && AirService.Default.MethodId == EVDATOMethod.IdValue;

        public double Priority => 3;
        public double MinQPerHorsepower { get; set; } = 1.5;
        public bool UseDutyCycleTime { get; set; } = true;

        public static readonly double AirDensity = 1.23; //кг/куб.м
        public const double L0 = 14.42;
        public static readonly double COThreshold = 0.0017;
        public static readonly double NOxThreshold = 0.00026;
        public static readonly double CODensity = 1.15; //кг/куб.м
        public static readonly double NOxDensity = 2.1; //кг/куб.м

        public AirConsumption Calculate(IAirComponent component, MineSection section)
        {
            var result = new AirConsumption();
            var P = AirComponentProps.EnginePower(component, 95);
            var definitionType = AirComponentProps.DefinitionType(component);
            // Any other definition type sets no CO or NOx factor, leaving oxygen and the floor to
            // decide the result.
            if (definitionType == DefinitionTypes.Measurement)
            {
                var xe = AirComponentProps.COConcentration(component);
                var yk = AirComponentProps.NOxConcentration(component);
                var V = AirComponentProps.VolumeOfCylinders(component);
                var n = AirComponentProps.RotationSpeed(component) / 60;

                // Exhaust flow is cylinder volume times revolutions per second, halved. A scrubber
                // scales it by the square root of mixing-chamber area over exhaust-pipe area.
                var Qg = V * n / 2;
                if (AirComponentProps.HasScrubber(component))
                {
                    var Fs = AirComponentProps.MixingChamberArea(component);
                    var Ft = AirComponentProps.ExhaustPipeArea(component);
                    Qg *= Math.Sqrt(Fs/Ft);
                }

                var qCO = xe / COThreshold * Qg;
                var qNOx = yk / NOxThreshold * Qg;
                result.SetFactorQ(COFactor.IdValue, qCO);
                result.SetFactorQ(NOxFactor.IdValue, qNOx);
            }
            else if (definitionType == DefinitionTypes.FuelConsumption)
            {
                var ge_CO = AirComponentProps.COSpecificEmission(component);
                var ge_NOx = AirComponentProps.NOxSpecificEmission(component);

                var qCO = 1.66 * ge_CO / COThreshold / CODensity * P / 60;
                var qNOx = 1.66 * ge_NOx / NOxThreshold / NOxDensity * P / 60;
                result.SetFactorQ(COFactor.IdValue, qCO);
                result.SetFactorQ(NOxFactor.IdValue, qNOx);
            }

            var g = AirComponentProps.FuelConsumption(component);
            var Ol = AirComponentProps.InitialO2C(component);
            // Requiring Ol above 20 also keeps the divisor Ol - 20 positive.
            if (Ol > 20)
            {
                var qO = 302.82 * P * g /3600 / AirDensity / (Ol - 20);
                result.SetFactorQ(O2Factor.IdValue, qO);
            }
            
            // Counts engines in the whole section, including this one: three or more take 0.85 of
            // every factor, and two take 0.9.
            var enginesCount = MineSectionProps.Components(section).Count(c => c.TypeId == Engine.IdValue);
            if (enginesCount > 2)
                result = result.Fraction(0.85);
            else if (enginesCount > 1)
                result = result.Fraction(0.9);

            if (UseDutyCycleTime)
            {
                var ti = AirComponentProps.DutyCycle(component);
                var Ti = AirComponentProps.LocalPeriod(component);
                // Ti / ti is capped at 1, so a period of 45 against a duty cycle of 60 gives 0.75,
                // and a longer period never raises the result; a ti of 0 or less skips the step.
                if (ti > 0)
                    result = result.Fraction(Math.Min(Ti / ti, 1));
            }
            // For example, 100 horsepower at 1.5 per horsepower gives 150 / 60 = 2.5. When the
            // largest factor is below this floor, only NOx is raised to it, and the note records
            // this in the selected language.
            var qmin = new EnginePowerHorsepowerUnit().DisplayValue(P) * MinQPerHorsepower / 60;
            if (result.MaxQ < qmin)
            {
                result.SetFactorQ(NOxFactor.IdValue, qmin);
                result.Notes = IoC.LanguageIsEnglish ? "Min air quantity per horsepower used" : "Использована условная норма расхода";
            }
            return result;
        }
    }
}
