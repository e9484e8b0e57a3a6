/*
 * Saves the rock heat model catalogue to a .rockmodels file and loads it back through the Default
 * service, which the IoC collection shares with other tests. A model holding one ventilation
 * scheme and one heat distribution is saved. The catalogue is then cleared and given another
 * model, and loading must leave only the saved one.
 */
using System.IO;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using Xunit;

namespace BRASAREX.Tests.Heat
{
    /// <summary>
    /// The rock heat models file (*.rockmodels) as the load and save commands and the file drop
    /// handler use it: the whole catalogue of the rock heat model service.
    /// </summary>
    [Collection("IoC")]
    public class RockHeatModelFileTests
    {
        [Fact]
        public void SavedModelsComeBackInPlaceOfTheLoadedOnes()
        {
            IoC.SkipAssemblyLoading = true;
            var service = RockHeatModelService.Default;
            service.ClearAll();
            var model = new RockHeatModel { DisplayName = "Drift 5", RibLength = 120, FromNodeUntouchedRockTemperature = 25, ToNodeUntouchedRockTemperature = 27 };
            model.AddVentScheme(new RockVentilationScheme { DisplayName = "Summer", AirQ = 15, DurationInDays = 10 });
            var distribution = new RockHeatDistribution { DisplayName = "10 days", DurationInDays = 10 };
            distribution.ChangePartCount(2, 3);
            // The distribution is sized first, then its rock temperature is filled from 25 and 27,
            // the same values as the model's end node temperatures.
            distribution.InitializeRockTemperature(25, 27);
            model.AddHeatDistribution(distribution);
            service.AddHeatModel(model);
            var fileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".rockmodels");
            try
            {
                service.SaveToFile(fileName);
                service.ClearAll();
                service.AddHeatModel(new RockHeatModel { DisplayName = "other" });

                service.LoadFromFile(fileName);
            }
            finally
            {
                File.Delete(fileName);
            }

            // Assert.Single proves that the model named other was replaced rather than kept beside
            // the loaded one.
            var loaded = Assert.Single(service.HeatModels);
            Assert.Equal("Drift 5", loaded.DisplayName);
            Assert.Equal(120, loaded.RibLength);
            Assert.Equal(15, Assert.Single(loaded.VentSchemes).AirQ);
            var loadedDistribution = Assert.Single(loaded.HeatDistributions);
            Assert.Equal(10, loadedDistribution.DurationInDays);
            // Cast<float>() enumerates every element of the rock temperature values, so the whole
            // set is compared in order.
            Assert.Equal(distribution.RockTemperature.Cast<float>(), loadedDistribution.RockTemperature.Cast<float>());
            service.ClearAll();
        }
    }
}
