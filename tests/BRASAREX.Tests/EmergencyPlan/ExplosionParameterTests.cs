using System;
using BRASAREX.EmergencyPlan.Tasks.Explosion.Distribution;
using BRASAREX.EmergencyPlan.Tasks.Explosion.Distribution.ParameterACalculation;
using Xunit;

namespace BRASAREX.Tests.EmergencyPlan
{
    /// <summary>
    /// Parameter A of the explosion wave at a junction (table 1, formula 1), as the explosion
    /// distribution takes it for a rib that turns off at an angle.
    /// </summary>
    public class ExplosionParameterTests
    {
        [Fact]
        public void ParameterAFallsWithTheTurnAngle()
        {
            // ΔP 0.72: A = 0.72 + 5·0.72²·(1 - 0.25·sin²α) / 1.44; 2.52 straight on, 2.07 at 90°.
            Assert.Equal(2.52, new Table_1_ParameterATypeCalculation(new TwoValue<double, double>(0, 0.72), 0).CalculateA(), 6);
            Assert.Equal(2.07, new Table_1_ParameterATypeCalculation(new TwoValue<double, double>(0, 0.72), 90).CalculateA(), 6);
            Assert.Throws<ArgumentOutOfRangeException>(() => new Table_1_ParameterATypeCalculation(new TwoValue<double, double>(0, 0.72), -1));
        }
    }
}
