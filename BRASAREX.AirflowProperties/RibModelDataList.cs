/*
 * Keeps the snapshots of one rib in ascending Time order, with one snapshot per exact time value,
 * and finds the snapshot to use for a given model time. AddRibData replaces a snapshot with an
 * equal time. ForTime searches the sorted values by halving the range. The XML form is an rdl
 * element with the rib id and one rd child per snapshot, written in time order.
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
    /// <summary>
    /// Данные о рассчитанных решениях для выработки. Хронология.
    /// </summary>
    public class RibModelDataList : IXmlSerializable
    {
        /// <summary>
        /// Идеентификатор выработки.
        /// </summary>
        public Guid RibId { get; set; }

        /// <summary>
        /// Each snapshot is keyed by its Time at the moment it is added; changing Time afterwards
        /// does not move it.
        /// </summary>
        private readonly SortedList<double, RibModelData> _ribData = new SortedList<double, RibModelData>();
        public IEnumerable<RibModelData> RibData { get { return this._ribData.Values; } }

        public void AddRibData(RibModelData ribData)
        {
            if (ribData == null)
            {
                throw new ArgumentNullException("ribData");
            }
            // An equal time replaces the stored snapshot, so the latest add wins. Example: adding
            // two snapshots with Time 5 leaves only the second.
            if (!(this._ribData.ContainsKey(ribData.Time)))
            {
                this._ribData.Add(ribData.Time, ribData);
            }
            else
            {
                this._ribData[ribData.Time] = ribData;
            }
        }

        public void RemoveRibData(double time)
        {
            // Times are matched exactly, so a value that differs in its last digits removes
            // nothing.
            if (this._ribData.ContainsKey(time))
            {
                this._ribData.Remove(time);
            }
        }

        /// <summary>
        /// Returns the last entry whose time is at or before the given time, limited to the first
        /// and last entries; an entry less than 0.001 after the time counts as reached. With
        /// entries at 0, 10 and 20, time 15 gives 10, time 19.9995 gives 20 and time 25 gives 20.
        /// </summary>
        public RibModelData ForTime(double time)
        {
            if (this._ribData.Count == 0)
            {
                return null;
            }
            // A single snapshot is returned for any time.
            if (this._ribData.Count == 1)
            {
                return this._ribData.Values.First();
            }

            // A time at or past the last entry, or at or before the first, returns that end
            // without searching.
            if (time >= this._ribData.Values.Last().Time)
            {
                return this._ribData.Values.Last();
            }
            if (time <= this._ribData.Values.First().Time)
            {
                return this._ribData.Values.First();
            }

            // These bounds are entry indices. The loop looks for the pair mid, mid + 1 whose
            // interval holds the time.
            int low = 0;
            int high = _ribData.Count - 1;

            while (low <= high)
            {
                int mid = (low + high) / 2;
                double lt = this._ribData.Values[mid].Time;
                double rt = this._ribData.Values[mid + 1].Time;

                // Example with entries at 0, 10 and 20 and time 5: mid is 1 and lt is 10, which is
                // above 5, so high becomes 1. Then mid is 0 with lt 0 and rt 10, and entry 0 is
                // returned.
                if (lt <= time && rt - time >= 0.001)
                {
                    return _ribData.Values[mid];
                }
                // A time within 0.001 of the next entry's time counts as reaching that entry.
                if (Math.Abs(time - rt) < 0.001)
                {
                    return this._ribData.Values[mid + 1];
                }

                if (low == high)
                {
                    return _ribData.Values[low];
                }
                else if (lt < time)
                {
                    // low moves to mid, not mid + 1, so the entry at mid stays a candidate for the
                    // lower end of the interval.
                    low = mid;
                }
                else
                {
                    high = mid;
                }
            }

            if (this._ribData.Count > 0)
            {
                return _ribData.Values.Last();
            }
            else
            {
                return null;
            }
        }

        public int RibDataCount()
        {
            return this._ribData.Count;
        }

        #region Сохранение и чтение из xml

        /// <summary> Тэг списка данных о модели в для одной определенной выработки. </summary>
        public const string XmlTag = "rdl";

        /// <summary> Атрибут - ID выработки. </summary>
        public const string RibIdAttribute = "rid";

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

            // Clearing first makes a read replace the stored snapshots.
            this._ribData.Clear();
            reader.ReadXmlTag(() =>
            {
                this.RibId = reader.ReadGuidAttribute(RibIdAttribute, true) ?? Guid.Empty;
            }, () =>
            {
                // Reads consecutive rd elements through AddRibData, so a repeated time keeps the
                // later snapshot. It stops at the first other element.
                while (reader.IsStartElement())
                {
                    if (reader.LocalName == RibModelData.XmlTag)
                    {
                        RibModelData newRibData = new RibModelData();
                        newRibData.ReadXml(reader);
                        this.AddRibData(newRibData);
                    }
                    else
                    {
                        break;
                    }
                }
            });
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
                writer.WriteAttributeString(RibIdAttribute, this.RibId.ToString());

                if (this._ribData.Count > 0)
                {
                    // Values come out in ascending time order.
                    foreach (RibModelData ribData in _ribData.Values.ToList())
                    {
                        ribData.WriteXml(writer);
                    }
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
