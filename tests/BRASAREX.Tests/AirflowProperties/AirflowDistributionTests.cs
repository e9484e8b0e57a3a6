using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using Xunit;

namespace BRASAREX.Tests.AirflowProperties
{
    /// <summary>
    /// Airflow distribution of a mine network as the calculation task runs it: the network of
    /// aired ribs with atmosphere links and a main fan, solved subnet by subnet.
    /// </summary>
    [Collection("IoC")]
    public class AirflowDistributionTests
    {
        private static readonly Guid Surface = Guid.NewGuid(), ShaftBottom = Guid.NewGuid(),
            Junction = Guid.NewGuid(), ReturnTop = Guid.NewGuid();

        private static readonly Guid IntakeShaft = Guid.NewGuid(), WorkingA = Guid.NewGuid(),
            WorkingB = Guid.NewGuid(), ReturnShaft = Guid.NewGuid();

        /// <summary>
        /// Main fan on the return shaft: 2000 Pa at 20 m3/s, 1700 at 40, 1000 at 60.
        /// </summary>
        private static FanCurve MainFanCurve() => new FanCurve
        {
            Speed = 750,
            Q1 = 20, Pressure1 = 2000,
            Q2 = 40, Pressure2 = 1700,
            Q3 = 60, Pressure3 = 1000
        };

        /// <summary>
        /// Intake shaft open to the surface, two parallel workings (R 0.5 and 2.0), return shaft
        /// to the surface with the main fan; built as AirflowCalculationTask.BuildNetConnections
        /// does for such a scheme.
        /// </summary>
        private static Net<AiredRib, AiredNode> MineNet(FanCurve curve)
        {
            var net = new Net<AiredRib, AiredNode>();
            var atmosphereLink = (AiredRib)net.AddRib(Surface, AirflowCalculationTask.AtmosphereNodeId);
            atmosphereLink.IsAtmosphere = true;
            atmosphereLink.Length = AirflowCalculationTask.AtmosphereRibLength;
            atmosphereLink = (AiredRib)net.AddRib(AirflowCalculationTask.AtmosphereNodeId, ReturnTop);
            atmosphereLink.IsAtmosphere = true;
            atmosphereLink.Length = AirflowCalculationTask.AtmosphereRibLength;

            void Working(Guid id, Guid from, Guid to, double r, FanPressure fan = null)
            {
                var rib = (AiredRib)net.AddRib(id, from, to);
                rib.FixedResistance = Math.Min(Math.Max(r, TaskBase.MinResistance), TaskBase.MaxResistance);
                rib.FanPressure = fan;
            }

            Working(IntakeShaft, Surface, ShaftBottom, 0.1);
            Working(WorkingA, ShaftBottom, Junction, 0.5);
            Working(WorkingB, ShaftBottom, Junction, 2.0);
            Working(ReturnShaft, Junction, ReturnTop, 0.1,
                new DetailedFanPressure(Guid.NewGuid(), curve.PressureCurve(), curve.Speed, curve.MinQ, curve.MaxQ, ReturnShaft));
            return net;
        }

        /// <summary>
        /// As AirflowCalculationTask.Run: each fully connected subnet is solved and its flows are
        /// copied back into the network.
        /// </summary>
        private static bool Solve(Net<AiredRib, AiredNode> net, IAirCalculationMethod method, Func<int?> continueAction = null)
        {
            foreach (var subNet in net.FullyConnectedSubnets().ToList())
            {
                if (!method.Calculate(subNet, continueAction))
                    return false;
                foreach (var rib in subNet.Ribs)
                    net.Rib(rib.Id).Q = rib.Q;
            }
            return true;
        }

        public static IEnumerable<object[]> Methods() => new[]
        {
            new object[] { new MkrMethod() },
            new object[] { new AndriashevMethod() }
        };

        [Theory]
        [MemberData(nameof(Methods))]
        public void FanDrivesAirThroughTheMineAndTheLowerResistanceWorkingTakesMore(IAirCalculationMethod method)
        {
            IoC.SkipAssemblyLoading = true;
            var curve = MainFanCurve();
            var net = MineNet(curve);
            method.MaxError = 0.0001;
            method.MaxIterationCount = 50000;
            method.ContourFlowMethodFactorStep = 1.1;
            method.AirDensity = 1.2;

            Assert.True(Solve(net, method), method.ErrorMessage);

            foreach (var node in net.Nodes.Cast<AiredNode>())
                Assert.Equal(0, node.InputRibs.Cast<AiredRib>().Sum(r => r.Q) - node.OutputRibs.Cast<AiredRib>().Sum(r => r.Q), 6);

            // Branch flows divide as 1/sqrt(R): 0.5 against 2.0 gives twice the air.
            var qA = net.Rib(WorkingA).Q;
            var qB = net.Rib(WorkingB).Q;
            Assert.True(qA > qB);
            Assert.Equal(2, qA / qB, 3);

            // The fan works where its curve meets the mine's resistance (0.1 + 0.5·2.0/(√0.5+√2.0)² + 0.1):
            // Q = 54.25 m3/s at 1242 Pa, within the curve's 20..60 m3/s.
            var fanRib = net.Rib(ReturnShaft);
            var q = fanRib.Q;
            Assert.Equal(54.25, q, 1);
            Assert.InRange(q, curve.MinQ, curve.MaxQ);
            var depression = new[] { IntakeShaft, WorkingA, ReturnShaft }.Sum(id => net.Rib(id).Resistance() * net.Rib(id).Q * net.Rib(id).Q);
            Assert.Equal(curve.PressureCurve().Calculate(q), fanRib.FanPressure.Pressure(q), 6);
            Assert.Equal(depression, fanRib.FanPressure.Pressure(q), 2);
            Assert.Equal(q, net.Rib(IntakeShaft).Q, 6);
        }

        [Theory]
        [MemberData(nameof(Methods))]
        public void LocalLossWhereTheWorkingsMergeLowersTheFanFlow(IAirCalculationMethod method)
        {
            IoC.SkipAssemblyLoading = true;
            method.MaxError = 0.0001;
            method.MaxIterationCount = 50000;
            method.ContourFlowMethodFactorStep = 1.1;
            method.AirDensity = 1.2;

            double FanQ(bool localResistances)
            {
                var net = MineNet(MainFanCurve());
                foreach (var rib in net.Ribs.Where(r => !r.IsAtmosphere))
                    rib.CrossArea = 2;
                method.CalculateLocalResistances = localResistances;
                Assert.True(Solve(net, method), method.ErrorMessage);
                return net.Rib(ReturnShaft).Q;
            }

            // The two workings merge into the return shaft: the junction loss is a loss, so the
            // fan delivers less air than without it.
            Assert.True(FanQ(true) < FanQ(false) - 0.01);
        }

        [Fact]
        public void CalculationStopsAtTheIterationLimitUnlessTheCallerGrantsMore()
        {
            IoC.SkipAssemblyLoading = true;
            var method = new MkrMethod { MaxError = 1e-9, MaxIterationCount = 1 };

            Assert.False(Solve(MineNet(MainFanCurve()), method));
            Assert.Equal(2, method.ActualIterationCount);
            Assert.False(string.IsNullOrEmpty(method.ErrorMessage));

            var asked = 0;
            method = new MkrMethod { MaxError = 1e-9, MaxIterationCount = 1 };
            Assert.True(Solve(MineNet(MainFanCurve()), method, () => ++asked == 1 ? 1000 : (int?)null));
            Assert.Equal(1, asked);
            Assert.True(Math.Abs(method.ResultError) <= 1e-9);
        }

        [Fact]
        public void FanCurveWithANegativeQuantityIsRejected()
        {
            var curve = MainFanCurve();
            curve.Q1 = -20;

            // The curve's getters read 0, but its range starts at -20 and the fan model refuses it.
            Assert.Equal(0, curve.Q1);
            Assert.Throws<ArgumentOutOfRangeException>(() => MineNet(curve));
        }
    }
}
