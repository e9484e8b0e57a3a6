/*
 * Defines the user-defined air pressure measurement kind. Its value is the pressure stored on the
 * measurement, and it may be attached only to end nodes.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Давление воздуха в узле, заданное пользователем.
    /// </summary>
    public class UserDefinedPMeasurementType : MeasurementTypeBase
    {
        public static readonly Guid IdValue = new Guid("7c1f3a52-9d84-4e6b-b0a7-5e2d8c4f1b93");

        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Air pressure (user defined)" : "Давление воздуха (задано пользователем)";

        public override string ResultDisplayName => IoC.LanguageIsEnglish ? "Pressure" : "Давление";

        public override Guid QuantityId => AirPressureQuantity.IdValue;

        public override double MeasuredValue(Measurement measurement)
        {
            // A null measurement throws before anything is read.
            if (measurement == null)
                throw new ArgumentNullException(nameof(measurement));
            return measurement.Pressure();
        }

        /// <summary>
        /// Rib items never qualify, stations included.
        /// </summary>
        public override bool IsApplicable(IVisualObject visualObject) => visualObject is IRibEndNode;
    }
}
