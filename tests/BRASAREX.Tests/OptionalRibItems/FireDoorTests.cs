using BRASAREX.OptionalRibItems;
using BRASAREX.WelmeRen.Common;
using Xunit;

namespace BRASAREX.Tests.OptionalRibItems
{
    [Collection("IoC")]
    public class FireDoorTests
    {
        /// <summary>
        /// A fire door is off until the user switches it on; then, placed on an airway, it is a
        /// bulkhead of fixed air permeability and durability.
        /// </summary>
        [Fact]
        public void FireDoorIsABulkheadOnceSwitchedOn()
        {
            TemplateSettings.Default.ResetRibItems();
            var door = new FireDoor();
            Assert.False(door.HasPropertyEnabled(RibItemTemplateBase.IsBulkheadProperty));

            TemplateSettings.Default.SetRibItemIsDisabled(door.Code, false);

            Assert.True(door.HasPropertyEnabled(RibItemTemplateBase.IsBulkheadProperty));
            Assert.True(door.HasPropertyEnabled(RibItemTemplateBase.IsAlignedAlongSegmentProperty));
            Assert.Equal(9.80665, (double)door.Value(RibItemTemplateBase.AirPermeabilityProperty), 10);
            Assert.Equal(10000, door.Value(RibItemTemplateBase.DurabilityProperty));
        }
    }
}
