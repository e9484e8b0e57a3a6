/*
 * Handbook JSON text goes straight into RestApiDictionariesKeyMap.GetDictionaryModel, chosen by a
 * dictionary Guid, and the tests check the model it returns: the XmlModel's elements and
 * categories, and for pumps and fans the parsed FromJsonModels. The third argument is an optional
 * category value Guid that narrows the elements. Each test sets IoC.SkipAssemblyLoading before the
 * call. Tests that change shared state, such as the current culture or the filter list in
 * IoC.DictionaryCategoriesService, put it back in finally blocks so later tests in the "IoC"
 * collection see it unchanged.
 */
using System;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using Xunit;

namespace BRASAREX.Tests.WelmeRenCommon
{
    /// <summary>
    /// Picking a handbook value: the REST handbook's JSON becomes the elements offered to the
    /// user, narrowed to the chosen category.
    /// </summary>
    [Collection("IoC")]
    public class HandbookTests
    {
        private static readonly Guid EnginesPowerDictionaryId = new Guid("a996e44c-acd7-4c83-863f-4d981321b680");

        /// <summary>
        /// Two entries keyed "1" and "2". The unfiltered test expects elements in that order, each
        /// numeric value turned into its Value string ("118.5", "77").
        /// </summary>
        private const string EnginesPowerJson =
            "{\"1\": {\"name\": \"D-160\", \"value\": 118.5, \"manufacturer\": \"ChTZ\", \"type\": \"diesel\"}," +
            " \"2\": {\"name\": \"D-245\", \"value\": 77, \"manufacturer\": \"MMZ\", \"type\": \"diesel\"}}";

        /// <summary>
        /// Wraps a bare value for a filter field, leaving the first two constructor arguments null.
        /// </summary>
        private static JsonDictionaryField<T> Field<T>(T value) => new JsonDictionaryField<T>(null, null, value);

        private static readonly Guid FansDictionaryId = new Guid("bf0ff5e0-57b3-4b05-a25f-804954cab88b");

        private static readonly Guid PumpsDictionaryId = new Guid("ba9707bd-f9c2-473e-ba43-9cf284e1bb29");

        [Fact]
        public void PumpsHandbookAnsweredWithJsonNullLoadsEmpty()
        {
            IoC.SkipAssemblyLoading = true;

            // Passes the JSON literal "null" as the whole handbook, not a null string. It must
            // give an empty element list.
            var pumps = RestApiDictionariesKeyMap.GetDictionaryModel(PumpsDictionaryId, "null", null);

            Assert.Empty(pumps.XmlModel.Elements);
        }

        [Fact]
        public void PumpCurveWithPointDecimalsLoadsUnderCommaCulture()
        {
            IoC.SkipAssemblyLoading = true;
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            // Clones the invariant culture and changes only the decimal separator, so "7200.5"
            // would be misread if the curve were parsed with the current culture.
            var comma = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
            comma.NumberFormat.NumberDecimalSeparator = ",";
            System.Globalization.CultureInfo.CurrentCulture = comma;
            try
            {
                var pumps = (PumpsService)RestApiDictionariesKeyMap.GetDictionaryModel(PumpsDictionaryId,
                    "{\"1\": {\"name\": \"CNS-60\", \"pump_characteristic\": [[\"Q\", \"P\"], [\"7200.5\", \"0\"]]}}", null);
                // The first data row's Q divided by 3600: 7200.5 / 3600 ≈ 2.0001.
                Assert.Equal(7200.5 / 3600, pumps.FromJsonModels.Single().PumpTemplate.Q1);
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void FansHandbookWithEmptyEntryAndEmptyFieldStillLoads()
        {
            IoC.SkipAssemblyLoading = true;
            // Entry "2" is JSON null. Entry "1" has a null manufacturer and a curve row holding
            // the non-number "no". Exactly one model and one element must still come out.
            const string fansJson =
                "{\"1\": {\"name\": \"VM-6\", \"manufacturer\": null, \"diametr\": 600, \"maximum_speed\": 3000," +
                " \"fun_type\": \"axial\", \"fan_characteristic\": [[\"angle\"], [\"10\", \"no\", \"3000\", \"5\"]]}," +
                " \"2\": null}";

            var fans = (FansDictionaryService)RestApiDictionariesKeyMap.GetDictionaryModel(FansDictionaryId, fansJson, null);

            var fan = fans.FromJsonModels.Single();
            Assert.Null(fan.Manufacturer.Value);
            Assert.Equal("VM-6", fans.XmlModel.Elements.Single().DisplayName);
        }

        [Fact]
        public void HandbookJsonGivesElementsOfTheChosenCategory()
        {
            IoC.SkipAssemblyLoading = true;
            var all = RestApiDictionariesKeyMap.GetDictionaryModel(EnginesPowerDictionaryId, EnginesPowerJson, null).XmlModel;
            Assert.Equal(new[] { ("D-160", "118.5"), ("D-245", "77") }, all.Elements.Select(e => (e.DisplayName, e.Value)));
            Assert.Empty(all.Categories);

            var filterId = Guid.NewGuid();
            var mmz = Guid.NewGuid();
            // The filter matches the handbook's "manufacturer" field and has two values. Passing
            // the second value's Guid (mmz) must leave only the second entry.
            var filter = new DictionaryCategories
            {
                IdDictionary = Field("engines_power"),
                FilterName = Field("Manufacturer"),
                FieldName = Field("manufacturer"),
                IsEnabled = Field(true),
                GuidFilter = Field(filterId.ToString()),
                Values = new System.Collections.Generic.List<DictionaryCategoriesValues>
                {
                    new DictionaryCategoriesValues { GuidValue = Guid.NewGuid(), Value = "ChTZ" },
                    new DictionaryCategoriesValues { GuidValue = mmz, Value = "MMZ" }
                }
            };
            IoC.DictionaryCategoriesService.Filters.Add(filter);
            try
            {
                var model = RestApiDictionariesKeyMap.GetDictionaryModel(EnginesPowerDictionaryId, EnginesPowerJson, mmz).XmlModel;

                Assert.Equal("D-245", model.Elements.Single().DisplayName);
                // Categories come out as a root with no parent, then the filter's two values, each
                // parented to the filter's GuidFilter.
                Assert.Equal(new Guid?[] { null, filterId, filterId }, model.Categories.Select(c => c.ParentId));
                Assert.Equal("MMZ", model.Categories.Single(c => c.Id == mmz).DisplayName);
            }
            finally
            {
                // Removed in finally because the filter list lives in IoC and would otherwise stay
                // for later tests.
                IoC.DictionaryCategoriesService.Filters.Remove(filter);
            }
        }
    }
}
