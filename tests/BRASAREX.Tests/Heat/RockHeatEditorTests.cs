using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.Heat;
using BRASAREX.WelmeRen.Common;
using Xunit;

namespace BRASAREX.Tests.Heat
{
    /// <summary>
    /// The rock heat models' editor (RockHeatEditorVM) as its window's buttons and boxes drive it: the
    /// models it makes are those of the rock heat model service, written and read with its XML.
    /// </summary>
    [Collection("IoC")]
    public class RockHeatEditorTests
    {
        [Fact]
        public void AModelMadeInTheEditorIsWrittenAndReadBack()
        {
            IoC.SkipAssemblyLoading = true;
            RockHeatModelService.Default.ClearAll();
            var editor = new RockHeatEditorVM();

            editor.AddHeatModelCommand.Execute(null);
            editor.AddVentSchemeCommand.Execute(null);
            editor.AddHeatDistributionCommand.Execute(null);
            editor.SelectedHeatModel.RibLength = 120;
            editor.VentSchemes.Single().AirQ = 15;
            editor.HeatDistributions.Single().DurationInDays = 10;
            var read = new RockHeatModelService();
            Assert.True(read.TryToReadFromString(RockHeatModelService.Default.WriteToString()));
            RockHeatModelService.Default.ClearAll();

            var model = Assert.Single(read.HeatModels);
            Assert.Equal(120, model.RibLength);
            Assert.Equal(15, Assert.Single(model.VentSchemes).AirQ);
            Assert.Equal(10, Assert.Single(model.HeatDistributions).DurationInDays);
        }
    }
}
