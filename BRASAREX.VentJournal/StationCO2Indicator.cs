/*
 * Supplies a gas-concentration indicator whose value is the CO2 reading of the latest CO2-type
 * measurement recorded for a rib item. It applies only to items whose template enables the station
 * property. It is displayed when the item carries this indicator's id, and its value is null when
 * no such measurement exists.
 */
using System;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
    class StationCO2Indicator : RibItemQuantityIndicator
    {
        public readonly Guid IdValue = new Guid("1d90609d-5097-4918-88f2-b57f32c44726");

        public override Guid Id => IdValue;

        public override Guid QuantityId => GasConcentrationQuantity.IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "CO2 concentration at a station" : "Концентрация CO2 на станции";

        public override string GroupName => IoC.Language.Text(CommonUITextModule.VentilationInputDataId);

        public override double GroupIndex => 1.0;

        public override double OrderIndex => 11.0;

        public override string ShortDisplayName => "CO2";

        public override bool IsApplicable(IRibItem ribItem)
        {
            if (ribItem == null)
                throw new ArgumentNullException(nameof(ribItem));

            return ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsStationProperty);
        }

        public override bool IsDisplayed(IRibItem ribItem)
        {
            if (ribItem == null)
                throw new ArgumentNullException(nameof(ribItem));

            return ribItem.HasIndicator(IdValue);
        }

        public override object Value(IRibItem ribItem)
        {
            if (ribItem == null)
                throw new ArgumentNullException(nameof(ribItem));

            // Keeps only CO2-type measurements of this item and sorts them by Date ascending, so
            // LastOrDefault takes the newest. If two share a date, the stable OrderBy keeps the
            // later one in source order.
            var measurement = IoC.Measurements.MeasurementsByObject(ribItem.Id)
                .Where(m => m.TypeId == CO2MeasurementType.IdValue).OrderBy(m => m.Date).LastOrDefault();
            // Returns null when there is no measurement; otherwise a boxed double, which is 0 if
            // the CO2 field is empty.
            return measurement?.CO2();
        }
    }
}
