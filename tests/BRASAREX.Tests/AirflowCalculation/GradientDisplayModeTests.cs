using BRASAREX.AirflowCalculation;
using BRASAREX.WelmeRen.Common;
using Xunit;

namespace BRASAREX.Tests.AirflowCalculation
{
    /// <summary>
    /// The gradient legend reads its bounds, unit and colour schema from the enabled modes that are
    /// gradient display modes.
    /// </summary>
    public class GradientDisplayModeTests
    {
        [Fact]
        public void AirTemperatureColouringGivesTheLegendItsGradient()
        {
            Assert.True(typeof(ISceneGradientDisplayMode).IsAssignableFrom(typeof(DisplayRibModalTGradientMode)));
        }
    }
}
