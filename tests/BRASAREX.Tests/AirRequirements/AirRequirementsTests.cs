using System;
using BRASAREX.AirRequirements;
using Xunit;

namespace BRASAREX.Tests.AirRequirements
{
    /// <summary>
    /// The table lookup the air calculations take their coefficients from (duct leakage by length,
    /// blasting factors). The section, component and vent-mode classes carry WPF colours and icons,
    /// so the calculations themselves can't run here.
    /// </summary>
    public class AirRequirementsTests
    {
        private static ValueInterpolator LeakageByDuctLength() =>
            new ValueInterpolator(Tuple.Create(200.0, 1.14), Tuple.Create(400.0, 1.25), Tuple.Create(100.0, 1.07));

        [Fact]
        public void TableValueIsInterpolatedBetweenTheNearestKeys()
        {
            var table = LeakageByDuctLength();

            Assert.Equal(1.14, table.Value(200), 6);
            Assert.Equal(1.105, table.Value(150), 6);
            Assert.Equal(1.1675, table.Value(250), 6);
        }

        [Fact]
        public void KeysOutsideTheTableTakeTheEdgeValueOrTheGivenLimit()
        {
            var table = LeakageByDuctLength();
            Assert.Equal(1.07, table.Value(50), 6);
            Assert.Equal(1.25, table.Value(1000), 6);

            table.ReturnMaxValue = true;
            table.MaxValue = 2;
            table.ReturnMinValue = true;
            Assert.Equal(2, table.Value(1000), 6);
            Assert.Equal(0, table.Value(50), 6);
            Assert.Equal(0, new ValueInterpolator().Value(10), 6);
        }
    }
}
