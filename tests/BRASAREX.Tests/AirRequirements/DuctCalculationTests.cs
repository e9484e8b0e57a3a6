using System;
using BRASAREX.AirRequirements;
using BRASAREX.WelmeRen.Common;
using Xunit;

namespace BRASAREX.Tests.AirRequirements
{
    /// <summary>
    /// The ventilation-duct calculation of an auxiliary fan (the standard method that FanProps and
    /// FanCalculation ask AirService for): the duct's resistance and leakage factor by duct type,
    /// checked against values worked out by hand.
    /// </summary>
    [Collection("IoC")]
    public class DuctCalculationTests
    {
        private static StandardDuctMethod Duct(DuctTypes type, double diameter, double length, int turns90 = 0)
        {
            IoC.SkipAssemblyLoading = true;
            return new StandardDuctMethod
            {
                DuctType = type, DuctDiameter = diameter, DuctTotalLength = length, DuctSectionLength = 10,
                Duct90Turns = turns90, DuctDeterioration = DuctDeteriorations.Average
            };
        }

        [Fact]
        public void FlexibleAndRigidDuctsGiveTheirResistanceAndLeakage()
        {
            // Flexible 0.5 m, 100 m, two 90° turns: 100 + 20 * 0.5 * 2 = 120 m, between 10 (100 m) and 14 (150 m);
            // 100 / 10 = 10 sections, between 1.07 (8) and 1.11 (11).
            var flexible = Duct(DuctTypes.Flexible, 0.5, 100, turns90: 2);
            Assert.Equal(11.6, flexible.Resistance(), 6);
            Assert.Equal(1.07 + 0.04 * 2 / 3, flexible.LeakageFactor(), 6);

            // Rigid 0.5 m, 100 m, average wear: 6.5 * 0.00035 * 100 / 0.5^5 = 7.28;
            // (0.002 * 0.5 * 100 / 10 / 3 * sqrt(7.28) + 1)^2.
            var rigid = Duct(DuctTypes.Rigid, 0.5, 100);
            Assert.Equal(7.28, rigid.Resistance(), 6);
            Assert.Equal(Math.Pow(0.01 / 3 * Math.Sqrt(7.28) + 1, 2), rigid.LeakageFactor(), 6);
        }

        [Fact]
        public void InputsOutsideTheTablesGiveTheCapAndBadLengthsAreIgnored()
        {
            Assert.Equal(StandardDuctMethod.MaxResistance, Duct(DuctTypes.Flexible, 0.25, 100).Resistance());
            // 0.45 m is tabled up to 800 m.
            Assert.Equal(StandardDuctMethod.MaxResistance, Duct(DuctTypes.Flexible, 0.45, 900).Resistance());

            var duct = Duct(DuctTypes.Flexible, 0.5, 100);
            duct.DuctTotalLength = -5;
            duct.DuctSectionLength = 0;
            Assert.Equal(10, duct.Resistance(), 6);

            // A section longer than the duct counts as one section: the table's first value.
            duct.DuctTotalLength = 5;
            Assert.Equal(5, duct.DuctSectionLength);
            Assert.Equal(1.04, duct.LeakageFactor(), 6);
        }
    }
}
