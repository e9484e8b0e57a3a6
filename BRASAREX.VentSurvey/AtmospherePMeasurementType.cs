/*
 * Describes atmosphere pressure as a measurement type. It names itself and its result in English
 * or Russian, links itself to the air-pressure quantity and takes its value from a measurement's
 * pressure.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
    /// <summary>
    /// Атмосферное давление.
    /// </summary>
    class AtmospherePMeasurementType : MeasurementTypeBase
    {
        /// <summary>
        /// Static, so the Id can be read without creating an instance.
        /// </summary>
        public static readonly Guid IdValue =
            new Guid ("e69b7f58-cabd-41ff-a6e1-24f262393a76");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Atmosphere pressure" : "Атмосферное давление"; }
        }

        public override string ResultDisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Pressure" : "Давление"; }
        }

        /// <summary>
        /// Ties the measured value to the air-pressure quantity through that quantity's Id.
        /// </summary>
        public override Guid QuantityId
        {
            get { return AirPressureQuantity.IdValue; }
        }

        /// <summary>
        /// Throws on a null measurement. Otherwise it returns MeasurementProps.Pressure for that
        /// measurement as is.
        /// </summary>
        public override double MeasuredValue (Measurement measurement)
        {
            if (measurement == null)
                throw new ArgumentNullException (nameof (measurement));
            return MeasurementProps.Pressure (measurement);
        }

        /// <summary>
        /// Returns false for every visual object, whatever is passed.
        /// </summary>
        public override bool IsApplicable (IVisualObject visualObject)
        {
            return false;
        }
    }
}
