/*
 * Gas concentration measurement types for stations. The abstract base fixes the display texts and
 * the gas concentration quantity used for units. It also sets the rule that a type applies only to
 * a rib item whose template enables the station property. Each subclass adds its fixed Guid, the
 * gas name and the accessor that reads its value from a Measurement.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
    /// <summary>
    /// Замер концентрации газа на замерной станции; значение хранится в полях замера
    /// (MeasurementProps).
    /// </summary>
    internal abstract class GasMeasurementType : MeasurementTypeBase
    {
        /// <summary>
        /// Inserted into the display name, so it is also the gas label the user sees.
        /// </summary>
        protected abstract string GasName { get; }

        /// <summary>
        /// For example, the CO subclass gives "CO concentration" in English and "Концентрация CO"
        /// otherwise.
        /// </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? GasName + " concentration" : "Концентрация " + GasName;

        /// <summary>
        /// Shared by all gases, unlike DisplayName.
        /// </summary>
        public override string ResultDisplayName => IoC.LanguageIsEnglish ? "Concentration" : "Концентрация";

        /// <summary>
        /// All gases share one quantity, so their values are converted and labelled with the same
        /// unit.
        /// </summary>
        public override Guid QuantityId => GasConcentrationQuantity.IdValue;

        /// <summary>
        /// Any other visual object is rejected, including a rib item whose template lacks the
        /// station property.
        /// </summary>
        public override bool IsApplicable(IVisualObject visualObject) =>
            visualObject is IRibItem ribItem && ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsStationProperty);
    }

    /// <summary>
    /// Each subclass pairs a fixed Id with one gas name and one Measurement accessor, and the
    /// accessor must read the same gas the name shows.
    /// </summary>
    internal class CH4MeasurementType : GasMeasurementType
    {
        public static readonly Guid IdValue = new Guid("0fdfdcb5-2e9c-46d3-a9d3-e007a421a35f");

        /// <summary>
        /// Id returns the static IdValue, so code can compare against CH4MeasurementType.IdValue
        /// without creating an instance.
        /// </summary>
        public override Guid Id => IdValue;

        protected override string GasName => "CH4";

        public override double MeasuredValue(Measurement measurement) => measurement.CH4();
    }

    internal class COMeasurementType : GasMeasurementType
    {
        public static readonly Guid IdValue = new Guid("cf484e6d-e8cc-4dff-bf9d-f0a4cdae2e88");

        public override Guid Id => IdValue;

        protected override string GasName => "CO";

        public override double MeasuredValue(Measurement measurement) => measurement.CO();
    }

    internal class CO2MeasurementType : GasMeasurementType
    {
        public static readonly Guid IdValue = new Guid("5a1c72cd-6d52-4835-952f-28be931a7d64");

        public override Guid Id => IdValue;

        protected override string GasName => "CO2";

        public override double MeasuredValue(Measurement measurement) => measurement.CO2();
    }

    internal class O2MeasurementType : GasMeasurementType
    {
        public static readonly Guid IdValue = new Guid("c69db33c-3771-4e25-ba6a-40f0e56879db");

        public override Guid Id => IdValue;

        protected override string GasName => "O2";

        public override double MeasuredValue(Measurement measurement) => measurement.O2();
    }

    internal class NOMeasurementType : GasMeasurementType
    {
        public static readonly Guid IdValue = new Guid("7f14773d-64ea-44f3-bb7c-9deb9bb048e4");

        public override Guid Id => IdValue;

        protected override string GasName => "NO";

        public override double MeasuredValue(Measurement measurement) => measurement.NO();
    }

    internal class NO2MeasurementType : GasMeasurementType
    {
        public static readonly Guid IdValue = new Guid("aad5af5d-d1b0-4ddf-9144-6643a9feb709");

        public override Guid Id => IdValue;

        protected override string GasName => "NO2";

        public override double MeasuredValue(Measurement measurement) => measurement.NO2();
    }

    /// <summary>
    /// NOx has its own accessor and Id, separate from the NO and NO2 types.
    /// </summary>
    internal class NOxMeasurementType : GasMeasurementType
    {
        public static readonly Guid IdValue = new Guid("cf061605-4849-4cc1-a917-ad1b52a93080");

        public override Guid Id => IdValue;

        protected override string GasName => "NOx";

        public override double MeasuredValue(Measurement measurement) => measurement.NOx();
    }

    internal class SO2MeasurementType : GasMeasurementType
    {
        public static readonly Guid IdValue = new Guid("d9d41359-1368-466f-8860-d12f722c5284");

        public override Guid Id => IdValue;

        protected override string GasName => "SO2";

        public override double MeasuredValue(Measurement measurement) => measurement.SO2();
    }

    internal class H2SMeasurementType : GasMeasurementType
    {
        public static readonly Guid IdValue = new Guid("16ed0c1e-772a-4435-9def-82acddc79e61");

        public override Guid Id => IdValue;

        protected override string GasName => "H2S";

        public override double MeasuredValue(Measurement measurement) => measurement.H2S();
    }
}
