/*
 * Defines the user-defined airflow measurement kind, the one that UserDefinedQMeasurementProps
 * edits. Its value is the Q stored on the measurement, and it applies only to rib items whose
 * template enables the station property.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Расход воздуха на станции, заданный пользователем.
    /// </summary>
    public class UserDefinedQMeasurementType : MeasurementTypeBase
    {
        public static readonly Guid IdValue = new Guid("1393d753-fe6c-4034-be25-5f68e52eeaa1");

        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Airflow (user defined)" : "Расход воздуха (задан пользователем)";

        public override string ResultDisplayName => IoC.LanguageIsEnglish ? "Airflow" : "Расход";

        public override Guid QuantityId => AirQQuantity.IdValue;

        public override double MeasuredValue(Measurement measurement)
        {
            if (measurement == null)
                throw new ArgumentNullException(nameof(measurement));
            // Returns the stored value as it is, with no computation, unlike
            // QByVAndSMeasurementType.
            return measurement.Q();
        }

        public override bool IsApplicable(IVisualObject visualObject) =>
            visualObject is IRibItem ribItem && ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsStationProperty);
    }
}
