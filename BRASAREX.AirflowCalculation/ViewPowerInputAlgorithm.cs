/*
 * Path-selection algorithm that reports the total power input of the selected path.
 * CurrentPathValue sums the power input that RibProperties calculates for each rib on the path. It
 * converts the sum to display form in the rib energy input unit and appends the unit text after a
 * space.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Linq;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Algorithm to measure power input of selected path.
    /// </summary>
    internal class ViewPowerInputAlgorithm : SelectPathConsideringQAlgorithm
    {
        #region Nested types, Constants and Fields

        public static readonly Guid IdValue = new Guid("E5F6A1E3-46B3-465C-BEFA-36D4CD6530B9");

        #endregion

        #region Properties

        public override Guid Id { get { return IdValue; } }
        public override string Name
        {
            get
            {
                return
                    !IoC.LanguageIsEnglish
                    ? "Измерение затрат"
                    : "Measuring Power Input";
            }
        }

        /// <summary>
        /// Gets current selected path text.
        /// </summary>
        protected override string CurrentPathValue
        {
            get
            {
                return
                    IoC.UnitDisplayValueStr(
                        RibEnergyInputQuantity.IdValue,
                        PathPowerInput(), true, false) +
                        " " + IoC.UnitStr(RibEnergyInputQuantity.IdValue);
            }
        }

        #endregion

        #region Methods
        #region Private

        /// <summary>
        /// Calculates power input for the selected path.
        /// </summary>
        private double PathPowerInput()
        {
            // No path, or a path with no ribs, gives 0.0, so the text still shows a zero value
            // with its unit.
            if (SelectedPath == null || SelectedPath.Ribs.Count == 0)
                return 0.0;
            // Example: ribs with 1.5 and 2.5 give 4.0 before unit conversion.
            return SelectedPath.Ribs.Sum(r => RibProperties.CalculatePowerInput(r));    // Суммарная мощность, потребляемая на пути
        }

        #endregion
        #endregion
    }
}
