/*
 * Builds the cost table once, in the constructor, from the objects placed on the scene's airways:
 * one row per item code, plus a final total row.
 */
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Модель формы расчёта затрат: затраты по типам объектов на выработках схемы и итог.
    /// </summary>
    internal class EconomicCostsFormVM : ViewModelBase
    {
        public EconomicCostsFormVM()
        {
            // Objects without a template, or whose template has neither cost, are left out. A
            // missing cost counts as zero, so three items with capital cost 10 and no operating
            // cost give 30, 0 and 30.
            var rows = IoC.Scene.RibItems()
                .Where(i => i.Template != null && (i.Template.CapitalCosts.HasValue || i.Template.OperatingCosts.HasValue))
                .GroupBy(i => i.ItemCode)
                .Select(g =>
                {
                    var template = g.First().Template;
                    var capitalCost = g.Count() * (template.CapitalCosts ?? 0);
                    var operatingCost = g.Count() * (template.OperatingCosts ?? 0);
                    return new EconomicCostsObject
                    {
                        DisplayName = template.DisplayName,
                        Count = g.Count(),
                        CapitalCost = capitalCost,
                        OperatingCost = operatingCost,
                        TotalCost = capitalCost + operatingCost,
                        Level = 1
                    };
                })
                .OrderBy(r => r.DisplayName)
                .ToList();

            // The total row is added after sorting, so it is always last, and Level 0 sets it
            // apart from the Level 1 detail rows. On an empty scene it is the only row, with
            // zeros.
            rows.Add(new EconomicCostsObject
            {
                DisplayName = IoC.Language.Text(EconomicCostsFormText.TotalId),
                Count = rows.Sum(r => r.Count),
                CapitalCost = rows.Sum(r => r.CapitalCost),
                OperatingCost = rows.Sum(r => r.OperatingCost),
                TotalCost = rows.Sum(r => r.TotalCost),
                Level = 0
            });
            Rows = rows;
        }

        public IList<EconomicCostsObject> Rows { get; }

    }
}
