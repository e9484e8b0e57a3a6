/*
 * Plain data row for the economic cost grid: a cost item with its counts, costs, nesting level and
 * display colour. Each instance gets a new random Id.
 */
using System;
using System.Windows.Media;

namespace BRASAREX.SchemaEditor
{
    public class EconomicCostsObject
    {
        #region Properties

        public Guid Id { get; set; }
        public string DisplayName { get; set; }
        public double CapitalCost { get; set; }
        public double OperatingCost { get; set; }
        public double TotalCost { get; set; }
        public int Count { get; set; }
        public int Level { get; set; }
        /// <summary>
        /// Defaults to white when no colour is assigned.
        /// </summary>
        public Color Color { get; set; } = Colors.White;

        #endregion

        #region Ctor

        public EconomicCostsObject()
        {
            Id = Guid.NewGuid();
        }

        #endregion
    }
}
