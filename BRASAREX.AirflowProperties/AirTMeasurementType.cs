/*
 * Defines the air temperature measurement kind: its names, the quantity that sets its units, how
 * its value is read from a Measurement, and which schema objects may carry it.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Замер температуры воздуха в узле или на станции.
    /// </summary>
    public class AirTMeasurementType : MeasurementTypeBase
    {
        public static readonly Guid IdValue = new Guid("fb9f5214-e7b5-4e12-9dbb-d988ca3f07c7");

        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Air temperature" : "Температура воздуха";

        public override string ResultDisplayName => IoC.LanguageIsEnglish ? "Temperature" : "Температура";

        public override Guid QuantityId => AirTemperatureQuantity.IdValue;

        public override double MeasuredValue(Measurement measurement)
        {
            if (measurement == null)
                throw new ArgumentNullException(nameof(measurement));
            return measurement.Temperature();
        }

        /// <summary>
        /// Any end node qualifies. A rib item qualifies only when its template has the station
        /// property enabled, because &amp;&amp; binds tighter than ||.
        /// </summary>
        public override bool IsApplicable(IVisualObject visualObject) =>
            visualObject is IRibEndNode ||
            visualObject is IRibItem ribItem && ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsStationProperty);
    }
}
