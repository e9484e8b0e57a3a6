using System;
using System.Collections.Generic;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using Xunit;

namespace BRASAREX.Tests.VentSurvey
{
    /// <summary>
    /// Airflow distribution from survey measurements (BRASAREX.VentSurvey's calculation runs QDistributionTask):
    /// the measured quantities are kept and the rest of the net is balanced by both Kirchhoff laws.
    /// </summary>
    [Collection("IoC")]
    public class QDistributionTests
    {
        private static readonly Guid Surface = Guid.NewGuid(), ShaftBottom = Guid.NewGuid(),
            Junction = Guid.NewGuid(), ReturnTop = Guid.NewGuid();

        private static readonly Guid IntakeShaft = Guid.NewGuid(), WorkingA = Guid.NewGuid(),
            WorkingB = Guid.NewGuid(), ReturnShaft = Guid.NewGuid();

        /// <summary>
        /// Intake shaft from the surface, two parallel workings (R 0.5 and 2.0), return shaft to the
        /// surface, joined through the atmosphere node as AirflowCalculationTask.BuildNet joins them.
        /// </summary>
        private static Net<AiredRib, AiredNode> MineNet()
        {
            var net = new Net<AiredRib, AiredNode>();
            var link = (AiredRib)net.AddRib(Surface, AirflowCalculationTask.AtmosphereNodeId);
            link.IsAtmosphere = true;
            link.Length = AirflowCalculationTask.AtmosphereRibLength;
            link = (AiredRib)net.AddRib(AirflowCalculationTask.AtmosphereNodeId, ReturnTop);
            link.IsAtmosphere = true;
            link.Length = AirflowCalculationTask.AtmosphereRibLength;

            void Working(Guid id, Guid from, Guid to, double r) =>
                ((AiredRib)net.AddRib(id, from, to)).FixedResistance = r;

            Working(IntakeShaft, Surface, ShaftBottom, 0.1);
            Working(WorkingA, ShaftBottom, Junction, 0.5);
            Working(WorkingB, ShaftBottom, Junction, 2.0);
            Working(ReturnShaft, Junction, ReturnTop, 0.1);
            return net;
        }

        [Fact]
        public void MeasuredQuantityIsKeptAndSplitsByResistance()
        {
            var net = MineNet();
            var knownQs = new Dictionary<Guid, StationQInfo> { { IntakeShaft, new StationQInfo { Q = 30, QIsPrecise = true } } };

            Assert.True(new QDistributionMethod().Calculate(net, knownQs));

            // 0.5 * Qa^2 = 2.0 * Qb^2, Qa + Qb = 30: Qa = 20, Qb = 10.
            Assert.Equal(30, net.Rib(IntakeShaft).Q, 6);
            Assert.Equal(20, net.Rib(WorkingA).Q, 1);
            Assert.Equal(10, net.Rib(WorkingB).Q, 1);
            Assert.Equal(30, net.Rib(ReturnShaft).Q, 1);
        }

        [Fact]
        public void MeasurementsThatBreakTheJunctionBalanceAreCorrected()
        {
            var net = MineNet();
            // 25 + 10 leave the shaft bottom where only 30 arrive.
            var knownQs = new Dictionary<Guid, StationQInfo>
            {
                { IntakeShaft, new StationQInfo { Q = 30, QIsPrecise = true } },
                { WorkingA, new StationQInfo { Q = 25 } },
                { WorkingB, new StationQInfo { Q = 10 } }
            };

            Assert.True(new QDistributionMethod().Calculate(net, knownQs));

            Assert.Equal(net.Rib(IntakeShaft).Q, net.Rib(WorkingA).Q + net.Rib(WorkingB).Q, 3);
        }

        [Fact]
        public void CalculationIsRefusedWithoutMeasurementsOrWithoutAtmosphereConnection()
        {
            var method = new QDistributionMethod();
            Assert.False(method.Calculate(MineNet(), new Dictionary<Guid, StationQInfo>()));
            Assert.False(string.IsNullOrEmpty(method.ErrorMessage));

            // A dead-end drift with no link to the atmosphere holds no loop to balance.
            var drift = new Net<AiredRib, AiredNode>();
            drift.AddRib(IntakeShaft, Surface, ShaftBottom);
            drift.AddRib(WorkingA, ShaftBottom, Junction);
            var knownQs = new Dictionary<Guid, StationQInfo> { { IntakeShaft, new StationQInfo { Q = 30 } } };
            Assert.False(method.Calculate(drift, knownQs));
        }
    }
}
