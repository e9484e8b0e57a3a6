/*
 * Supplies a gas-concentration indicator whose value is the H2S reading of the latest H2S-type
 * measurement recorded for a rib item. It applies only to items whose template enables the station
 * property. It is displayed when the item carries this indicator's id, and its value is null when
 * no such measurement exists.
 */
using System;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
    class StationH2SIndicator : RibItemQuantityIndicator
    {
        public readonly Guid IdValue = new Guid("835b15dc-83fb-426a-8ab9-4e6b4257649e");

        public override Guid Id => IdValue;

        public override Guid QuantityId => GasConcentrationQuantity.IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "H2S concentration at a station" : "Концентрация H2S на станции";

        public override string GroupName => IoC.Language.Text(CommonUITextModule.VentilationInputDataId);

        public override double GroupIndex => 1.0;

        public override double OrderIndex => 13.0;

        public override string ShortDisplayName => "H2S";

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

            // Keeps only H2S-type measurements of this item and sorts them by Date ascending, so
            // LastOrDefault takes the newest. If two share a date, the stable OrderBy keeps the
            // later one in source order.
            var measurement = IoC.Measurements.MeasurementsByObject(ribItem.Id)
                .Where(m => m.TypeId == H2SMeasurementType.IdValue).OrderBy(m => m.Date).LastOrDefault();
            // Returns null when there is no measurement; otherwise a boxed double, which is 0 if
            // the H2S field is empty.
            return measurement?.H2S();
        }
    }
}
