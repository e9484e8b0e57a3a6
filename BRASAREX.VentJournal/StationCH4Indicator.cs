/*
 * Supplies a gas-concentration indicator whose value is the CH4 reading of the latest CH4-type
 * measurement recorded for a rib item. It applies only to items whose template enables the station
 * property. It is displayed when the item carries this indicator's id, and its value is null when
 * no such measurement exists.
 */
using System;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
    class StationCH4Indicator : RibItemQuantityIndicator
    {
        public readonly Guid IdValue = new Guid("8d55abbe-7ed9-4c9b-8635-3ca84287edfd");

        public override Guid Id => IdValue;

        public override Guid QuantityId => GasConcentrationQuantity.IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "CH4 concentration at a station" : "Концентрация CH4 на станции";

        public override string GroupName => IoC.Language.Text(CommonUITextModule.VentilationInputDataId);

        public override double GroupIndex => 1.0;

        public override double OrderIndex => 10.0;

        public override string ShortDisplayName => "CH4";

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

            // Keeps only CH4-type measurements of this item and sorts them by Date ascending, so
            // LastOrDefault takes the newest. If two share a date, the stable OrderBy keeps the
            // later one in source order.
            var measurement = IoC.Measurements.MeasurementsByObject(ribItem.Id)
                .Where(m => m.TypeId == CH4MeasurementType.IdValue).OrderBy(m => m.Date).LastOrDefault();
            // Returns null when there is no measurement; otherwise a boxed double, which is 0 if
            // the CH4 field is empty.
            return measurement?.CH4();
        }
    }
}
