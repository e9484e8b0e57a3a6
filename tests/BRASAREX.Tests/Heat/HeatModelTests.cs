using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.Heat;
using BRASAREX.WelmeRen.Common;
using Xunit;

namespace BRASAREX.Tests.Heat
{
    /// <summary>
    /// Heat model simulation on a small network of heated ribs as HeatModelCalculationTask builds it
    /// (surveyed flows, no air recalculation): air moves one part per step, intake air enters from
    /// the surface node, sources change the part temperatures.
    /// </summary>
    [Collection("IoC")]
    public class HeatModelTests
    {
        private static readonly Guid Surface = Guid.NewGuid(), End = Guid.NewGuid(), Drift = Guid.NewGuid();

        /// <summary>
        /// One drift from the surface: 10 m long, 10 m2, perimeter 12 m, 10 m3/s (1 m/s), so a 5 s
        /// step gives two 5 m parts; nodes at 10 °C, surface air at 30 °C; heat transfer factor 5 at
        /// the drift's own velocity. Temperature only: the humidity correction's helper holds WPF
        /// media types, which don't load here.
        /// </summary>
        private static List<HeatModelResult> Simulate(params IHeatSource[] sources)
        {
            IoC.SkipAssemblyLoading = true;
            var net = new Net<HeatedRib, AiredNode>();
            var rib = (HeatedRib)net.AddRib(Drift, Surface, End);
            rib.Length = 10;
            rib.CrossArea = 10;
            rib.Perimeter = 12;
            rib.Q = 10;
            rib.StandardHeatFactor = 5;
            rib.StandardHeatFactorQ = 10;
            rib.HeatSources = sources;
            net.Node(Surface).HasAtmosphere = true;
            net.Node(Surface).AirT = 10;
            net.Node(End).AirT = 10;

            var method = new HeatCalculationMethod
            {
                RecalculateAir = false,
                RecalculateAirQsBeforeModeling = false,
                CalculateGasConcentration = false,
                CalculateHumidity = false,
                CalculateTemperature = true,
                InputAirTemperature = 30,
                MaxModelTimeIncrement = 5,
                ResultsSaveTimeDelta = 5,
                ModelingDuration = 10
            };
            Assert.True(method.Calculate(net, new MkrMethod(), new List<FanSchedule>()));
            return method.Results.ToList();
        }

        private static void AssertParts(HeatModelResult result, double time, params double[] airT)
        {
            Assert.Equal(time, result.Time, 6);
            var parts = result.RibResults[Drift].AirTemperatures;
            Assert.Equal(airT.Length, parts.Length);
            for (var i = 0; i < airT.Length; i++)
                Assert.Equal(airT[i], parts[i], 4);
        }

        [Fact]
        public void HeaterWorksFromItsScheduleStart()
        {
            // 24.6225 kW over 2 m in the middle of the drift: 0.2 of each 5 m part is covered, so a
            // 5 s step heats each part by 0.2 * (24.6225 * 5 / 2) * 5 * 1000 / (1005 * 1.225 * 10 * 5)
            // = 1 °C. The schedule starts at 6 s: the step at 5 s runs without it.
            var heater = new GenericHeatSource(24.6225, 2, 0.5, new[] { new HeatSourceSchedule { StartTime = 6 } });

            var results = Simulate(heater);

            Assert.Equal(3, results.Count);
            AssertParts(results[0], 0, 30, 10);
            AssertParts(results[1], 5, 31, 31);
            AssertParts(results[2], 10, 31, 32);
        }

        [Fact]
        public void WallAt20DegreesCoolsWarmAirAndWarmsColdAir()
        {
            // Each part: T' = (rho V c T + h A dt Tw) / (rho V c + h A dt) with rho V c = 1.225 * 50 *
            // 1005 = 61556.25 and h A dt = 5 * 60 * 5 = 1500: 30 -> 29.76212, 10 -> 10.23788, and the
            // second part, fed 29.76212 from the first, -> 29.52989.
            var results = Simulate(new WallHeatSource(20, 20));

            AssertParts(results[0], 0, 29.76212, 10.23788);
            AssertParts(results[1], 5, 29.76212, 29.52989);
            AssertParts(results[2], 10, 29.76212, 29.52989);
        }

        [Fact]
        public void SourceOfZeroLengthLeavesTheAirAsItIs()
        {
            // A fire or conveyor belt of length 0 covers no part: the air is as without it.
            var results = Simulate(new GenericHeatSource(24.6225, 0, 0.5, new[] { new HeatSourceSchedule() }));

            AssertParts(results[1], 5, 30, 30);
            AssertParts(results[2], 10, 30, 30);
        }

        [Fact]
        public void AirAtRestTakesTheVirginRockTemperature()
        {
            // Heat survey factor 5 and rock at 20 °C in a drift with no flow: the exponent of the
            // flowing case grows without bound as the flow falls, so the air ends at 20 °C.
            var rib = new HeatedRib { Length = 10, Perimeter = 12, Q = 0, AirTemperatures = new float[] { 30, 10 } };

            new NonStationaryHeatSource(5, 20).ModifyRibData(rib, 0, 5);

            Assert.Equal(new[] { 20f, 20f }, rib.AirTemperatures);
        }

        [Fact]
        public void HeatOfCombustionIsShownInBtuPerPound()
        {
            // 46.4 MJ/kg is about 19981 Btu/lb; an entered 19981.3 Btu/lb is stored as 46.4 MJ/kg.
            var unit = new FuelHeatOfCombustionBtuPerLbUnit();

            Assert.Equal(19981.3, unit.DisplayValue(46.4), 1);
            Assert.Equal(46.4, unit.InternalValue(19981.3), 3);
        }

        [Fact]
        public void HeatTransferFactorFollowsVelocityWithinItsLimits()
        {
            // 5 * (2 / 1)^0.8 = 8.7055; velocities are held within 0.05..15 m/s; a negative standard
            // factor turns the exchange off.
            Assert.Equal(8.7055, WallHeatSource.CalculateHeatEmissionFactor(2, null, null, 5, 1), 4);
            Assert.Equal(WallHeatSource.CalculateHeatEmissionFactor(15, null, null, 5, 1),
                WallHeatSource.CalculateHeatEmissionFactor(40, null, null, 5, 1));
            Assert.Equal(0, WallHeatSource.CalculateHeatEmissionFactor(2, null, null, -1, 1));
        }

        [Fact]
        public void ScheduleWindowIsClosedAtBothEnds()
        {
            IoC.SkipAssemblyLoading = true;
            var heater = new GenericHeatSource(24.6225, 2, 0.5, new[] { new HeatSourceSchedule { StartTime = 5, EndTime = 10 } });
            var rib = new HeatedRib { Length = 10, CrossArea = 10, AirTemperatures = new float[] { 0, 0 } };

            foreach (var time in new[] { 4.9, 5, 10, 10.1 })
                heater.ModifyRibData(rib, time, 5, false);

            Assert.Equal(2, rib.AirTemperatures[0], 4);
        }

        [Fact]
        public void PartsAreResampledWhenTheirCountChanges()
        {
            // Three parts seen as points 0, 0.5, 1 and two new ones at 0.25 and 0.75: each the
            // inverse-distance mean of its neighbours. Without interpolation the part at the same
            // share of the length is taken (10 parts into 5: part 3 reads part 6).
            var old = new float[] { 10, 20, 30 };
            Assert.Equal(15, HeatCalculationMethod.InterpolateValue(old, 0, 2, true), 4);
            Assert.Equal(25, HeatCalculationMethod.InterpolateValue(old, 1, 2, true), 4);
            var ten = Enumerable.Range(1, 10).Select(i => (float)(10 * i)).ToArray();
            Assert.Equal(70, HeatCalculationMethod.InterpolateValue(ten, 3, 5, false));
        }

        [Fact]
        public void ResultsWhoseProfilesDifferInLengthAreWrittenAndReadBack()
        {
            // Temperature over two parts, gas concentration over one only; written and read as
            // HeatModel.SaveRibDataListsToFile and LoadRibDataFromFile do, one list per airway.
            var data = new RibModelData { Time = 5, Q = 10 };
            data.AddTemperature(30);
            data.AddTemperature(31);
            data.AddGasConcentration(0.01f);
            var list = new RibModelDataList { RibId = Drift };
            list.AddRibData(data);
            var text = new StringBuilder();
            using (var writer = XmlWriter.Create(text))
                list.WriteXml(writer);

            var read = new RibModelDataList();
            using (var reader = XmlReader.Create(new StringReader(text.ToString())))
            {
                reader.MoveToContent();
                read.ReadXml(reader);
            }

            var readData = read.ForTime(5);
            Assert.Equal(new[] { 30f, 31f }, readData.Temperature);
            Assert.Equal(new[] { 0.01f }, readData.GasConcentration);
        }
    }
}
