using System;
using System.Globalization;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Воздушные свойства участков: требуемый расход по последнему расчету потребности и
    /// поступающий на участок расход по модели.
    /// </summary>
    public static class MineSectionProps
    {
        public const string CachedMinQField = "Air.CachedMinQ";
        public const string ModelInputQField = "Air.ModelInputQ";

        /// <summary>
        /// Требуемый расход, сохраненный последним расчетом потребности в воздухе, 0 если не рассчитан
        /// </summary>
        public static double CachedMinQ(this MineSection section) => Value(section, CachedMinQField);

        public static void SetCachedMinQ(this MineSection section, double minQ) => SetValue(section, CachedMinQField, minQ);

        /// <summary>
        /// Поступающий на участок расход, сохраненный последним пересчетом
        /// </summary>
        public static double ModelInputQ(this MineSection section) => Value(section, ModelInputQField);

        public static void SetModelInputQ(this MineSection section, double inputQ) => SetValue(section, ModelInputQField, inputQ);

        /// <summary>
        /// Расход, поступающий на участок: сумма расходов, входящих в узлы выработок участка по
        /// выработкам вне участка.
        /// </summary>
        public static double CalculateInputQ(this MineSection section)
        {
            if (section == null) throw new ArgumentNullException(nameof(section));
            var ribs = section.Ribs();
            var nodes = ribs.SelectMany(r => new[] { r.FromNode, r.ToNode }).Where(n => n != null).Distinct().ToList();
            return nodes.SelectMany(n => n.AdjacentRibs).Distinct().Where(r => !section.ContainsRib(r))
                .Sum(r => r.Q > 0 && nodes.Contains(r.ToNode) || r.Q < 0 && nodes.Contains(r.FromNode) ? Math.Abs(r.Q) : 0);
        }

        private static double Value(MineSection section, string field)
        {
            if (section == null) throw new ArgumentNullException(nameof(section));
            var value = section.CustomFields[field];
            return string.IsNullOrEmpty(value) ? 0 : double.Parse(value, CultureInfo.InvariantCulture);
        }

        private static void SetValue(MineSection section, string field, double value)
        {
            if (section == null) throw new ArgumentNullException(nameof(section));
            section.CustomFields[field] = value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
