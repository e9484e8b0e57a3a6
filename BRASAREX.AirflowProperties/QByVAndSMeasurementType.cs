/*
 * Defines the airflow measurement kind that is computed from velocity and cross-section. Unlike
 * the stored kinds, it derives its result through CalculateQ on every MeasuredValue call, and it
 * applies only to station rib items.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Расход воздуха на станции по замеренной скорости и сечению.
    /// </summary>
    public class QByVAndSMeasurementType : MeasurementTypeBase
    {
        public static readonly Guid IdValue = new Guid("7d13901d-b4c2-4cde-b073-0838fcb6226c");

        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Airflow by velocity and cross-section" : "Расход воздуха по скорости и сечению";

        public override string ResultDisplayName => IoC.LanguageIsEnglish ? "Airflow" : "Расход";

        public override Guid QuantityId => AirQQuantity.IdValue;

        public override double MeasuredValue(Measurement measurement)
        {
            if (measurement == null)
                throw new ArgumentNullException(nameof(measurement));
            return measurement.CalculateQ();
        }

        /// <summary>
        /// End nodes never qualify here, unlike for the temperature and humidity kinds.
        /// </summary>
        public override bool IsApplicable(IVisualObject visualObject) =>
            visualObject is IRibItem ribItem && ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsStationProperty);
    }
}
