using System;
using System.Globalization;
using System.IO;
using System.Xml;
using BRASAREX.VentJournal;
using BRASAREX.WelmeRen.Common;
using Xunit;

namespace BRASAREX.Tests.VentJournal
{
    public class GasMeasurementTests
    {
        /// <summary>
        /// Gas readings taken at a station are saved with the scheme's measurements and read back
        /// the same, also where the user's culture writes a decimal comma; each gas's measurement
        /// type gives its own reading.
        /// </summary>
        [Fact]
        public void StationGasReadingsAreSavedAndReadBack()
        {
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
            try
            {
                var stationId = Guid.NewGuid();
                var ch4 = new Measurement { ObjectId = stationId, TypeId = CH4MeasurementType.IdValue };
                ch4.SetCH4(0.75);
                var o2 = new Measurement { ObjectId = stationId, TypeId = O2MeasurementType.IdValue };
                o2.SetO2(20.4);
                o2.SetCO(17);

                Measurement ch4Read = ReadBack(ch4), o2Read = ReadBack(o2);

                Assert.Equal(stationId, ch4Read.ObjectId);
                Assert.Equal(CH4MeasurementType.IdValue, ch4Read.TypeId);
                Assert.Equal(0.75, new CH4MeasurementType().MeasuredValue(ch4Read));
                Assert.Equal(20.4, new O2MeasurementType().MeasuredValue(o2Read));
                Assert.Equal(17, new COMeasurementType().MeasuredValue(o2Read));
                Assert.Equal(0, new NO2MeasurementType().MeasuredValue(o2Read));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// A concentration outside 0..100 is not stored and the last one stays; oxygen not measured
        /// reads as that of fresh air.
        /// </summary>
        [Fact]
        public void ConcentrationOutOfRangeIsNotStored()
        {
            var measurement = new Measurement();
            Assert.Equal(21, measurement.O2());

            measurement.SetCH4(1.5);
            measurement.SetCH4(120);
            measurement.SetCH4(-1);

            Assert.Equal(1.5, measurement.CH4());
        }

        private static Measurement ReadBack(Measurement measurement)
        {
            var text = new StringWriter();
            using (var writer = XmlWriter.Create(text))
                measurement.WriteXml(writer);

            var read = new Measurement();
            using (var reader = XmlReader.Create(new StringReader(text.ToString())))
                read.ReadXml(reader);
            return read;
        }
    }
}
