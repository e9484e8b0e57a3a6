/*
 * Defines the relative humidity measurement kind. It uses the same applicability rule as the air
 * temperature kind: end nodes, and rib items whose template is a station.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Замер относительной влажности воздуха в узле или на станции.
    /// </summary>
    public class HumidityMeasurementType : MeasurementTypeBase
    {
        public static readonly Guid IdValue = new Guid("de717e1f-1d44-4985-b83b-1bd8afac0b9a");

        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Air humidity" : "Влажность воздуха";

        public override string ResultDisplayName => IoC.LanguageIsEnglish ? "Relative humidity" : "Относительная влажность";

        public override Guid QuantityId => AirRelativeHumidityQuantity.IdValue;

        public override double MeasuredValue(Measurement measurement)
        {
            // A null measurement throws rather than yielding a default value.
            if (measurement == null)
                throw new ArgumentNullException(nameof(measurement));
            return measurement.RelativeHumidity();
        }

        /// <summary>
        /// A rib item whose template lacks the station property is rejected, and so is any other
        /// kind of object.
        /// </summary>
        public override bool IsApplicable(IVisualObject visualObject) =>
            visualObject is IRibEndNode ||
            visualObject is IRibItem ribItem && ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsStationProperty);
    }
}
