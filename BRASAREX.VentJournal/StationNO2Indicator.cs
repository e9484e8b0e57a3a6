/*
 * Supplies a public gas-concentration indicator whose value is the NO2 reading of the latest
 * NO2-type measurement recorded for a rib item. It applies only to items whose template enables
 * the station property. It is displayed when the item carries this indicator's id, and its value
 * is null when no such measurement exists.
 */
using System;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
    public class StationNO2Indicator : RibItemQuantityIndicator
    {
        public readonly Guid IdValue = new Guid("545aeb57-d8c1-4a3f-9ccf-9e90027ea0fe");

        public override Guid Id => IdValue;

        public override Guid QuantityId => GasConcentrationQuantity.IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "NO2 concentration at a station" : "Концентрация NO2 на станции";

        public override string GroupName => IoC.Language.Text(CommonUITextModule.VentilationInputDataId);

        public override double GroupIndex => 1.0;

        public override double OrderIndex => 14.0;

        public override string ShortDisplayName => "NO2";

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

            // Keeps only NO2-type measurements of this item and sorts them by Date ascending, so
            // LastOrDefault takes the newest. If two share a date, the stable OrderBy keeps the
            // later one in source order.
            var measurement = IoC.Measurements.MeasurementsByObject(ribItem.Id)
                .Where(m => m.TypeId == NO2MeasurementType.IdValue).OrderBy(m => m.Date).LastOrDefault();
            // Returns null when there is no measurement; otherwise a boxed double, which is 0 if
            // the NO2 field is empty.
            return measurement?.NO2();
        }
    }
}
