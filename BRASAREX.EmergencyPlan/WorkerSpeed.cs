/*
 * Stores a worker's movement speed for a slope angle and round-trips the pair through a
 * workerSpeed XML element written in invariant culture. The setters silently ignore invalid input:
 * speed must be positive, and the angle must lie between -90 and 90 degrees inclusive.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace BRASAREX.EmergencyPlan
{
	using static XmlHelper;

	internal class WorkerSpeed : IXmlSerializable
	{

		#region Constants

		public const string XmlNode = "workerSpeed";

		public const string AngleField = "angle";
		public const string SpeedField = "speed";


		#endregion

		#region Properties

		private double _angle;
		/// <summary>
		/// Starts at 1; a missing speed attribute reads as 0, which the setter rejects, so 1
		/// remains.
		/// </summary>
		private double _speed = 1d;

		public double Speed
		{
			get { return _speed; }
			set
			{
				if (value <= 0) return;
				_speed = value;
			}
		}

		public double Angle
		{
			get { return _angle; }
			set
			{
				if (value < -90 || value > 90) return;
				_angle = value;
			}
		}

		#endregion

		#region IXmlSerializable

		public void ReadXml(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException(nameof(reader));

			XmlHelper.ReadXmlTag(reader, () =>
			{
				// A missing angle becomes 0, which the setter accepts, so reading can reset an
				// earlier angle to 0.
				Angle = XmlHelper.ReadDoubleAttribute(reader, AngleField, true) ?? 0;
				Speed = XmlHelper.ReadDoubleAttribute(reader, SpeedField, true) ?? 0;
			});

		}

		public void WriteXml(XmlWriter writer)
		{
			if (writer == null) throw new ArgumentNullException(nameof(writer));

			XmlHelper.WriteXmlTag(writer, XmlNode, () =>
			{
				writer.WriteAttributeString(AngleField, Angle.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString(SpeedField, Speed.ToString(CultureInfo.InvariantCulture));
			});

		}

		public XmlSchema GetSchema()
		{
			return null;
		}

		#endregion
	}
}
