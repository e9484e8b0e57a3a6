using System;
using BRASAREX.EmergencyPlan;
using BRASAREX.WelmeRen.Common;
using Xunit;

namespace BRASAREX.Tests.EmergencyPlan
{
    /// <summary>
    /// The walking and oxygen regulations give a worker's speed and a rescue group's speed and
    /// oxygen flow for an incline, interpolated between table rows or taken from the row at or below it.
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

                // On the level a 1.2 m working is walked as fast down as up in breathable air:
                // 28.8 m/min, 26.2 halfway to the 10° row (23.6).
                Assert.Equal(28.8, regulations.RescueGroupSpeed(0, 1.2, RescuersWorkType.MoveDownBreathableAtmosphere), 10);
                options.UseInterpolationForRescueGroups = true;
                Assert.Equal(26.2, regulations.RescueGroupSpeed(5, 1.2, RescuersWorkType.MoveDownBreathableAtmosphere), 10);
            }
            finally
            {
                options.UseInterpolationForRescueGroups = interpolation;
            }
        }

        /// <summary>
        /// A worker's exit time: each segment of the path is walked at the speed the walking table
        /// gives for its incline (up positive, down negative), time = length / (speed · 60) minutes.
        /// </summary>
        [Fact]
        public void WorkerWalksAtTheTableSpeedForTheIncline()
        {
            var options = TimeMovementOptions.Default;
            var regulations = RegulationsService.Default;
            var manual = options.IsManualWorkerSpeed;
            var interpolation = options.UseInterpolationForWorkers;
            try
            {
                options.IsManualWorkerSpeed = false;
                regulations.UpdateWorkerSpeeds();

                // 25° up lies between 0.5 m/s at 20° and 1/3 at 30°: 0.41667 m/s, so 120 m take
                // 120 / (0.41667 · 60) = 4.8 min; 25° down between 2/3 and 5/12: 0.54167.
                options.UseInterpolationForWorkers = true;
                Assert.Equal(4.8, 120 / (regulations.WorkerSpeed(25) * 60), 6);
                Assert.Equal(0.541667, regulations.WorkerSpeed(-25), 6);
                Assert.Equal(1.0, regulations.WorkerSpeed(0), 6);

                // Without interpolation the row at or below the incline is taken.
                options.UseInterpolationForWorkers = false;
                Assert.Equal(0.5, regulations.WorkerSpeed(25), 6);
                Assert.Equal(2.0 / 3.0, regulations.WorkerSpeed(-25), 6);

                // The regulations form's manual set: 0.875 m/s on the level.
                options.IsManualWorkerSpeed = true;
                regulations.UpdateWorkerSpeeds();
                Assert.Equal(0.875, regulations.WorkerSpeed(0), 6);

                Assert.Throws<ArgumentOutOfRangeException>(() => regulations.WorkerSpeed(95));
            }
            finally
            {
                options.IsManualWorkerSpeed = manual;
                options.UseInterpolationForWorkers = interpolation;
                regulations.UpdateWorkerSpeeds();
            }
        }
    }
}
