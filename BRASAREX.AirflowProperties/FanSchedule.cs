/*
 * Holds a fan's workmodes, kept sorted by StartTime, and turns them into a pressure value for a
 * given model time. AddWorkmode re-sorts after each insert. SetFanPressure relies on that order to
 * find the workmodes on either side of the time and to interpolate between them. It writes the
 * result into the ConstantFanPressure passed in. ReadXml and WriteXml store the schedule as an
 * element with id and fan id attributes and one child element per workmode, written in sorted
 * order.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace BRASAREX.AirflowProperties
{
    public class FanSchedule : IXmlSerializable
    {
        /// <summary>
        /// Тэг расписания работы вентилятора главного проветривания
        /// </summary>
        public const string XmlTag = "ventSchedule";

        /// <summary>
        /// Имя атрибута - ID расписания.
        /// </summary>
        public const string IdAttribute = "id";

        /// <summary>
        /// Имя атрибута - ID вентилятора.
        /// </summary>
        public const string FanIdAttribute = "ventId";

        /// <summary>
        /// Kept in ascending StartTime order; SetFanPressure depends on it.
        /// </summary>
        private List<FanWorkmode> _workmodes = new List<FanWorkmode>();

        public FanSchedule() 
        {
            // Each new schedule gets a fresh id; ReadXml overwrites it with the stored one.
            Id = Guid.NewGuid();
        }

        public IEnumerable<FanWorkmode> Workmodes
        {
            get
            {
                // Callers get a read-only wrapper over the current list. AddWorkmode replaces the
                // list with a newly sorted one, so a wrapper taken before an add keeps showing the
                // old contents.
                return _workmodes.AsReadOnly();
            }
        }

        public void AddWorkmode(FanWorkmode mode)
        {
            if (mode == null)
            {
                throw new ArgumentNullException("mode");
            }

            // A mode already in the list is ignored, so adding the same mode twice does not
            // duplicate it.
            if (!_workmodes.Contains(mode))
            {
                _workmodes.Add(mode);
                // OrderBy is a stable sort, so modes with equal StartTime keep their insertion
                // order.
                _workmodes = _workmodes.OrderBy(w => w.StartTime).ToList();
            }
        }

        public void RemoveWorkmode(FanWorkmode mode)
        {
            if (mode == null)
            {
                throw new ArgumentNullException("mode");
            }

            if (_workmodes.Contains(mode))
            {
                // Removing keeps the remaining order, so no re-sort is needed.
                _workmodes.Remove(mode);
            }
        }

        public Guid Id { get; set; }


        public Guid FanId { get; set; }

        #region Xml

        public void ReadXml(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // The first callback reads the attributes and the second reads the child workmode
            // elements. The list is not cleared, so modes read here are added to any already
            // present.
            reader.ReadXmlTag(() =>
            {
                this.Id = reader.ReadGuidAttribute(IdAttribute, true) ?? Guid.Empty;
                this.FanId = reader.ReadGuidAttribute(FanIdAttribute, true) ?? Guid.Empty;
            }, () =>
            {
                // Each FanWorkmode.ReadXml has to move the reader past its element for this loop
                // to advance. The loop stops at the first child not named mode.
                while (reader.LocalName == "mode")
                {
                    FanWorkmode m = new FanWorkmode();
                    m.ReadXml(reader);
                    this.AddWorkmode(m);
                }

            });
        }

        public void WriteXml(XmlWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            writer.WriteXmlTag(XmlTag, () =>
            {
                writer.WriteAttributeString(IdAttribute, this.Id.ToString());
                writer.WriteAttributeString(FanIdAttribute, this.FanId.ToString());
                if (this._workmodes.Count > 0)
                {
                    foreach (FanWorkmode m in this._workmodes)
                    {
                        m.WriteXml(writer);
                    }
                }
            });
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        #endregion Xml


        private void SetFanPressureForOneWorkmode(ConstantFanPressure fanPressure, FanWorkmode workmode)
        {
            fanPressure.MaxPressure = workmode.Pressure;
            fanPressure.IsReversed = workmode.IsReversed;
        }

        private void SetFanPressureForTwoWokmodes(ConstantFanPressure fanPressure, FanWorkmode workmode1, FanWorkmode workmode2, double modelTime)
        {
            // Reversal is folded into the sign, so a reversed mode counts as negative pressure in
            // the interpolation.
            double p1 = workmode1.Pressure * (workmode1.IsReversed ? -1 : 1);
            double p2 = workmode2.Pressure * (workmode2.IsReversed ? -1 : 1);

            double t1 = workmode1.StartTime;
            double t2 = workmode2.StartTime;

            // Linear interpolation between the two start times. Example: 100 forward at t1 = 0 and
            // 50 reversed at t2 = 10. At time 4 the value is (100·6 − 50·4)/10 = 40, which is 40
            // forward. At time 8 it is (200 − 400)/10 = −20, which is 20 reversed.
            double fanPressureValue = (p1 * (t2 - modelTime) + p2 * (modelTime - t1)) / (t2 - t1);
            // The signed value is split back into a magnitude and a direction.
            fanPressure.MaxPressure = Math.Abs(fanPressureValue);
            fanPressure.IsReversed = fanPressureValue < 0;
        }

        public void SetFanPressure(ConstantFanPressure fanPressure, double modelTime)
        {
            int workmodeCount = _workmodes.Count;

            // With no workmodes the fan pressure object is left untouched.
            if (workmodeCount == 0)
            {
                return;
            }
            else if (workmodeCount == 1)
            {
                FanWorkmode workmode = _workmodes[0];
                this.SetFanPressureForOneWorkmode(fanPressure, workmode);
            }
            else
            {
                for (int i = 0; i < workmodeCount; i++)
                {
                    FanWorkmode workmode = _workmodes[i];

                    // The first mode whose start is at or after the model time ends the search.
                    // The time then lies between the previous mode's start and this one.
                    if (modelTime <= workmode.StartTime)
                    {
                        // Before the first start time, the first mode is used as is, with no
                        // interpolation.
                        if (i == 0)
                        {
                            this.SetFanPressureForOneWorkmode(fanPressure, workmode);
                        }
                        else
                        {
                            this.SetFanPressureForTwoWokmodes(fanPressure, _workmodes[i - 1], workmode, modelTime);
                        }

                        return;
                    }
                }

                // Past the last start time, the last mode holds.
                this.SetFanPressureForOneWorkmode(fanPressure, _workmodes.Last());
            }
        }
    }
}
