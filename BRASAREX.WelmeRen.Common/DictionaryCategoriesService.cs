using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Category filters of the REST handbooks. Each enabled filter of a handbook is a category and
    /// its values are the categories under it; choosing a value keeps the elements whose JSON
    /// field named by the filter holds that value.
    /// </summary>
    public class DictionaryCategoriesService
    {
        /// <summary>
        /// The filters of all handbooks, with their values.
        /// </summary>
        public List<DictionaryCategories> Filters { get; } = new List<DictionaryCategories>();

        /// <summary>
        /// Adds the handbook's categories to the model and returns it.
        /// </summary>
        public DictionaryResponseBodyDto PrepareXmlDataForFilter(DictionaryResponseBodyDto xmlModel, string dictKey)
        {
            foreach (var filter in EnabledFilters(dictKey))
            {
                var filterId = new Guid(filter.GuidFilter.Value);
                xmlModel.Categories.Add(new DictionaryCategoryDto { Id = filterId, DisplayName = filter.FilterName?.Value });
                foreach (var value in filter.Values ?? new List<DictionaryCategoriesValues>())
                {
                    xmlModel.Categories.Add(new DictionaryCategoryDto { Id = value.GuidValue, ParentId = filterId, DisplayName = value.Value });
                }
            }

            return xmlModel;
        }

        /// <summary>
        /// The models of the selected filter value; all of them when no value of the handbook's
        /// filters is selected.
        /// </summary>
        public static List<T> FilteringElements<T>(List<T> models, Guid? selectedCategoryId, string dictKey)
        {
            if (selectedCategoryId == null)
                return models;

            foreach (var filter in IoC.DictionaryCategoriesService.EnabledFilters(dictKey))
            {
                var value = filter.Values?.FirstOrDefault(v => v.GuidValue == selectedCategoryId.Value);
                if (value != null)
                    return models.Where(m => FieldValue(m, filter.FieldName?.Value) == value.Value).ToList();
            }

            return models;
        }

        private IEnumerable<DictionaryCategories> EnabledFilters(string dictKey)
        {
            return Filters.Where(f => f.IdDictionary?.Value == dictKey && f.IsEnabled?.Value == true && f.GuidFilter?.Value != null);
        }

        private static string FieldValue(object model, string jsonFieldName)
        {
            return model.GetType().GetProperties()
                .Select(p => p.GetValue(model))
                .OfType<JsonDictionaryField<string>>()
                .FirstOrDefault(f => f.JsonFieldName == jsonFieldName)?.Value;
        }
    }
}
