/*
 * Exposes the latest O2 reading of a measuring station as a rib item indicator in gas
 * concentration units. IsApplicable accepts only items whose template enables the station
 * property, and IsDisplayed depends on the item having this indicator enabled. Value selects the
 * item's O2 measurements, takes the newest by date, and converts it with MeasurementProps.O2.
 */
using System;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
    class StationO2Indicator : RibItemQuantityIndicator
    {
        public readonly Guid IdValue = new Guid("dd2143ba-d0d8-4cd0-978f-94b8e2d4d436");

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
            get { return IoC.LanguageIsEnglish ? "O2 concentration at a station" : "Концентрация O2 на станции"; }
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
            // Order 15 follows the NO (13) and NOx (14) indicators and comes before SO2 (16) in
            // group 1.
            get { return 15; }
        }

        public override String ShortDisplayName
        {
            get { return "O2"; }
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

            // LastOrDefault after an ascending OrderBy on Date yields the newest O2 measurement.
            // If the item has none, the result is null.
            var lastMeasurement = IoC.Measurements.MeasurementsByObject(ribItem.Id)
                .Where(m => m.TypeId == O2MeasurementType.IdValue)
                .OrderBy(m => m.Date)
                .LastOrDefault();
            // The cast to object lets both branches share a type, so a station without O2 readings
            // reports null.
            return lastMeasurement == null ? (object)null : MeasurementProps.O2(lastMeasurement);
        }
    }
}
