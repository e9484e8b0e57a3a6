using System;
using BRASAREX.EmergencyPlan;
using BRASAREX.WelmeRen.Common;
using Xunit;

namespace BRASAREX.Tests.EmergencyPlan
{
    /// <summary>
    /// The walking and oxygen regulations give a rescue group's speed and oxygen flow for an
    /// incline, interpolated between table rows or taken from the row at or below it.
    /// </summary>
    [Collection("EmergencyPlanServices")]
    public class RegulationsTests
    {
        public RegulationsTests()
        {
            IoC.SkipAssemblyLoading = true;
        }

        [Fact]
        public void RescueGroupSpeedAndOxygenFlowFollowTheTable()
        {
            var options = TimeMovementOptions.Default;
            var regulations = RegulationsService.Default;
            var interpolation = options.UseInterpolationForRescueGroups;
            try
            {
                // Moving down a 0.6 m working: 7 m/min at 10°, 6 at 15°; oxygen 26 and 31.
                options.UseInterpolationForRescueGroups = true;
                Assert.Equal(6.6, regulations.RescueGroupSpeed(12, 0.6, RescuersWorkType.MoveDown), 10);
                Assert.Equal(28, regulations.RescueGroupOxygenFlow(12, 0.6, RescuersWorkType.MoveDown), 10);
                Assert.Equal(1.3, regulations.RescueGroupSpeed(80, 0.6, RescuersWorkType.MoveDown), 10);

                options.UseInterpolationForRescueGroups = false;
                Assert.Equal(7.0, regulations.RescueGroupSpeed(12, 0.6, RescuersWorkType.MoveDown), 10);
                Assert.Equal(26, regulations.RescueGroupOxygenFlow(12, 0.6, RescuersWorkType.MoveDown), 10);
                // A height below the table has no rows.
                Assert.Equal(0, regulations.RescueGroupSpeed(12, 0.5, RescuersWorkType.MoveDown));

                Assert.Throws<ArgumentOutOfRangeException>(() => regulations.RescueGroupSpeed(95, 0.6, RescuersWorkType.MoveDown));
            }
            finally
            {
                options.UseInterpolationForRescueGroups = interpolation;
            }
        }
    }
}
