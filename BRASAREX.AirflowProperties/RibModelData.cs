/*
 * Holds one time snapshot of a rib: the time, the airflow, optional pressures at its two nodes,
 * three per-segment value lists and an optional two-dimensional rock temperature grid. The lists
 * grow through the Add methods and are stored as child elements, one per segment index. One reused
 * RibPartModelData is refilled for each child element on both read and write. The rock grid is
 * stored as two size attributes plus a semicolon-separated list in row-major order. ReadXml must
 * set the sizes before the list is parsed, since the parser takes its dimensions from them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
    ///<summary>
    /// Данные о распределении газо-тепло-влаго параметров вдоль выработки в определенный момент времени.
    /// </summary>
    public class RibModelData : IXmlSerializable
    {
        #region Поля, свойства

        /// <summary>
        /// Отсчет времени от начала моделирвоания.
        /// </summary>
        public double Time { get; set; }

        /// <summary>
        /// Расход воздуха в выработке в данный момент времени.
        /// </summary>
        public float Q { get; set; }

        /// <summary>
        /// Давление в исходящей вершине реальной выработи в данный момент времени, Па.
        /// </summary>
        public float? FromNodeAirPressure { get; set; }

        /// <summary>
        /// Давление в входящей вершине реальной выработи в данный момент времени, Па.
        /// </summary>
        public float? ToNodeAirPressure { get; set; }

        /// <summary>
        /// Массив температур вдоль выработки.
        /// </summary>
        public IList<float> Temperature { get { return this._temperatureArray; } }

        /// <summary>
        /// Массив концентраций газа вдоль выработки.
        /// </summary>
        public IList<float> GasConcentration { get { return this._gasConcentrationArray; } }

        /// <summary>
        /// Массив массовых абсолютных влагосодержанй вдоль выработки.
        /// </summary>
        public IList<float> AbsoluteHumidity { get { return this._absoluteHumidityArray; } }

        /// <summary>
        /// Appends to the end. The three lists are independent and may differ in length, which
        /// WriteXml allows for.
        /// </summary>
        public void AddTemperature(float temperature)
        {
            _temperatureArray.Add(temperature);
        }

        public void AddGasConcentration(float gasConcentration)
        {
            _gasConcentrationArray.Add(gasConcentration);
        }

        public void AddAbsoluteHumidity(float absoluteHumidity)
        {
            _absoluteHumidityArray.Add(absoluteHumidity);
        }

        private readonly List<float> _temperatureArray = new List<float>();
        private readonly List<float> _gasConcentrationArray = new List<float>();
        private readonly List<float> _absoluteHumidityArray = new List<float>();

        /// <summary>
        /// Scratch object reused for every child element on read and write. Its values are copied
        /// out, or written, before it is refilled.
        /// </summary>
        private readonly RibPartModelData _ribPartData = new RibPartModelData();

        /// <summary>
        /// The grid is indexed [length part, radius part], and the two counts mirror its
        /// dimensions.
        /// </summary>
        private float[,] _rockTemperature;
        private int _rockTLengthPartCount, _rockTRadiusPartCount;

        public float[,] RockTemperature
        {
            get
            {
                return this._rockTemperature;
            }
            set
            {
                // The array itself is stored, not a copy, so later changes the caller makes to it
                // show here.
                this._rockTemperature = value;

                if (this._rockTemperature != null)
                {
                    // The counts follow the array's dimensions; for example, a float[5, 3] gives 5
                    // length parts and 3 radius parts.
                    this._rockTLengthPartCount = this._rockTemperature.GetLength(0);
                    this._rockTRadiusPartCount = this._rockTemperature.GetLength(1);
                }
                else
                {
                    // A null grid resets both counts to 0, so the counts set through this property
                    // never describe a missing grid.
                    this._rockTLengthPartCount = this._rockTRadiusPartCount = 0;
                }
            }
        }

        /// <summary>
        /// Количество разбиений выработки по ее длине.
        /// </summary>
        public int RockTLengthPartCount
        {
            get { return this._rockTLengthPartCount; }
        }

        /// <summary>
        /// Количество разбиений выработки по ее радиусу.
        /// </summary>
        public int RockTRadiusPartCount
        {
            get { return this._rockTRadiusPartCount; }
        }

        /// <summary>
        /// Parses using the counts already in the fields, so they must be set first, as ReadXml
        /// does from the rtln and rtrn attributes.
        /// </summary>
        private void ParseRockTemperatureFromString(string rockTStr)
        {
            // Cleared first so that every early return leaves no grid.
            this._rockTemperature = null;

            if (string.IsNullOrEmpty(rockTStr))
            {
                return;
            }

            var rockTStrArray = rockTStr.Split(';');

            int countI = this._rockTLengthPartCount;
            int countJ = this._rockTRadiusPartCount;

            // If the number of values is not length parts times radius parts, the grid is dropped
            // and both counts are zeroed. Example: counts 2 and 3 need exactly six values; five
            // values give no grid.
            if (rockTStrArray.Length != countI * countJ)
            {
                this._rockTLengthPartCount = 0;
                this._rockTRadiusPartCount = 0;
                return;
            }

            this._rockTemperature = new float[countI, countJ];
            for (int i = 0; i < countI; i++)
            {
                for (int j = 0; j < countJ; j++)
                {
                    // Row-major index: with 3 radius parts, element [1, 2] takes entry 1·3 + 2 =
                    // 5, the sixth value.
                    string tStr = rockTStrArray[i * countJ + j];

                    // An empty or unparsable entry leaves that cell at 0, the array's default,
                    // instead of failing the read.
                    if (!string.IsNullOrEmpty(tStr))
                    {
                        float tempFloat;
                        bool parseResult = float.TryParse(tStr, NumberStyles.Any, CultureInfo.InvariantCulture, out tempFloat);

                        if (parseResult)
                        {
                            this._rockTemperature[i, j] = tempFloat;
                        }
                    }
                }
            }
        }

        #endregion Поля, свойства

        #region Сохранение и чтение из xml

        /// <summary>
        /// Тэг данных о модели в определенный момент времени.
        /// </summary>
        public const string XmlTag = "rd";
        /// <summary> Атрибут - Время. </summary>
        public const string TimeAttribute = "tm";
        /// <summary> Атрибут - Расход воздуха. </summary>
        public const string AirQAttribute = "d";
        /// <summary> Атрибут - Давление в исходящей вершине. </summary>
        public const string FromNodeAirPressureAttribute = "fp";
        /// <summary> Атрибут - Давление в входящей вершине. </summary>
        public const string ToNodeAirPressureAttribute = "tp";

        /// <summary> Атрибут - Количество разбиений выработки по ее длине для данных о температуре породы. </summary>
        public const string RockTLengthPartCountAttribute = "rtln";
        /// <summary> Атрибут - Количество разбиений выработки по ее радиусу для данных о температуре породы. </summary>
        public const string RockTRadiusPartCountAttribute = "rtrn";
        /// <summary> Атрибут - Температура породы. </summary>
        public const string RockTemperatureAttribute = "rt";

        /// <summary> 
        /// Чтение рассчетных значений из xml тэга.
        /// </summary>
        /// <param name="reader">XmlReader, из которого производится чтение.</param>
        public void ReadXml(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // All three lists are cleared here, so values from an earlier read of the same
            // instance are not added on to.
            this._temperatureArray.Clear();
            this._gasConcentrationArray.Clear();
            this._absoluteHumidityArray.Clear();

            reader.ReadXmlTag(() =>
            {
                // Time and Q fall back to 0 when missing, while the pressures stay null when their
                // attributes are absent.
                this.Time = reader.ReadDoubleAttribute(TimeAttribute, true) ?? 0;
                // Stored as double in XML and narrowed to float here.
                this.Q = (float)(reader.ReadDoubleAttribute(AirQAttribute, true) ?? 0);
                this.FromNodeAirPressure = (float?)(reader.ReadDoubleAttribute(FromNodeAirPressureAttribute, false));
                this.ToNodeAirPressure = (float?)(reader.ReadDoubleAttribute(ToNodeAirPressureAttribute, false));

                // The sizes are read before the grid string because the parser takes its
                // dimensions from these fields. Missing sizes give 0, so a non-empty grid string
                // then fails the size check and yields no grid.
                this._rockTLengthPartCount = reader.ReadIntAttribute(RockTLengthPartCountAttribute, false) ?? 0;
                this._rockTRadiusPartCount = reader.ReadIntAttribute(RockTRadiusPartCountAttribute, false) ?? 0;
                string rockTStr = reader.ReadStringAttribute(RockTemperatureAttribute, false);

                if (!string.IsNullOrEmpty(rockTStr))
                {
                    this.ParseRockTemperatureFromString(rockTStr);
                }
            }, () =>
            {
                // Reads consecutive d elements and stops at the first other element, leaving it
                // for the caller.
                while (reader.IsStartElement())
                {
                    if (reader.LocalName == RibPartModelData.XmlTag)
                    {
                        // RibPartModelData.ReadXml assigns all three of its values, so nothing
                        // carries over from the previous element.
                        this._ribPartData.ReadXml(reader);
                        // A missing attribute adds nothing to that list. A later value then moves
                        // up one index, and the lists can end up with different lengths.
                        if (this._ribPartData.AirTemperature != null)
                        {
                            this.AddTemperature((float)this._ribPartData.AirTemperature);
                        }
                        if (this._ribPartData.GasConcentration != null)
                        {
                            this.AddGasConcentration((float)this._ribPartData.GasConcentration);
                        }
                        if (this._ribPartData.AbsoluteHumidity != null)
                        {
                            this.AddAbsoluteHumidity((float)this._ribPartData.AbsoluteHumidity);
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            });
        }

        /// <summary>
        /// Flattens the grid row by row, in the same order ParseRockTemperatureFromString reads it
        /// back, rounding each value to two decimals. Example: [[12.3456, 13], [14, 15.5]] gives
        /// "12.35;13;14;15.5". A null grid gives an empty string.
        /// </summary>
        private string ConvertRockTemperatureToString()
        {
            StringBuilder rockTempStrBuilder = new StringBuilder();
            if (this._rockTemperature != null)
            {
                int countI = this._rockTemperature.GetLength(0);
                int countJ = this._rockTemperature.GetLength(1);

                for (int i = 0; i < countI; i++)
                {
                    for (int j = 0; j < countJ; j++)
                    {
                        double p = Math.Round(this._rockTemperature[i, j], 2);

                        // The separator goes only between values, so there is no leading or
                        // trailing semicolon.
                        if (rockTempStrBuilder.Length > 0)
                        {
                            rockTempStrBuilder.Append(';');
                        }
                        rockTempStrBuilder.Append(p.ToString(CultureInfo.InvariantCulture));
                    }
                }
            }
            return rockTempStrBuilder.ToString();
        }

        /// <summary> 
        /// Запись информации в xml тэг.
        /// </summary>
        /// <param name="writer">XmlReader, в который производится запись.</param>
        public void WriteXml(XmlWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            writer.WriteXmlTag(XmlTag, () =>
            {
                // Time is not rounded here, unlike Q and the pressures, because RibModelDataList
                // keys snapshots by this value.
                writer.WriteAttributeString(TimeAttribute, this.Time.ToString(CultureInfo.InvariantCulture));
                // Airflow is kept to three decimals; Math.Round widens the float to double first.
                writer.WriteAttributeString(AirQAttribute, Math.Round(this.Q, 3).ToString(CultureInfo.InvariantCulture));
                // The number of pressure decimals comes from the storage formatting of the mm
                // water column unit.
                int pressureDigits = new AirPressureMmWaterColumnUnit().DefaultFormatting.DigitsAfterCommaForStorage;
                if (this.FromNodeAirPressure != null)
                {
                    writer.WriteAttributeString(FromNodeAirPressureAttribute, Math.Round((double)this.FromNodeAirPressure, pressureDigits).ToString(CultureInfo.InvariantCulture));
                }
                if (this.ToNodeAirPressure != null)
                {
                    writer.WriteAttributeString(ToNodeAirPressureAttribute, Math.Round((double)this.ToNodeAirPressure, pressureDigits).ToString(CultureInfo.InvariantCulture));
                }

                // This method writes the sizes and the grid together, and only when a grid exists.
                if (this._rockTemperature != null)
                {
                    writer.WriteAttributeString(RockTLengthPartCountAttribute, this._rockTLengthPartCount.ToString(CultureInfo.InvariantCulture));
                    writer.WriteAttributeString(RockTRadiusPartCountAttribute, this._rockTRadiusPartCount.ToString(CultureInfo.InvariantCulture));
                    writer.WriteAttributeString(RockTemperatureAttribute, ConvertRockTemperatureToString());
                }

                // Runs as far as the longest list. A list that has no value at k writes null.
                for (int k = 0; k < this._temperatureArray.Count || k < this._gasConcentrationArray.Count || k < this._absoluteHumidityArray.Count; k++)
                {
                    if (this._temperatureArray.Count > k)
                    {
                        this._ribPartData.AirTemperature = this._temperatureArray[k];
                    }
                    else
                    {
                        this._ribPartData.AirTemperature = null;
                    }
                    if (this._gasConcentrationArray.Count > k)
                    {
                        this._ribPartData.GasConcentration = this._gasConcentrationArray[k];
                    }
                    else
                    {
                        this._ribPartData.GasConcentration = null;
                    }
                    if (this._absoluteHumidityArray.Count > k)
                    {
                        this._ribPartData.AbsoluteHumidity = this._absoluteHumidityArray[k];
                    }
                    else
                    {
                        this._ribPartData.AbsoluteHumidity = null;
                    }

                    // Writes one d element per index. Example: three temperatures and one gas
                    // value give three elements, and only the first has a g attribute.
                    this._ribPartData.WriteXml(writer);
                }
            });
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        #endregion Сохранение и чтение из xml
    }
}
