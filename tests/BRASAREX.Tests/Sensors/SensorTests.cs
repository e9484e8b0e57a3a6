using BRASAREX.Sensors;
using BRASAREX.WelmeRen.Common;
using Xunit;

namespace BRASAREX.Tests.Sensors
{
    [Collection("IoC")]
    public class SensorTests
    {
        /// <summary>
        /// A sensor placed on an airway is general-purpose equipment, no station; once the user
        /// switches it off it has no properties at all.
        /// </summary>
        [Fact]
        public void SensorIsGeneralPurposeUntilSwitchedOff()
        {
            TemplateSettings.Default.ResetRibItems();
            var sensor = new COSensor();
            Assert.True(sensor.HasPropertyEnabled(RibItemTemplateBase.IsGeneralPurposeProperty));
            Assert.False(sensor.HasPropertyEnabled(RibItemTemplateBase.IsStationProperty));

            TemplateSettings.Default.SetRibItemIsDisabled(sensor.Code, true);

            Assert.False(sensor.HasPropertyEnabled(RibItemTemplateBase.IsGeneralPurposeProperty));
            TemplateSettings.Default.ResetRibItems();
        }
    }
}
