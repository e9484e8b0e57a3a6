using System;
using BRASAREX.AirflowProperties;
using BRASAREX.EmergencyPlan;
using BRASAREX.WelmeRen.Common;
using Xunit;

namespace BRASAREX.Tests.EmergencyPlan
{
    /// <summary>
    /// Smoke spread from a fire as SmokeDistributionTask runs it: the net of smoked ribs with their
    /// flows, smoke carried along the air from the fire point.
    /// </summary>
    [Collection("IoC")]
    public class SmokeSpreadTests
    {
        private static readonly Guid A = Guid.NewGuid(), B = Guid.NewGuid(), C = Guid.NewGuid(),
            D = Guid.NewGuid(), E = Guid.NewGuid(), F = Guid.NewGuid();

        private static readonly Guid FireRib = Guid.NewGuid(), Return = Guid.NewGuid(), Branch = Guid.NewGuid(),
            Inflow = Guid.NewGuid(), Surface = Guid.NewGuid();

        /// <summary>
        /// Fire rib A-B (100 m, 10 m2, 20 m3/s: 2 m/s); at B the air goes on through the return B-C
        /// (60 m, 5 m2, 25 m3/s: 5 m/s) and the branch B-D (100 m, 5 m2, 5 m3/s: 1 m/s), and comes
        /// in from E-B (10 m3/s); C is open to the surface, C-F leads on from it.
        /// </summary>
        private static Net<SmokedRib, AiredNode> MineNet()
        {
            IoC.SkipAssemblyLoading = true;
            var net = new Net<SmokedRib, AiredNode>();

            void Working(Guid id, Guid from, Guid to, double length, double crossArea, double q)
            {
                var rib = (SmokedRib)net.AddRib(id, from, to);
                rib.Length = length;
                rib.CrossArea = crossArea;
                rib.Q = q;
            }

            Working(FireRib, A, B, 100, 10, 20);
            Working(Return, B, C, 60, 5, 25);
            Working(Branch, B, D, 100, 5, 5);
            Working(Inflow, E, B, 50, 5, 10);
            Working(Surface, C, F, 50, 5, 25);
            net.Node(C).HasAtmosphere = true;
            return net;
        }

        [Fact]
        public void SmokeSpreadsWithTheAirForTheGivenTime()
        {
            var net = MineNet();

            // 60 s from the middle of A-B: 25 s to B, the return fills in 12 s and ends at the
            // surface, the branch gets 35 s at 1 m/s: 35 m of 100.
            using (var method = new SmokeDistributionMethod())
                method.Calculate(net, FireRib, 0.5, 60);

            var fireRib = net.Rib(FireRib);
            Assert.True(fireRib.HasSmoke);
            Assert.Equal(0.5, fireRib.SmokeStartOffset, 6);
            Assert.Equal(1, fireRib.SmokeEndOffset, 6);
            Assert.True(net.Rib(Return).HasSmoke);
            Assert.Equal(1, net.Rib(Return).SmokeEndOffset, 6);
            Assert.True(net.Rib(Branch).HasSmoke);
            Assert.Equal(0.35, net.Rib(Branch).SmokeEndOffset, 6);
            Assert.False(net.Rib(Inflow).HasSmoke);
            Assert.False(net.Rib(Surface).HasSmoke);
        }

        [Fact]
        public void StaticSpreadFillsEveryRibDownstreamButUnusedOnes()
        {
            var net = MineNet();
            net.Rib(Branch).IsNotUsed = true;
            var options = PositionOptions.Default;
            var distributeViaUnused = options.DistributeSmokeViaUnusedRibs;
            options.DistributeSmokeViaUnusedRibs = false;
            try
            {
                using (var method = new SmokeDistributionMethod())
                    method.Calculate(net, FireRib, 0.5, 0);
            }
            finally
            {
                options.DistributeSmokeViaUnusedRibs = distributeViaUnused;
            }

            Assert.Equal(1, net.Rib(Return).SmokeEndOffset, 6);
            Assert.True(net.Rib(Surface).HasSmoke);
            Assert.Equal(1, net.Rib(Surface).SmokeEndOffset, 6);
            Assert.False(net.Rib(Branch).HasSmoke);
            Assert.False(net.Rib(Inflow).HasSmoke);
        }
    }
}
