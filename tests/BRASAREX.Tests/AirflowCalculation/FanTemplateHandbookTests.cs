/*
 * Round-trips FanTemplate objects through a handbook file. SaveAndLoad saves one template with one
 * FanTemplateService, loads the file into a second service and returns the template found there by
 * the original id. It deletes the file in finally, even when saving or loading throws. The tests
 * compare names, curves and fractional speeds on the returned template.
 */
using System;
using System.IO;
using System.Linq;
using BRASAREX.AirflowProperties;
using Xunit;

namespace BRASAREX.Tests.AirflowCalculation
{
    /// <summary>
    /// The fan handbook as the save and load commands write and read it (*.vent).
    /// </summary>
    public class FanTemplateHandbookTests
    {
        /// <summary>
        /// Saves the template alone to a temporary handbook file and loads it back.
        /// </summary>
        private static FanTemplate SaveAndLoad(FanTemplate template)
        {
            var fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".vent");
            try
            {
                var saved = new FanTemplateService();
                saved.AddFanTemplate(template);
                saved.SaveToFile(fileName);

                // A second, empty service is used so that what is returned can only have come from
                // the file.
                var loaded = new FanTemplateService();
                loaded.LoadFromFile(fileName);
                return loaded.FanTemplate(template.Id);
            }
            finally
            {
                File.Delete(fileName);
            }
        }

        [Fact]
        public void SavedFanTemplatesLoadBackWithTheirCurves()
        {
            var template = new FanTemplate { Name = "VOD-21" };
            template.AddCurve(new FanCurve { BladeAngle = 25, Speed = 750, Q1 = 20, Pressure1 = 2000, Q2 = 40, Pressure2 = 1700, Q3 = 60, Pressure3 = 1000 });
            template.AddCurve(new FanCurve { BladeAngle = 35, Speed = 750, IsReversed = true, Q1 = 15, Pressure1 = 1500, Q2 = 30, Pressure2 = 1200, Q3 = 45, Pressure3 = 700 });

            var fan = SaveAndLoad(template);
            Assert.Equal("VOD-21", fan.Name);
            // Curves are sorted by blade angle before comparing, so the test does not depend on
            // the order in which they load back.
            Assert.Equal(new[] { 25.0, 35.0 }, fan.Curves.Select(c => c.BladeAngle).OrderBy(a => a));
            var reversed = fan.Curves.Single(c => c.IsReversed);
            Assert.Equal(1200, reversed.Pressure2);
            Assert.Equal(45, reversed.Q3);
        }

        [Fact]
        public void FractionalSpeedsLoadBack()
        {
            // The half-unit speeds check that MinSpeed and MaxSpeed are not rounded to whole
            // numbers on the way through the file.
            var fan = SaveAndLoad(new FanTemplate { Name = "VOD-21", MinSpeed = 490.5, MaxSpeed = 745.5 });
            Assert.Equal(490.5, fan.MinSpeed);
            Assert.Equal(745.5, fan.MaxSpeed);
        }
    }
}
