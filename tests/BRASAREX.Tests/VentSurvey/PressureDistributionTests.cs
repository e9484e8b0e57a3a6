using System;
using BRASAREX.AirflowProperties;
using Xunit;

namespace BRASAREX.Tests.VentSurvey
{
    /// <summary>
    /// Pressure distribution from survey measurements (BRASAREX.VentSurvey's calculation runs
    /// PressureDistributionMethod): nodes without a measured pressure are placed between the
    /// pressures upstream and downstream of them.
    /// </summary>
    public class PressureDistributionTests
    {
        private static readonly Guid Intake = Guid.NewGuid(), Junction = Guid.NewGuid(), Return = Guid.NewGuid();

        /// <summary>
        /// Intake (measured 100) -> junction -> return (measured 0), 10 m3/s through airways of R 1
        /// and 3: drops of 100 and 300.
        /// </summary>
        private static Net<AiredRib, AiredNode> Airway()
        {
            var net = new Net<AiredRib, AiredNode>();
            foreach (var (from, to, r) in new[] { (Intake, Junction, 1.0), (Junction, Return, 3.0) })
            {
                var rib = (AiredRib)net.AddRib(from, to);
                rib.FixedResistance = r;
                rib.Q = 10;
            }
            net.Node(Intake).MeasuredAirP = 100;
            net.Node(Return).MeasuredAirP = 0;
            return net;
        }

        [Fact]
        public void UnmeasuredNodeTakesThePressureDropsShareByResistance()
        {
            var net = Airway();
            Assert.True(new PressureDistributionMethod { UseRibResistances = true, IterationCount = 10 }.Calculate(net));
            Assert.Equal(75, net.Node(Junction).AirP, 6);
            Assert.Equal(100, net.Node(Intake).AirP);

            net = Airway();
            Assert.True(new PressureDistributionMethod { IterationCount = 10 }.Calculate(net));
            Assert.Equal(50, net.Node(Junction).AirP, 6);
        }

        [Fact]
        public void CalculationIsRefusedWithFewerThanTwoMeasuredPressures()
        {
            var net = Airway();
            net.Node(Return).MeasuredAirP = null;
            var method = new PressureDistributionMethod();

            Assert.False(method.Calculate(net));
            Assert.False(string.IsNullOrEmpty(method.ErrorMessage));
        }
    }
}
