/*
 * Defines a measurement type whose result is a barometer reading corrected by AtmosphereService,
 * using the stored pressure, the measurement date and an elevation. The elevation comes from the
 * rib end node the measurement points to, or from the service's own surface elevation when there
 * is no such node. The type applies only to rib end nodes and reports its value as an air pressure
 * quantity.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
    /// <summary>
    /// Давление воздуха в узле по барометру, приведенное к стандартному атмосферному давлению и к
    /// отметке поверхности (AtmosphereService).
    /// </summary>
    class CorrectedPMeasurementType : MeasurementTypeBase
    {
        /// <summary>
        /// The GUID that measurements carry as TypeId; the props panel matches on it to decide it
        /// can edit them.
        /// </summary>
        public static readonly Guid IdValue =
            new Guid ("cff19acf-7711-48f6-9b77-47a842d82296");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Air pressure (barometer, corrected)" : "Давление воздуха (барометр, приведенное)"; }
        }

        public override string ResultDisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Corrected pressure" : "Приведенное давление"; }
        }

        /// <summary>
        /// Results are expressed in the air pressure quantity, the same one the props panel uses
        /// for the raw reading.
        /// </summary>
        public override Guid QuantityId
        {
            get { return AirPressureQuantity.IdValue; }
        }

        /// <summary>
        /// Замер в узле приводится с отметки узла; замер без узла - с отметки поверхности.
        /// </summary>
        public override double MeasuredValue (Measurement measurement)
        {
            // A null measurement is rejected at once instead of failing later inside the lookup.
            if (measurement == null)
                throw new ArgumentNullException (nameof (measurement));
            // The scene is queried only when ObjectId has a value; a measurement without an
            // object, or an id that yields no node, leaves node null.
            var node = measurement.ObjectId == null ? null : IoC.Scene.RibEndNode (measurement.ObjectId.Value);
            var atmosphere = AtmosphereService.Default;
            // With node null the null-conditional yields no elevation and the service's surface
            // elevation is used instead, so a free-standing reading is always corrected from
            // surface level.
            return atmosphere.CorrectedPressure (MeasurementProps.Pressure (measurement), measurement.Date,
                                                 node?.Elevation ?? atmosphere.Elevation);
        }

        /// <summary>
        /// Only rib end nodes accept this type; other visual objects are excluded from offering it.
        /// </summary>
        public override bool IsApplicable (IVisualObject visualObject)
        {
            return visualObject is IRibEndNode;
        }
    }
}
