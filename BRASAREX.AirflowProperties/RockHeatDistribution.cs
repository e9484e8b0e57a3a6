using System;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Globalization;
using BRASAREX.WelmeRen.Common;


namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Class represents distribution of rock mass around mining working.
    /// </summary>
    /// <remarks> Distribution of temperature is represented as 2d array of points and have cylinder structure. </remarks>
    public class RockHeatDistribution : IXmlSerializable
    {
        /// <summary>
        /// Attribute names form the saved XML format; renaming any of them breaks loading of
        /// existing files.
        /// </summary>
        public const string XmlTag = "heatDistribution";
        public const string IdAttribute = "id";
        public const string DisplayNameAttribute = "name";
        public const string DurationInDaysAttribute = "duration";
        public const string RibLengthPartCountAttribute = "lengthPartN";
        public const string RibRadiusPartCountAttribute = "radiusPartN";
        public const string RockTemperatureAttribute = "rockT";
        public const string AirTemperatureAttribute = "airT";
        public const string HeatLevelingJacketRadiusAttribute = "jacketR";
        public const string RibRadiusAttribute = "ribR";
        public const string MaxGradientTemperatureAttribute = "maxT";
        public const string MinGradientTemperatureAttribute = "minT";

        /// <summary> Value of default heat distribution duration measured in days. </summary>
        public const double DefaultDurationInDays = 1.0;


        #region Fields

        /// <summary> Rock mass temperature distribution in 2d polar coordinate system</summary>
        /// <remarks> First index is part index along rib length; 2nd is along radius of polar coordinate system. </remarks>
        private float[,] _rockTemperature;

        /// <summary> Distribution of airflow temperature along the working. </summary>
        private float[] _airTemperature;

        /// <summary> Count of height parts of which heat distribution consists. </summary>
        private int _ribLengthPartCount;

        /// <summary> Count of radius parts of which heat distribution consists. </summary>
        private int _ribRadiusPartCount;

        /// <summary> Minimum temperature of rock mass before gradient begins. </summary>
        private double _minGradientTemperature;

        /// <summary> Maximum temperature of rock mass after gradient begins. </summary>
        private double _maxGradientTemperature;

        /// <summary> Past days count for which heat distribution is formed. </summary>
        private double _durationInDays = DefaultDurationInDays;

        /// <summary> Rib radius in meters. </summary>
        /// <remarks> Default value = 1 meter. </remarks>
        private double _ribRadius = 1.0;

        /// <summary> Radius of surrounding rock mass in meters. </summary>
        /// <remarks> Must be bigger than <see cref="_ribRadius" />. </remarks>
        private double _heatLevelingJacketRadius = 5.0;

        #endregion
        

        /// <summary> Initializes new instance of <see cref="RockHeatDistribution" />. </summary>
        public RockHeatDistribution()
        {
            Id = Guid.NewGuid();
            // Goes through the setters, so both getters see 5 below 45 and return them unchanged.
            MaxGradientTemperature = 45.0;
            MinGradientTemperature = 5.0;
        }


        #region Properties

        /// <summary> Gets or sets unique identifier of object. </summary>
        public Guid Id { get; set; }

        /// <summary> Gets or sets display name of object. </summary>
        public string DisplayName { get; set; }

        /// <summary> Gets or sets past time in days for which heat distribution is formed. </summary>
        public double DurationInDays
        {
            get { return _durationInDays; }
            set
            {
                // Negative durations are ignored and the previous value is kept.
                if (value < 0)
                    return;

                _durationInDays = value;
            }
        }

        /// <summary> Gets or sets count of heights parts of which heat distribution consists. </summary>
        public int RibLengthPartCount
        {
            get { return _ribLengthPartCount; }
            set {
                // Changing a count does not resize existing arrays; only ChangePartCount, or a
                // lazy getter on a null array, reallocates them.
                if (value < 0)
                    return;

                _ribLengthPartCount = value;
            }
        }

        /// <summary> Gets or sets count of radius parts of which heat distribution consists. </summary>
        public int RibRadiusPartCount
        {
            get { return _ribRadiusPartCount; }
            set
            {
                if (value < 0)
                    return;

                _ribRadiusPartCount = value;
            }
        }

        /// <summary>
        /// Gets or sets rib radius in meters.
        /// </summary>
        public double RibRadius
        {
            // The getter clamps the result, so the exposed rib radius never exceeds the jacket
            // radius, while the stored field keeps the raw value. Example: rib 6 with jacket 5
            // reads as 5.
            get { return _ribRadius <= _heatLevelingJacketRadius ? _ribRadius : _heatLevelingJacketRadius; }
            set { _ribRadius = value; }
        }

        /// <summary>
        /// Gets or sets radius of surrounding rock mass in meters.
        /// </summary>
        public double HeatLevelingJacketRadius
        {
            get {
                // This is the mirror of RibRadius: the jacket never reads smaller than the raw rib
                // radius. Example: rib 6 with jacket 5 reads as 6.
                return _heatLevelingJacketRadius > _ribRadius
                    ? _heatLevelingJacketRadius
                    : _ribRadius;
            }
            set { _heatLevelingJacketRadius = value; }
        }

        /// <summary>
        /// Gets or sets minimum temperature of rock mass before gradient begins.
        /// </summary>
        public double MinGradientTemperature
        {
            // Min and max are ordered on read. Example: fields min 50 and max 45 read as min 45
            // and max 50.
            get { return _minGradientTemperature < _maxGradientTemperature ? _minGradientTemperature : _maxGradientTemperature; }
            set { _minGradientTemperature = value; }
        }

        /// <summary>
        /// Gets or sets maximum temperature of rock mass after gradient begins.
        /// </summary>
        public double MaxGradientTemperature
        {
            get { return _maxGradientTemperature > _minGradientTemperature ? _maxGradientTemperature : _minGradientTemperature; }
            set { _maxGradientTemperature = value; }
        }

        /// <summary> Gets rock mass temperature distribution in 2d polar coordinate system in Kelvins. </summary>
        /// <seealso cref="ChangePartCount" />
        public float[,] RockTemperature
        {
            get
            {
                // The array is created lazily with the current part counts; once created, it keeps
                // its size even if the counts change.
                if (_rockTemperature == null) 
                    CreateRockTemperatureArray();

                return _rockTemperature;
            }
        }

        /// <summary> Gets distribution of airflow temperature along the working in Kelvins. </summary>
        /// <seealso cref="ChangePartCount" />
        public float[] AirTemperature
        {
            get
            {
                // The array is created lazily, with a length of RibLengthPartCount.
                if (_airTemperature == null) 
                    CreateAirTemperatureArray();

                return _airTemperature;
            }
        }

        #endregion

        private void CreateRockTemperatureArray()
        {
            _rockTemperature = new float[RibLengthPartCount, RibRadiusPartCount];
        }

        private void CreateAirTemperatureArray()
        {
            _airTemperature = new float[RibLengthPartCount];
        }


        public void ReadXml(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            XmlHelper.ReadXmlTag(reader, () =>
            {
                // A missing id becomes Guid.Empty, replacing the id generated by the constructor.
                Id = XmlHelper.ReadGuidAttribute(reader, IdAttribute, true) ?? default;

                DisplayName = XmlHelper.ReadStringAttribute(reader, DisplayNameAttribute, false);

                // Counts must be read before the temperature strings, because parsing checks the
                // element totals against them.
                DurationInDays = XmlHelper.ReadDoubleAttribute(reader, DurationInDaysAttribute, true) ?? default;
                RibLengthPartCount = XmlHelper.ReadIntAttribute(reader, RibLengthPartCountAttribute, true) ?? default;
                RibRadiusPartCount = XmlHelper.ReadIntAttribute(reader, RibRadiusPartCountAttribute, true) ?? default;

                // These two attributes are optional, and the defaults of 45 and 5 match the
                // constructor.
                MaxGradientTemperature = XmlHelper.ReadDoubleAttribute(reader, MaxGradientTemperatureAttribute) ?? 45.0;
                MinGradientTemperature = XmlHelper.ReadDoubleAttribute(reader, MinGradientTemperatureAttribute) ?? 5.0;

                // Both radii are assigned raw here; clamping happens only on read, so the order of
                // these two assignments does not matter.
                RibRadius = XmlHelper.ReadDoubleAttribute(reader, RibRadiusAttribute, true) ?? 2.0;
                HeatLevelingJacketRadius = XmlHelper.ReadDoubleAttribute(reader, HeatLevelingJacketRadiusAttribute, true) ?? 5.0;

                // A missing attribute gives an empty string, which leaves the array null so that
                // it is recreated as zeros on first access.
                var rockTStr = XmlHelper.ReadStringAttribute(reader, RockTemperatureAttribute, false) ?? "";
                ParseRockTemperatureString(rockTStr);

                var airTStr = XmlHelper.ReadStringAttribute(reader, AirTemperatureAttribute, false) ?? "";
                ParseAirTemperatureFromString(airTStr);
            });
        }

        private void ParseRockTemperatureString(string rockTStr)
        {
            // The old array is discarded first, so a rejected string never leaves stale data
            // behind.
            _rockTemperature = null;

            if (string.IsNullOrEmpty(rockTStr)) 
                return;

            var rockTStrArr = rockTStr.Split(';');

            var ribLengthPartCount = RibLengthPartCount;
            var ribRadiusPartCount = RibRadiusPartCount;

            // Values are stored row by row, one row per length part. Example: 3 length parts by 4
            // radius parts needs 12 values. A count mismatch resets both counts to zero, which
            // also makes the air array empty.
            if (rockTStrArr.Length != ribLengthPartCount * ribRadiusPartCount)
            {
                RibRadiusPartCount = 0;
                RibLengthPartCount = 0;
                return;
            }

            CreateRockTemperatureArray();

            for (var i = 0; i < ribLengthPartCount; i++)
            {
                for (var j = 0; j < ribRadiusPartCount; j++)
                {
                    // Row-major index. Example: i=1, j=2 with 4 radius parts gives 1*4+2 = 6.
                    var tStr = rockTStrArr[i * ribRadiusPartCount + j];
                    // Empty or unparsable entries stay at 0 rather than failing the whole load.
                    if (!string.IsNullOrEmpty(tStr) && float.TryParse(tStr, NumberStyles.Any, CultureInfo.InvariantCulture, out var t))
                        _rockTemperature[i, j] = t;
                }
            }
        }

        private void ParseAirTemperatureFromString(string airTStr)
        {
            _airTemperature = null;

            if (string.IsNullOrEmpty(airTStr)) 
                return;

            var airTStrArr = airTStr.Split(';');

            var ribLengthPartCount = RibLengthPartCount;

            // A mismatch here also resets the counts, which invalidates the rock array that has
            // already been parsed.
            if (airTStrArr.Length != ribLengthPartCount)
            {
                RibRadiusPartCount = 0;
                RibLengthPartCount = 0;
                return;
            }

            CreateAirTemperatureArray();

            for (var i = 0; i < ribLengthPartCount; i++)
            {
                    var tStr = airTStrArr[i];
                    if (!string.IsNullOrEmpty(tStr) && float.TryParse(tStr, NumberStyles.Any, CultureInfo.InvariantCulture, out var t))
                        _airTemperature[i] = t;
            }
        }

        /// <summary>
        /// Values are written row-major with ';' separators and rounded to 2 decimals, so the
        /// result is the exact inverse of ParseRockTemperatureString. A null array writes an empty
        /// string.
        /// </summary>
        private string ConvertRockTemperatureToString()
        {
            var rockTStr = new StringBuilder();

            if (_rockTemperature != null)
            {
                // Dimensions come from the array itself, not from the count properties, which may
                // have changed since the array was created.
                var ribLengthPartCount = _rockTemperature.GetLength(0);
                var ribRadiusPartCount = _rockTemperature.GetLength(1);

                for (var i = 0; i < ribLengthPartCount; i++)
                {
                    for (var j = 0; j < ribRadiusPartCount; j++)
                    {
                        // Rounding to 2 decimals loses precision on each save and load cycle.
                        // Example: 293.156 is saved as 293.16.
                        var t = Math.Round(_rockTemperature[i, j], 2);
                        if (rockTStr.Length > 0)
                        {
                            rockTStr.Append(';');
                        }

                        rockTStr.Append(t.ToString(CultureInfo.InvariantCulture));
                    }
                }
                
            }

            return rockTStr.ToString();
        }

        /// <summary>
        /// Writes one rounded value per length part, separated by ';'. A null array gives an empty
        /// string.
        /// </summary>
        private string ConvertAirTemperatureToString()
        {
            var ribTStr = new StringBuilder();

            if (_airTemperature != null)
            {
                for (var i = 0; i < _airTemperature.GetLength(0); i++)
                {
                        var t = Math.Round(_airTemperature[i], 2);
                        if (ribTStr.Length > 0)
                        {
                            ribTStr.Append(';');
                        }

                        ribTStr.Append(t.ToString(CultureInfo.InvariantCulture));
                }

            }

            return ribTStr.ToString();
        }

        public void WriteXml(XmlWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException(nameof(writer));
            }

            // The counts are written before the arrays, and these counts have to match the array
            // sizes for the data to load back.
            XmlHelper.WriteXmlTag(writer, XmlTag, () =>
            {
                writer.WriteAttributeString(IdAttribute, Id.ToString());
                writer.WriteAttributeString(DisplayNameAttribute, DisplayName ?? "");

                writer.WriteAttributeString(DurationInDaysAttribute, DurationInDays.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(RibLengthPartCountAttribute, RibLengthPartCount.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(RibRadiusPartCountAttribute, RibRadiusPartCount.ToString(CultureInfo.InvariantCulture));

                writer.WriteAttributeString(MaxGradientTemperatureAttribute, MaxGradientTemperature.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(MinGradientTemperatureAttribute, MinGradientTemperature.ToString(CultureInfo.InvariantCulture));

                writer.WriteAttributeString(RibRadiusAttribute, RibRadius.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(HeatLevelingJacketRadiusAttribute, HeatLevelingJacketRadius.ToString(CultureInfo.InvariantCulture));

                writer.WriteAttributeString(RockTemperatureAttribute, ConvertRockTemperatureToString());

                writer.WriteAttributeString(AirTemperatureAttribute, ConvertAirTemperatureToString());
            });
        }

        public XmlSchema GetSchema()
        {
            return null;
        }


        #region Helper methods

        /// <summary>
        /// Calculates temperature of untouched rock mass.
        /// </summary>
        /// <param name="startT">Start temperature of rock in Kelvins.</param>
        /// <param name="endT">End temperature of rock in Kelvins.</param>
        /// <param name="partIndex">0-based index of radius part.</param>
        /// <param name="partCount">Total part count.</param>
        /// <returns>Temperature of untouched rock in Kelvins.</returns>
        public static float CalculateUntouchedRockTemperature(float startT, float endT, int partIndex, int partCount)
        {
            // This is linear interpolation from startT at index 0 to endT at the last index.
            // Example: start 300, end 290 and 3 parts give 300, 295, 290.
            if (partCount > 1)
            {
                return (startT * (partCount - partIndex - 1) + partIndex * endT) / (partCount - 1);
            }

            // A single part, or any count of 1 or less, gets the midpoint, which avoids dividing
            // by zero.
            return (startT + endT) / 2;
        }

        /// <summary> Fills <see cref="RockTemperature" /> with initial values. </summary>
        /// <param name="startT"> The temperature of untouched rock mass farther from mining workings in Kelvins. </param>
        /// <param name="endT"> The temperature of untouched nearest to mining working rock mass in Kelvins. </param>
        public void InitializeRockTemperature(float startT, float endT)
        {
            // Reading the property allocates the array if needed; its current dimensions drive the
            // loops.
            var rockT = RockTemperature;
            var ribLengthPartCount = rockT.GetLength(0);
            var ribRadiusPartCount = rockT.GetLength(1);


            // Temperature varies along the first index only; every radius cell in a row gets the
            // same value.
            for (var j = 0; j < ribLengthPartCount; j++)
            {
                var t = CalculateUntouchedRockTemperature(startT, endT, j, ribLengthPartCount);

                for (var i = 0; i < ribRadiusPartCount; i++)
                {
                    rockT[j, i] = t;
                }
            }
        }

        /// <summary>
        /// Change dimension of data stored by this instance of <see cref="RockHeatDistribution" /> class.
        /// </summary>
        /// <param name="ribLengthPartCount"> Count of ribLength parts in rib length. </param>
        /// <param name="ribRadiusPartCount"> Count of parts in rib radius. </param>
        public void ChangePartCount(int ribLengthPartCount, int ribRadiusPartCount)
        {
            // Negative counts are ignored by the setters, so the previous counts are kept in that
            // case.
            RibLengthPartCount = ribLengthPartCount;
            RibRadiusPartCount = ribRadiusPartCount;

            // Both arrays are always reallocated, even when the sizes are unchanged, so all stored
            // temperatures are reset to zero.
            CreateRockTemperatureArray();
            CreateAirTemperatureArray();
        }

        #endregion
    }
}
