/*
 * Exposes the latest NO reading of a measuring station as a rib item indicator in gas
 * concentration units. IsApplicable limits it to items whose template enables the station
 * property. IsDisplayed shows it only where the item has this indicator switched on. Value reads
 * the item's measurements, keeps those of the NO type, and passes the newest one to
 * MeasurementProps.NO to get the number.
 */
using System;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{    
    public class StationNOIndicator : RibItemQuantityIndicator
    {
        public readonly Guid IdValue = new Guid("f8335dc0-d01b-4577-acba-3409c10a170c");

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
            get { return IoC.LanguageIsEnglish ? "NO concentration at a station" : "Концентрация NO на станции"; }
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
            // Order 13 places it after the station number (10) in group 1, which it shares with
            // the NOx, O2 and SO2 indicators (14 to 16).
            get { return 13; }
        }

        public override String ShortDisplayName
        {
            get { return "NO"; }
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

            // OrderBy on Date followed by LastOrDefault picks the most recent NO measurement. If
            // the item has none, the result is null.
            var lastMeasurement = IoC.Measurements.MeasurementsByObject(ribItem.Id)
                .Where(m => m.TypeId == NOMeasurementType.IdValue)
                .OrderBy(m => m.Date)
                .LastOrDefault();
            // The object cast lets the conditional return null, so a station without any NO
            // reading shows no value instead of failing.
            return lastMeasurement == null ? (object)null : MeasurementProps.NO(lastMeasurement);
        }
    }
}
