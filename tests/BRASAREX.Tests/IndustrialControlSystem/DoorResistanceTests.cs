using System;
using BRASAREX.IndustrialControlSystem;
using Xunit;

namespace BRASAREX.Tests.IndustrialControlSystem
{
    /// <summary>
    /// An automatic door's resistance from its opening angle, as the door panel and the ICS
    /// modelling set it: interpolated between the sampled angles, angles outside 0..90 refused.
    /// </summary>
    public class DoorResistanceTests
    {
        [Theory]
        [InlineData(15.0, 0.00132517838939857)]
        [InlineData(90.0, 3.1073394495412843)]
        public void ResistanceIsInterpolatedFromTheSampledAngles(double angle, double resistance)
        {
            Assert.Equal(resistance, IcsModelingTask.CalculateDoorR(angle), 12);
        }

        [Theory]
        [InlineData(-1.0)]
        [InlineData(90.5)]
        public void AngleOutsideTheSamplesIsRefused(double angle)
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => IcsModelingTask.CalculateDoorR(angle));
        }
    }
}
