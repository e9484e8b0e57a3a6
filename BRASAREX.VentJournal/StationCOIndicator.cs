/*
 * Supplies a gas-concentration indicator whose value is the CO reading of the latest CO-type
 * measurement recorded for a rib item. It applies only to items whose template enables the station
 * property. It is displayed when the item carries this indicator's id, and its value is null when
 * no such measurement exists.
 */
using System;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
    class StationCOIndicator : RibItemQuantityIndicator
    {
        public readonly Guid IdValue = new Guid("fe46fb70-4060-45da-8fbb-06e0a5d182fe");

        public override Guid Id => IdValue;

        public override Guid QuantityId => GasConcentrationQuantity.IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "CO concentration at a station" : "Концентрация CO на станции";

        public override string GroupName => IoC.Language.Text(CommonUITextModule.VentilationInputDataId);

        public override double GroupIndex => 1.0;

        public override double OrderIndex => 12.0;

        public override string ShortDisplayName => "CO";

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

            // Keeps only CO-type measurements of this item and sorts them by Date ascending, so
            // LastOrDefault takes the newest. If two share a date, the stable OrderBy keeps the
            // later one in source order.
            var measurement = IoC.Measurements.MeasurementsByObject(ribItem.Id)
                .Where(m => m.TypeId == COMeasurementType.IdValue).OrderBy(m => m.Date).LastOrDefault();
            // Returns null when there is no measurement; otherwise a boxed double, which is 0 if
            // the CO field is empty.
            return measurement?.CO();
        }
    }
}
