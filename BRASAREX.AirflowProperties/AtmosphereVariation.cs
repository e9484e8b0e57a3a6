/*
 * Describes how outdoor air temperature and relative humidity change over a repeating cycle, and
 * reads and writes that setup as XML. Sample points are held in order, with the first point
 * appended again at the end so a cycle ends on the same values it starts with. A model time in
 * seconds is added to the start date and turned into a position from 0 to 1 in a yearly or daily
 * cycle. That position selects two neighbouring points, which are blended linearly. Reading
 * replaces all points, and writing emits every point, including the closing copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
    public class AtmosphereVariation : IXmlSerializable
    {
        #region Public constants

        /// <summary>
        /// Number of sample points the parameterless constructor creates, before the closing copy
        /// is added.
        /// </summary>
        public const int DefaultPeriodCount = 12;
        /// <summary>
        /// Element name written for this object; the element carries the variation and start date
        /// attributes and the period children.
        /// </summary>
        public const string XmlTag = "atmosphereParams";
        public const string VariationTypeAttribute = "variation";
        public const string StartDateTimeAttribute = "startDate";

        #endregion

        #region Private variables

        private VariationTypes _variationType;
        /// <summary>
        /// Sample points in cycle order; when not empty after setup, it ends with a second
        /// reference to its first entry, so changing the first point also changes the closing one.
        /// </summary>
        private readonly List<VariationPeriod> _periods = new List<VariationPeriod>();

        #endregion

        #region Constructors

        /// <summary>
        /// Starts at midnight on the first of January of the current year, with 12 default points
        /// plus the closing copy, 13 entries in all.
        /// </summary>
        public AtmosphereVariation()
        {
            // sensible defaults
            StartDateTime = new DateTime(DateTime.Now.Year, 1, 1, 0, 0, 0, 0);
            PopulateVariationPeriods(DefaultPeriodCount);
        }

        #endregion

        #region Public properties

        public VariationTypes VariationType
        {
            get
            {
                return _variationType;
            }

            set
            {
                if (_variationType == value)
                {
                    return;
                }

                _variationType = value;
            }
        }

        /// <summary>
        /// Ordered list of Periods
        /// </summary>
        public IList<VariationPeriod> VariationPeriods
        {
            get
            {
                // hide the extra Period used for wrapping
                if (_periods.Count > 0)
                {
                    // Returns a new list without the closing entry, so adding or removing items
                    // there leaves the stored points alone, while the items are the same objects
                    // and edits to their values take effect.
                    return _periods.Take(_periods.Count - 1).ToList();
                }

                return _periods.AsReadOnly();
            }
        }

        /// <summary>
        /// Date and time indicating the start of the simulation
        /// </summary>
        public DateTime StartDateTime { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Rebuilds the points with default values; a count of 3 gives 4 entries, the last being
        /// the first again, and a count of zero or less leaves the list empty.
        /// </summary>
        public void PopulateVariationPeriods(int periodCount)
        {
            _periods.Clear();
            for (var i = 0; i < periodCount; i++)
            {
                _periods.Add(new VariationPeriod());
            }

            if (_periods.Count > 0)
            {
                // Same object as index 0, not a copy.
                _periods.Add(_periods[0]);
            }
        }

        // Return a value between 0 (start) and 1 (end) of the cycle based on current date and variation
        public double CurrentCyclePortion(double modelTimeInSeconds)
        {
            var result = 0.0;

            switch (_variationType)
            {
                // Any type other than the two cycles leaves the position at 0, so results come
                // from the first point alone.
                case VariationTypes.NoVariation:
                    result = 0.0;
                    break;

                case VariationTypes.OneYearCycle:
                    // Day of year runs from 1 to 365 or 366, so the position spans 1/366 to 1; 1
                    // February, day 32, gives about 0.087.
                    var dtDay = StartDateTime.AddSeconds(modelTimeInSeconds);
                    result = ((double)dtDay.DayOfYear / 366);
                    break;

                case VariationTypes.TwentyFourHourCycle:
                    var dtHour = StartDateTime.AddSeconds(modelTimeInSeconds);
                    // Hours since midnight divided by 24, so 06:00 gives 0.25 and the value stays
                    // below 1.
                    result = (dtHour.TimeOfDay.TotalHours / 24);
                    break;
            }

            return result;
        }

        public double AirTemperature(double modelTimeInSeconds)
        {
            var result = 0.0;
            // Finds the two points around the current cycle position and blends their
            // temperatures; with no points at all it returns 0.
            var cycle = CurrentCyclePortion(modelTimeInSeconds);

            if (InterpolatedPeriodValue(cycle, out var fromIndex, out var toIndex, out var fromPortion,
                    out var toPortion))
            {
                // Each weight is the distance to the other point, so the nearer point counts more;
                // dividing by the sum of the weights, which is one step, turns this into a plain
                // weighted average.
                result = (_periods[fromIndex].AirTemperature * fromPortion +
                          _periods[toIndex].AirTemperature * toPortion) / (fromPortion + toPortion);
            }

            return result;
        }

        public double AirRelativeHumidity(double modelTimeInSeconds)
        {
            var result = 0.0;
            var cycle = CurrentCyclePortion(modelTimeInSeconds);

            if (InterpolatedPeriodValue(cycle, out var fromIndex, out var toIndex, out var fromPortion,
                    out var toPortion))
            {
                // Same blending as for temperature, applied to humidity.
                result = (_periods[fromIndex].AirRelativeHumidity * fromPortion +
                          _periods[toIndex].AirRelativeHumidity * toPortion) / (fromPortion + toPortion);
            }

            return result;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Determines the values for two periods that need to be interpolated between
        /// </summary>
        /// <param name="cyclePortion">number between 0 and 1 indicating the current position within the cycle</param>
        /// <param name="fromPeriodIndex">index to the period just before the current cycle</param>
        /// <param name="toPeriodIndex">index to the period just after the current cycle</param>
        /// <param name="fromPeriodWeight">weighting value for the period just before the current cycle</param>
        /// <param name="toPeriodWeight">weighting value for the period just after the current cycle</param>
        /// <returns>true if requested values could be determined</returns>
        private bool InterpolatedPeriodValue(double cyclePortion, out int fromPeriodIndex, out int toPeriodIndex,
            out double fromPeriodWeight, out double toPeriodWeight)
        {
            var numberOfPeriods = _periods.Count;
            fromPeriodIndex = -1;
            toPeriodIndex = -1;
            fromPeriodWeight = 0.0;
            toPeriodWeight = 0.0;

            // handle potential out of range errors
            if (numberOfPeriods == 0)
            {
                return false;
            }

            // Happens when reading finds a single period; both indices point at it, and equal
            // weights return its value unchanged.
            if (numberOfPeriods == 1)
            {
                // only one period defined
                fromPeriodIndex = 0;
                toPeriodIndex = 0;
                fromPeriodWeight = 1.0;
                toPeriodWeight = 1.0;

                return true;
            }

            // cycle portion will be a number between 0 (start) and 1 (end) of cyclical process
            fromPeriodIndex = (int)(cyclePortion * (numberOfPeriods - 1));

            // The position is multiplied by the number of steps and truncated to pick the point at
            // or below it: with 13 entries and a position of 0.3, 0.3 × 12 = 3.6 gives index 3.
            if (fromPeriodIndex < numberOfPeriods - 1)
            {
                toPeriodIndex = fromPeriodIndex + 1;
                // Continuing the example, the weights are 4/12 − 0.3 ≈ 0.033 for point 3 and 0.3 −
                // 3/12 = 0.05 for point 4, giving 40 % of point 3 and 60 % of point 4.
                fromPeriodWeight = ((double)toPeriodIndex / (double)(numberOfPeriods - 1)) - cyclePortion;
                toPeriodWeight = cyclePortion - ((double)fromPeriodIndex / (double)(numberOfPeriods - 1));
            }
            else
            {
                // maximum value
                fromPeriodIndex = numberOfPeriods - 1;
                // A position of exactly 1, as on day 366, lands on the closing entry, which holds
                // the first point's values.
                toPeriodIndex = fromPeriodIndex;
                fromPeriodWeight = 0.0;
                toPeriodWeight = 1.0;
            }

            return true;
        }

        #endregion

        #region IXmlSerializable Members

        public void ReadXml(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            // Points are rebuilt from the XML alone, so any earlier ones, including the closing
            // copy, are dropped.
            _periods.Clear();

            XmlHelper.ReadXmlTag(reader, () =>
            {
                var variationAttr = XmlHelper.ReadStringAttribute(reader, VariationTypeAttribute, true);
                if (!string.IsNullOrEmpty(variationAttr))
                {
                    // The variation is stored as its integer value, which matches how WriteXml
                    // writes it.
                    _variationType = (VariationTypes)int.Parse(variationAttr);
                }

                var dateAttr = XmlHelper.ReadDateTimeAttribute(reader, StartDateTimeAttribute, true);
                // A missing start date falls back to the current moment, not to the constructor's
                // first of January.
                StartDateTime = dateAttr ?? DateTime.Now;
            },
                () =>
                {
                    // Relies on each period's ReadXml moving the reader past its element, so that
                    // the next period or the end tag comes into view.
                    while (reader.LocalName == "period")
                    {
                        var newPeriod = new VariationPeriod();
                        newPeriod.ReadXml(reader);
                        _periods.Add(newPeriod);
                    }

                    // replace the "wrap-around" period that is always present at the end of the list
                    if (_periods.Count > 1)
                    {
                        // The last element read is the closing copy that WriteXml saved; it is
                        // swapped for a reference to the first point so the two stay linked, and
                        // with a single period nothing is appended.
                        _periods.Remove(_periods.Last());
                        _periods.Add(_periods.First());
                    }
                });
        }

        public void WriteXml(XmlWriter writer)
        {
            if (writer is null)
            {
                throw new ArgumentNullException(nameof(writer));
            }

            XmlHelper.WriteXmlTag(writer, XmlTag, () =>
            {
                writer.WriteAttributeString(VariationTypeAttribute, ((int)VariationType).ToString(System.Globalization.CultureInfo.InvariantCulture));
                writer.WriteAttributeString(StartDateTimeAttribute, StartDateTime.ToString(System.Globalization.CultureInfo.InvariantCulture));

                // Writes every entry, including the closing copy, so n points appear as n + 1
                // period elements.
                for (int i = 0; i < _periods.Count; i++)
                {
                    _periods[i].WriteXml(writer);
                }
            });
        }

        public XmlSchema GetSchema()
        {
            // No schema is supplied.
            return null;
        }

        #endregion
    }
}
