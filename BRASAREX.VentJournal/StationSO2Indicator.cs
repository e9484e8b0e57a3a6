/*
 * Exposes the most recent SO2 reading of a measuring station as a rib item indicator in gas
 * concentration units. It is applicable only to items whose template enables the station property
 * and is displayed where the item has this indicator enabled. Value narrows the item's
 * measurements to the SO2 type, takes the latest by date, and converts it through
 * MeasurementProps.SO2.
 */
using System;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
    class StationSO2Indicator : RibItemQuantityIndicator
    {
        public readonly Guid IdValue = new Guid("cf5e3b9e-bf30-4501-aef0-e74f3b62c59c");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override Guid QuantityId
        {
            get { return GasConcentrationQuantity.IdValue; }
        }

        public override String DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "SO2 concentration at a station" : "Концентрация SO2 на станции"; }
        }

        public override String GroupName
        {
            get { return IoC.Language.Text(CommonUITextModule.VentilationInputDataId); }
        }

        public override Double GroupIndex
        {
            get { return 1; }
        }

        public override Double OrderIndex
        {
            // Order 16 makes this the last of the station concentration indicators in group 1,
            // after NO, NOx and O2 (13 to 15).
            get { return 16; }
        }

        public override String ShortDisplayName
        {
            get { return "SO2"; }
        }

        public override Boolean IsApplicable(IRibItem ribItem)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException("ribItem");
            }

            return ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsStationProperty);
        }

        public override Boolean IsDisplayed(IRibItem ribItem)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException("ribItem");
            }

            return ribItem.HasIndicator(IdValue);
        }

        public override object Value(IRibItem ribItem)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException("ribItem");
            }

            // Ordering by Date ascending and taking LastOrDefault picks the latest SO2
            // measurement. If the item has none, the result is null.
            var lastMeasurement = IoC.Measurements.MeasurementsByObject(ribItem.Id)
                .Where(m => m.TypeId == SO2MeasurementType.IdValue)
                .OrderBy(m => m.Date)
                .LastOrDefault();
            // The object cast allows the null branch, so a station with no SO2 measurements shows
            // no value.
            return lastMeasurement == null ? (object)null : MeasurementProps.SO2(lastMeasurement);
        }
    }
}
