using BRASAREX.AdvancedRibItems;
using BRASAREX.WelmeRen.Common;
using Xunit;

namespace BRASAREX.Tests.AdvancedRibItems
{
    [Collection("IoC")]
    public class StoppingTests
    {
        /// <summary>
        /// Stoppings and the stationary pump act in the network through their templates: the
        /// barrier stopping closes the airway, the brattice sheet is a seal with its permeability,
        /// the pump pumps.
        /// </summary>
        [Fact]
        public void StoppingsAndPumpActInTheNetwork()
        {
            TemplateSettings.Default.ResetRibItems();

            var barrier = new ПеремычкаБарьерная();
            Assert.True(barrier.HasPropertyEnabled(RibItemTemplateBase.IsBulkheadProperty));
            Assert.True(barrier.HasPropertyEnabled(RibItemTemplateBase.IsNotPassableProperty));
            Assert.Equal(10000, barrier.Value(RibItemTemplateBase.DurabilityProperty));

            var sheet = new ВентиляционныйПарус();
            Assert.True(sheet.HasPropertyEnabled(RibItemTemplateBase.IsSealProperty));
            Assert.Equal(0.09 * 0.09 * 9.80665, (double)sheet.Value(RibItemTemplateBase.AirPermeabilityProperty), 10);

            Assert.True(new Pump().HasPropertyEnabled(RibItemTemplateBase.IsPumpProperty));
        }
    }
}
