using System;
using System.Collections.Generic;
using BRASAREX.AirflowProperties;
using BRASAREX.Heat;
using Xunit;

namespace BRASAREX.Tests.Heat
{
    /// <summary>
    /// The rock heat model of one airway as OneRibRockHeatCalculationTask steps it: each length part
    /// is a rock layer calculation (rock rings from the wall to the heat-levelling jacket, air in the
    /// part), the step is the air's transit time of one part, the ventilation schemes follow each
    /// other by their durations.
    /// </summary>
    public class RockHeatModelTests
    {
        [Fact]
        public void OneStepCoolsTheWallAndWarmsTheAir()
        {
            // 1 m part, working radius 1 m, one ring 1 m thick (jacket at 2 m), rock and untouched
            // rock at 20 °C, air at 10 °C, heat transfer factor 5, 1 s step (10 m3/s through a 10 m2
            // working cut in 1 part of 1 m). Ring: rho c V = 895 * 2100 * 3 pi; wall 2 pi m2; jacket
            // 4 pi m2 half a ring away: T = (rho c V 20 + 5 * 2 pi * 10 + 3.5 * 4 pi * 20 / 0.5)
            // / (rho c V + 5 * 2 pi + 3.5 * 4 pi / 0.5) = 20 - 100 / 5638538. Air: (1.22 pi 1005 * 10
            // + 5 * 2 pi * 20) / (1.22 pi 1005 + 10 pi) = 10.08090.
            var layer = new RockLayerHeatCalculation();
            layer.Initialize(1, 1, RockLayerHeatCalculation.CreatePartRadiusDeltas(1, 1, 2), new[] { 20.0 });
            layer.UntouchedRockTemperature = 20;
            layer.PreviousAirTemperature = 10;
            layer.HeatEmissionFactor = WallHeatSource.CalculateHeatEmissionFactor(1, null, null, 5, 1);
            layer.TimeDelta = OneRibRockHeatCalculationTask.FindTimeDelta(10, 1, 10, 1);

            Assert.True(layer.Run());

            Assert.Equal(1, layer.TimeDelta);
            Assert.Equal(20 - 100.0 / 5638538, layer.NextPartTemperatures[0], 9);
            Assert.Equal(10.08090, layer.NextAirTemperature, 5);
        }

        [Fact]
        public void SchemesFollowEachOtherByDuration()
        {
            var first = new RockVentilationScheme { DurationInDays = 1 };
            var second = new RockVentilationScheme { DurationInDays = 2 };
            var schemes = new List<RockVentilationScheme> { first, second };

            Assert.Same(first, OneRibRockHeatCalculationTask.VentScheme(null, schemes, 0));
            Assert.Same(first, OneRibRockHeatCalculationTask.VentScheme(first, schemes, 86400));
            Assert.Same(second, OneRibRockHeatCalculationTask.VentScheme(first, schemes, 86401));
            Assert.Same(second, OneRibRockHeatCalculationTask.VentScheme(second, schemes, 1e9));
            Assert.Null(OneRibRockHeatCalculationTask.VentScheme(null, new List<RockVentilationScheme>(), 0));
        }

        [Fact]
        public void SchemeWithoutFlowGivesOneSecondStep()
        {
            Assert.Equal(1.0, OneRibRockHeatCalculationTask.FindTimeDelta(0, 100, 10, 5));
        }

        [Fact]
        public void BadGeometryGivesOneSecondStep()
        {
            Assert.Equal(1.0, OneRibRockHeatCalculationTask.FindTimeDelta(10, 0, 10, 5));
            Assert.Equal(1.0, OneRibRockHeatCalculationTask.FindTimeDelta(10, 100, 10, 0));
            Assert.Equal(20.0, OneRibRockHeatCalculationTask.FindTimeDelta(-10, 100, 10, 5));
        }
    }
}
