/*
 * Describes one table column tied to a MineSection, with an optional parent link, header text, a
 * set of on/off options and a nested calculation model.
 */
using System;

namespace BRASAREX.WelmeRen.Common
{
    public class AmountAirSectionModel
    {
        public MineSection Section { get; set; }
        /// <summary>
        /// Nullable, so null marks a column with no parent set.
        /// </summary>
        public Guid? ParentId { get; set; }
        public int ColumnNum { get; set; }
        public string Qmin { get; set; }
        public string CellHeaderName { get; set; }
        public string Type { get; set; }

        public bool Vmp { get; set; }
        public bool Temperature { get; set; }
        public bool Min { get; set; }
        public bool Methane { get; set; }
        public bool People { get; set; }
        public bool Vv { get; set; }
        public bool Ice { get; set; }
        public bool Exchange { get; set; }
        public bool Welding { get; set; }
        public bool Accumulators { get; set; }

        /// <summary>
        /// Initialized inline, so CalculationData is non-null unless a caller assigns null to it.
        /// </summary>
        public AmountAirSectionCalculationModel CalculationData { get; set; } = new AmountAirSectionCalculationModel();
    }
}
