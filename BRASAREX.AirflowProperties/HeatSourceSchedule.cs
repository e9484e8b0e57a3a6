using BRASAREX.WelmeRen.Common;
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Рассписание работы источника тепла. В свойствах указывается, что ещепло выделяется в течении определенного времени данным источником.
    /// </summary>
    public class HeatSourceSchedule : IXmlSerializable
    {
        /// <summary>
        /// Имя свойства, обозначающего, что для данного источника тепла можно создать рассписание работы.
        /// В базе визуализива разработанных выработок *.3ddb, для всех объектов, которые используются для создания источников тепла, данное свойство включено в "Т_СПРАВ" (xml шаблонов используемых объектов визуализации).
        /// </summary>
        public const string HasScheduleProperty = "HasSchedule";

        /// <summary>
        /// Тэг расписания работы постоянного источника тепла.
        /// </summary>
        public const string XmlTag = "schedule";

        /// <summary>
        /// Имя атрибута - ID расписания.
        /// </summary>
        public const string IdAttribute = "id";

        /// <summary>
        /// Имя атрибута - ID объекта, котоырй задается как источник тепла.
        /// </summary>
        public const string TargetObjectIdAttribute = "targetObjectId";

        /// <summary>
        /// Имя атрибута - Время включения источника тепла.
        /// </summary>
        public const string StartTimeAttribute = "startTime";

        /// <summary>
        /// Имя атрибута - Время отключения источника тепла.
        /// </summary>
        public const string EndTimeAttribute = "endTime";

        /// <summary>
        /// Backing fields hold the raw values; either one may be null, meaning that bound is open.
        /// </summary>
        private double? _startTime, _endTime;

        public HeatSourceSchedule()
        {
            this.Id = Guid.NewGuid();
        }

        /// <summary>
        /// ID расписания работы источника тепла.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// ID объекта, задающего источник тепла.
        /// </summary>
        public Guid TargetObjectId { get; set; }

        /// <summary>
        /// Время включения источника тепла.
        /// </summary>
        public double? StartTime
        {
            get
            {
                // If start is later than end, the two values are swapped when read, so callers
                // always see StartTime <= EndTime while the stored values stay as set.
                if (this._startTime != null && this._endTime != null && this._startTime > this._endTime)
                {
                    return this._endTime;
                }
                else
                {
                    return this._startTime;
                }
            }
            set
            {
                this._startTime = value;
            }
        }

        /// <summary>
        /// Время выключения источника тепла.
        /// </summary>
        public double? EndTime
        {
            get
            {
                // Mirrors the StartTime getter: start 5 and end 3 are read as start 3 and end 5.
                if (this._startTime != null && this._endTime != null && this._endTime < this._startTime)
                {
                    return this._startTime;
                }
                else
                {
                    return this._endTime;
                }
            }
            set
            {
                this._endTime = value;
            }
        }

        #region Xml

        public void ReadXml(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            reader.ReadXmlTag(() =>
            {
                // Missing IDs become Guid.Empty instead of failing the load.
                this.Id = reader.ReadGuidAttribute(IdAttribute, true) ?? Guid.Empty;
                this.TargetObjectId = reader.ReadGuidAttribute(TargetObjectIdAttribute, true) ?? Guid.Empty;

                // Both times are optional; a missing attribute leaves that bound null.
                this.StartTime = reader.ReadDoubleAttribute(StartTimeAttribute, false);
                this.EndTime = reader.ReadDoubleAttribute(EndTimeAttribute, false);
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
                writer.WriteAttributeString(TargetObjectIdAttribute, this.TargetObjectId.ToString());

                // Null times are not written, so a round trip keeps them null; the swapped getter
                // values are what gets stored.
                if (this.StartTime != null)
                {
                    // Invariant culture keeps the decimal point the same on any system locale.
                    writer.WriteAttributeString(StartTimeAttribute, ((double)this.StartTime).ToString(CultureInfo.InvariantCulture));
                }
                if (this.EndTime != null)
                {
                    writer.WriteAttributeString(EndTimeAttribute, ((double)this.EndTime).ToString(CultureInfo.InvariantCulture));
                }
            });
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        #endregion Xml
    }
}
