using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.PipeCalculation;
using BRASAREX.PipeProperties;
using BRASAREX.WelmeRen.Common;
using Xunit;
using RibProperties = BRASAREX.PipeProperties.RibProperties;

namespace BRASAREX.Tests.PipeCalculation
{
    /// <summary>
    /// Water flow in a pipe network as WaterflowCalculationTask solves it: pipes become aired ribs
    /// whose resistance is the pipe's R / g with the roughness factor of the water velocity, water
    /// weight is the ribs' pressure delta, tanks and open consumers are linked to the atmosphere.
    /// Pressures are in kgf/m² (mm of water), as in the task.
    /// </summary>
    [Collection("IoC")]
    public class WaterFlowTests
    {
        /// <summary>
        /// Inner diameter 0.1 m: specific R / g = 0.001735 / 0.1^5.3 · 1000 = 346178 per metre.
        /// </summary>
        private const double InnerD = 0.1;
        private static readonly double SpecificR = 0.001735 / Math.Pow(InnerD, 5.3) * 1000;
        private static readonly double Area = Math.PI * InnerD * InnerD / 4;

        private class PipeNet
        {
            public readonly Net<AiredRib, AiredNode> Net = new Net<AiredRib, AiredNode>();

            /// <summary>
            /// As BuildNet: atmosphere link of the open end, the pipe's resistance, water weight, pump.
            /// </summary>
            public AiredRib Pipe(Guid from, double fromZ, Guid to, double toZ, double length,
                bool fromIsOpen = false, bool toIsOpen = false, FanPressure pump = null)
            {
                if (fromIsOpen)
                    ((AiredRib)Net.AddRib(from, WaterflowCalculationTask.AtmosphereNodeId)).IsAtmosphere = true;
                if (toIsOpen)
                    ((AiredRib)Net.AddRib(WaterflowCalculationTask.AtmosphereNodeId, to)).IsAtmosphere = true;
                foreach (var rib in Net.Ribs.Where(r => r.IsAtmosphere))
                    rib.FixedResistance = 0;

                var pipe = (AiredRib)Net.AddRib(Guid.NewGuid(), from, to);
                pipe.FixedResistance = length * SpecificR;
                pipe.ExtraResistance = r => (RibProperties.PipeSpecificRFactor(r.CrossArea > 0 ? r.Q / r.CrossArea : 0) - 1) * r.FixedResistance;
                pipe.CrossArea = Area;
                pipe.Length = length;
                Net.Node(from).Elevation = fromZ;
                Net.Node(to).Elevation = toZ;
                pipe.FanPressure = pump;
                // As SetWaterWeightPressure with water of 1000 kg/m3 (PipeOptions holds WPF colours,
                // so it can't be loaded here).
                pipe.AdditionalPressureDelta = (fromZ - toZ) * 1000;
                return pipe;
            }

            public bool Solve(IAirCalculationMethod method)
            {
                // As SetCalculationSettings (default parameters) and CalculatePipe.
                method.MaxIterationCount = 50000;
                method.MaxError = 0.01;
                method.ContourFlowMethodFactorStep = 1.1;
                method.CalculateLocalResistances = false;
                method.AirDensity = 1000;
                foreach (var subnet in Net.FullyConnectedSubnets().ToList())
                {
                    if (!method.Calculate(subnet))
                        return false;
                    foreach (var rib in subnet.Ribs)
                        Net.Rib(rib.Id).Q = rib.Q;
                }
                return true;
            }
        }

        public static IEnumerable<object[]> Methods() => new[]
        {
            new object[] { new MkrMethod() },
            new object[] { new AndriashevMethod() }
        };

        /// <summary>
        /// A tank 400 m above two open consumers: main pipe 500 m, branches 500 m and 2000 m.
        /// By hand: the branches together are R·(1/(1/√500 + 1/√2000))² = 222.2·r, so
        /// Q = √(400000 / (722.2·r)) = 0.0400 m3/s (144 m3/h), divided 2 : 1 (as 1/√R), and the
        /// junction keeps 400 m · 222.2 / 722.2 = 123.08 m of head (1.207 MPa).
        /// All velocities are above 1.2 m/s, where the roughness factor is 1.
        /// </summary>
        [Theory]
        [MemberData(nameof(Methods))]
        public void GravityNetworkDividesWaterBetweenConsumersAndLosesHeadInThePipes(IAirCalculationMethod method)
        {
            IoC.SkipAssemblyLoading = true;
            Guid tank = Guid.NewGuid(), junction = Guid.NewGuid(), near = Guid.NewGuid(), far = Guid.NewGuid();
            var pipes = new PipeNet();
            var main = pipes.Pipe(tank, 400, junction, 0, 500, fromIsOpen: true);
            var nearBranch = pipes.Pipe(junction, 0, near, 0, 500, toIsOpen: true);
            var farBranch = pipes.Pipe(junction, 0, far, 0, 2000, toIsOpen: true);

            Assert.True(pipes.Solve(method), method.ErrorMessage);

            Assert.Equal(0.0400, main.Q, 4);
            Assert.Equal(0.02667, nearBranch.Q, 4);
            Assert.Equal(0.01333, farBranch.Q, 4);
            Assert.Equal(main.Q, nearBranch.Q + farBranch.Q, 6);

            var junctionHead = main.AdditionalPressureDelta - main.Resistance() * main.Q * main.Q;
            Assert.Equal(123077, junctionHead, 10.0);
            Assert.Equal(junctionHead, farBranch.Resistance() * farBranch.Q * farBranch.Q, 10.0);
            Assert.Equal(1.207e6, junctionHead * 9.80665, 1000.0);
        }

        /// <summary>
        /// Below 1.2 m/s the pipe's R grows by 0.852·(1 + 0.867/v)^0.3: for v = 0.6 m/s
        /// (Q = 0.0047124 m3/s in the 0.1 m bore) that is 1.1141, so 1000 m of pipe loses
        /// 1.1141 · 1000·r · Q² = 8564.6 mm. A tank that high gives exactly that flow (without the
        /// factor it would be 0.004974).
        /// </summary>
        [Fact]
        public void SlowWaterMeetsTheRoughnessFactor()
        {
            IoC.SkipAssemblyLoading = true;
            var pipes = new PipeNet();
            var pipe = pipes.Pipe(Guid.NewGuid(), 8.5646, Guid.NewGuid(), 0, 1000, fromIsOpen: true, toIsOpen: true);

            Assert.True(pipes.Solve(new MkrMethod()));

            Assert.Equal(1.1141, RibProperties.PipeSpecificRFactor(0.6), 4);
            Assert.Equal(1.0, RibProperties.PipeSpecificRFactor(1.2));
            Assert.Equal(0.0047124, pipe.Q, 6);
            Assert.Equal(0.6, pipe.Q / Area, 3);
        }

        /// <summary>
        /// A pump type saved in a *.pump file and loaded back (heads 60, 50 and 20 m at 0, 10 and
        /// 20 l/s: H = 60 m − 1e8·Q² mm) lifts water 20 m through 500 m of pipe, built as
        /// RibItemProperties.PumpPressure builds a pressure-curve pump at its top speed.
        /// By hand: 60000 − 1e8·Q² = 20000 + 500·r·Q², Q = √(40000 / (1e8 + 500·r)) = 0.012103 m3/s,
        /// at 45.35 m of pump head.
        /// </summary>
        [Fact]
        public void PumpFromAPumpFileLiftsWaterWhereItsCurveMeetsThePipe()
        {
            IoC.SkipAssemblyLoading = true;
            var service = PumpTemplateService.Default;
            var saved = new PumpTemplate { DisplayName = "ЦНС 60", MinSpeed = 1450, MaxSpeed = 2900, Q1 = 0, Pressure1 = 60000, Q2 = 0.01, Pressure2 = 50000, Q3 = 0.02, Pressure3 = 20000 };
            service.AddTemplate(saved);
            var fileName = Path.GetTempFileName();
            PumpTemplate template;
            try
            {
                service.SaveToFile(fileName);
                service.ClearAll();
                Assert.Null(service.Template(saved.Id));
                service.LoadFromFile(fileName);
                template = service.Template(saved.Id);
            }
            finally
            {
                service.ClearAll();
                File.Delete(fileName);
            }
            Assert.Equal(("ЦНС 60", 2900.0, 0.02, 20000.0), (template.DisplayName, template.MaxSpeed, template.MaxQ, template.Pressure3));

            var pumpId = Guid.NewGuid();
            var ribId = Guid.NewGuid();
            FanPressure pump = new DetailedFanPressure(pumpId, template.PressureCurve(), template.MaxSpeed, template.MinQ, template.MaxQ, ribId);
            pump = new FanWithSpecialSpeedPressure((DetailedFanPressure)pump, template.MaxSpeed);
            pump = new ParallelFanChainPressure(pump, 1);

            var pipes = new PipeNet();
            var pipe = pipes.Pipe(Guid.NewGuid(), 0, Guid.NewGuid(), 20, 500, fromIsOpen: true, toIsOpen: true, pump: pump);

            Assert.True(pipes.Solve(new MkrMethod()));

            Assert.Equal(0.012103, pipe.Q, 5);
            Assert.Equal(45353, pump.Pressure(pipe.Q), 10.0);
        }
    }
}
