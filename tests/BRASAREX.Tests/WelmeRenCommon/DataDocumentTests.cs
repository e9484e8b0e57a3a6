/*
 * Round-trips one economic cost template, keyed by code 1001, through the shared
 * RibItemEconomicCostsTemplateService.Default. The test saves to a temporary file, clears,
 * confirms the template is gone, loads the file and compares both costs.
 */
using System.IO;
using BRASAREX.WelmeRen.Common;
using Xunit;

namespace BRASAREX.Tests.WelmeRenCommon
{
    /// <summary>
    /// Economic costs of equipment are kept as an XML data document and read back whole.
    /// </summary>
    public class DataDocumentTests
    {
        [Fact]
        public void CostTemplatesSurviveSavingAndLoading()
        {
            var service = RibItemEconomicCostsTemplateService.Default;
            service.AddTemplate(new RibItemEconomicCostsTemplateModel { Code = 1001, CapitalCosts = 1500.5, OperatingCosts = 20 });
            var fileName = Path.GetTempFileName();
            try
            {
                service.SaveToFile(fileName);
                service.ClearAll();
                // HasTemplate is false after ClearAll, so the values read later can only come from
                // the file.
                Assert.False(service.HasTemplate(1001));

                service.LoadFromFile(fileName);

                var template = service.GetTemplate(1001);
                Assert.Equal((1500.5, 20.0), (template.CapitalCosts, template.OperatingCosts));
            }
            finally
            {
                // Empties the shared service whatever happens, so code 1001 does not carry into
                // other tests.
                service.ClearAll();
                File.Delete(fileName);
            }
        }
    }
}
