/*
 * Lets the user edit capital and operating costs for every object template in a grid, then writes
 * them to the economic-costs template service on OK. The constructor copies each template into a
 * TemplateCosts row, sorted by display name, and the grid edits those rows directly. OkClick then
 * brings the service in line with the rows.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Справочник затрат на объекты на выработках: капитальные и эксплуатационные затраты по типу объекта.
    /// </summary>
    partial class EconomicCostsRibItemTemplatesForm
    {
        /// <summary>
        /// Строка справочника: тип объекта и его затраты.
        /// </summary>
        class TemplateCosts
        {
            public int Code { get; set; }
            public string DisplayName { get; set; }
            public double CapitalCosts { get; set; }
            public double OperatingCosts { get; set; }
        }

        /// <summary>
        /// Item source of the grid; edits in the grid change these objects, which OkClick reads.
        /// </summary>
        private readonly List<TemplateCosts> _templates;

        public EconomicCostsRibItemTemplatesForm()
        {
            InitializeComponent();
            Title = IoC.LanguageIsEnglish ? "Economic costs of equipment" : "Справочник затрат на объекты";
            _colCapitalCosts.Header = IoC.Language.Text(EconomicCostsFormText.CapitalCostsId);
            _colOperatingCosts.Header = IoC.Language.Text(EconomicCostsFormText.OperatingCostsId);
            // Missing costs show as 0, so a template with no cost entry appears with zero costs.
            _templates = IoC.RibItemTemplates.Templates.OrderBy(t => t.DisplayName).Select(t => new TemplateCosts
            {
                Code = t.Code,
                DisplayName = t.DisplayName,
                CapitalCosts = t.CapitalCosts ?? 0,
                OperatingCosts = t.OperatingCosts ?? 0
            }).ToList();
            _dgTemplates.ItemsSource = _templates;
        }

        /// <summary>
        /// Записывает затраты в справочник; тип без затрат из него удаляется.
        /// </summary>
        void OkClick(object sender, RoutedEventArgs e)
        {
            // Commits a cell that is still being edited, so its value reaches the row before it is
            // read.
            _dgTemplates.CommitEdit();
            var service = RibItemEconomicCostsTemplateService.Default;
            foreach (var template in _templates)
            {
                // A row with both costs at zero is removed from the service instead of stored.
                if (template.CapitalCosts == 0 && template.OperatingCosts == 0)
                {
                    service.RemoveTemplate(template.Code);
                    continue;
                }
                // A template not yet in the service is added with just its code, then filled
                // through GetTemplate like an existing one.
                if (!service.HasTemplate(template.Code))
                    service.AddTemplate(new RibItemEconomicCostsTemplateModel { Code = template.Code });
                var model = service.GetTemplate(template.Code);
                model.CapitalCosts = template.CapitalCosts;
                model.OperatingCosts = template.OperatingCosts;
            }
            // Setting DialogResult closes the dialog with a true result.
            DialogResult = true;
        }
    }
}
