/*
 * Holds one rescue group movement record (slope angle, speed, rib height, work type and oxygen
 * flow) and reads or writes it as a single XML element with invariant-culture attributes. Every
 * setter silently ignores out-of-range input instead of throwing, so invalid values leave the
 * previous value in place. ReadXml depends on that behaviour for missing attributes.
 */
using System;
using System.Xml;
using BRASAREX.WelmeRen.Common;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Globalization;

namespace BRASAREX.EmergencyPlan
{
    using static BRASAREX.WelmeRen.Common.XmlHelper;

    public class RescueGroupSpeed : IXmlSerializable
    {
        #region Constants

        /// <summary>
        /// Element name that WriteXml emits; the attribute names below must stay identical in
        /// ReadXml and WriteXml for a saved record to load back.
        /// </summary>
        public const string XmlNode = "rescueGroupOxygenFlow";

        public const string AngleField = "angle";
        public const string SpeedField = "speed";
        public const string HeightRibField = "heightRib";
        public const string WorkTypeField = "workType";
        public const string OxygenFlowField = "oxygenFlow";

        #endregion

        #region Constructor

        #endregion

        #region Properties

        private double _angle;
        private double _heightRib;
        private RescuersWorkType _workType;
        /// <summary>
        /// Расход кислорода
        /// </summary>
        private double _oxygenFlow;
        /// <summary>
        /// Starts at 1 because the setter rejects values of 0 or less. A new object, or one read
        /// without a speed attribute (read as 0), therefore keeps 1.
        /// </summary>
        private double _speed = 1d;

        /// <summary>
        /// Расход кислорода
        /// </summary>
        public double OxygenFlow
        {
            get { return _oxygenFlow; }
            set
            {
                // Zero or negative flows are dropped silently, so the property keeps its prior
                // value, which is 0 on a new object.
                if (value <= 0) return;
                _oxygenFlow = value;
            }
        }

        /// <summary>
        /// Скорость
        /// </summary>
        public double Speed
        {
            get { return _speed; }
            set
            {
                if (value <= 0) return;
                _speed = value;
            }
        }

        /// <summary>
        /// Угол, градусов
        /// </summary>
        public double Angle
        {
            get { return _angle; }
            set
            {
                // The accepted range is -90 to 90 inclusive; for example, setting 95 is ignored
                // and the previous angle stays.
                if (value < -90 || value > 90) return;
                _angle = value;
            }
        }

        public double HeightRib
        {
            get { return _heightRib; }
            set
            {
                // Only positive heights are stored, so a new instance reports 0 until a positive
                // value is assigned.
                if (value <= 0) return;
                _heightRib = value;
            }
        }

        public RescuersWorkType WorkType
        {
            get { return _workType; }
            set
            {
                // Values outside the enum range up to EliminationOfAnAccidentMoveDown are ignored, so an unknown
                // stored integer leaves the previous work type.
                if (value < 0 || value > RescuersWorkType.EliminationOfAnAccidentMoveDown) return;
                _workType = value;
            }
        }

        #endregion

        #region IXmlSerializable

        public void ReadXml(XmlReader reader)
        {
            if (reader == null) throw new ArgumentNullException(nameof(reader));

            XmlHelper.ReadXmlTag(reader, () =>
            {
                // Each missing attribute yields 0 here. Angle and WorkType accept 0 and are reset
                // by it, while Speed, HeightRib and OxygenFlow reject it and keep their current
                // values.
                Angle = XmlHelper.ReadDoubleAttribute(reader, AngleField, true) ?? 0;
                Speed = XmlHelper.ReadDoubleAttribute(reader, SpeedField, true) ?? 0;
                HeightRib = XmlHelper.ReadDoubleAttribute(reader, HeightRibField, true) ?? 0;
                // The integer work type is read through the double reader and converted with
                // Convert.ToInt32, which rounds to nearest with ties to even: 2.5 becomes 2 and
                // 3.5 becomes 4.
                WorkType = (RescuersWorkType)Convert.ToInt32(XmlHelper.ReadDoubleAttribute(reader, WorkTypeField, true) ?? 0);
                OxygenFlow = XmlHelper.ReadDoubleAttribute(reader, OxygenFlowField, true) ?? 0;
            });

        }

        public void WriteXml(XmlWriter writer)
        {
            if (writer == null) throw new ArgumentNullException(nameof(writer));

            XmlHelper.WriteXmlTag(writer, XmlNode, () =>
            {
                writer.WriteAttributeString(AngleField, Angle.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(SpeedField, Speed.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(HeightRibField, HeightRib.ToString(CultureInfo.InvariantCulture));
                // Written as the enum's integer value so that ReadXml can convert it back with a
                // cast.
                writer.WriteAttributeString(WorkTypeField, ((int)WorkType).ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(OxygenFlowField, OxygenFlow.ToString(CultureInfo.InvariantCulture));
            });

        }

        /// <summary>
        /// No schema is supplied; returning null follows the IXmlSerializable convention.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        #endregion
    }
}
