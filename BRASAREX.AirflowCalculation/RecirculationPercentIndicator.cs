/*
 * Computes, for each mine section, the fraction of its airflow that comes from recirculation by
 * running MineSectionQCalculation, stores that fraction on the section, and displays it as a
 * whole-number percentage. LeaksIndicator and RecirculationIndicator also drive this recalculation
 * directly to refresh the stored fraction before they read it.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.AirflowCalculation
{
    public class RecirculationPercentIndicator : MineSectionIndicatorBase
    {
        public static readonly Guid IdValue = new Guid("fc15447e-8442-4ca6-9d3f-51ae14388d25");
        public static readonly Guid ModelQCalculationCompletedEventId = new Guid("e7d8cba6-0c08-46bd-9df1-22c23b891d35");

        public override Guid Id => IdValue;

        public override IEnumerable<Guid> RecalculationEventIds
        {
            get
            {
                yield return ModelQCalculationCompletedEventId;
            }
        }

        public override string DisplayName => IoC.LanguageIsEnglish ? "Recirculation (%)" : "Рециркуляция (%)";

        public override string ColumnHeader => IoC.LanguageIsEnglish ? "Cycle %" : "Цикл %";

        public override double OrderIndex => 1.1;

        public override bool IsApplicable => IoC.MineSections.HasDisplayModeEnabled(DisplayRecirculationPercentMode.IdValue);

        protected override double? Value(MineSection mineSection)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException(nameof(mineSection));
            }

            return mineSection.ModelRecirculation();
        }

        public override string ValueStr(MineSection mineSection)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException(nameof(mineSection));
            }

            var value = Value(mineSection);

            // Stored as a fraction and shown as a rounded percentage, so 0.1234 becomes "12".
            // Math.Round rounds halves to even, so 0.125 gives 12, not 13.
            return value == null ? "" : (Math.Round(value.Value * 100)).ToString();
        }

        protected override double RecalculateInternal(MineSection mineSection, Guid tokenId)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException(nameof(mineSection));
            }

            var ribsCount = IoC.Scene.Ribs().Count();

            // The path limit is the scene's rib count but never less than 100; e.g. 40 ribs give
            // 100 and 250 ribs give 250.
            var recirculation = new MineSectionQCalculation(mineSection)
            {
                PropertyType = QProperties.Recirculation,
                MaxPathLength = Math.Max(ribsCount, 100),
                Epsilon = 0.001
            }.Run().CalculatedValue;

            mineSection.SetModelRecirculation(recirculation);

            // Callers get a percentage while the section keeps the fraction, which is why
            // RecirculationIndicator divides by 100.
            return recirculation * 100;
        }
    }
}
