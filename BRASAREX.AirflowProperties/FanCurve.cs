/*
 * Holds one fan operating curve defined by three points, each a discharge with its pressure and
 * its power, together with the blade angle, the speed and the reversal flag it applies to. The
 * setters store values as given, but the public getters for discharges, pressures and powers
 * report negative values as 0. MinQ, MaxQ, PressureCurve and PowerCurve read the raw fields
 * instead, so they see negative values unchanged. PressureCurve and PowerCurve pass the three
 * points to ParabollaFunction as (discharge, value) pairs. The curve serializes itself as one XML
 * element whose attributes carry every property, using XmlHelper to open and close the tag.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
	public class FanCurve: IXmlSerializable
	{
		/// <summary>
		/// Each new curve gets a fresh Id; ReadXml replaces it with the stored one.
		/// </summary>
		public FanCurve()
		{
			Id = Guid.NewGuid();
		}
		
		public Guid Id { get; set; }
		
		//Угол установки лопаток
		public double BladeAngle { get; set; }

		public string DisplayName
		{
			get
			{
				// Builds the label from the language flag: BladeAngle 15 with IsReversed true
				// gives "Angle of 15°, reversal" in English, and the suffix is empty when the
				// curve is not reversed. The angle is formatted with the current culture.
				return string.Format((IoC.LanguageIsEnglish ? "Angle of {0}°" : "Угол {0}°") + (IsReversed ? IoC.LanguageIsEnglish ? ", reversal" : ", реверс" : ""), BladeAngle);
			}
		}
		
		public bool IsReversed { get; set; }
		
		//Обороты
		public double Speed { get; set; }
		
		/// <summary>
		/// Element and attribute names shared by ReadXml and WriteXml; renaming one stops existing
		/// files from being read back into that property.
		/// </summary>
		public const string XmlTag = "characteristic";
		public const string IdAttribute = "id";
		public const string BladeAngleAttribute = "bladeAngle";
		public const string SpeedAttribute = "speed";
		public const string Q1Attribute = "discharge1";
		public const string Q2Attribute = "discharge2";
		public const string Q3Attribute = "discharge3";
		public const string Pressure1Attribute = "pressure1";
		public const string Pressure2Attribute = "pressure2";
		public const string Pressure3Attribute = "pressure3";
		public const string Power1Attribute = "wattage1";
		public const string Power2Attribute = "wattage2";
		public const string Power3Attribute = "wattage3";
		public const string IsReversedAttribute = "isReversed";
		
		#region Расходы
		
		/// <summary>
		/// Raw discharge for point 1; it may hold a negative value even though Q1 reports it as 0.
		/// </summary>
		private double _q1;
		public double Q1 
		{ 
			get
			{
				if (_q1 < 0)
					return 0;
				return _q1;
			}
			set
			{
				_q1 = value;
			}
		}
		private double _q2;
		public double Q2 
		{ 
			get
			{
				if (_q2 < 0)
					return 0;
				return _q2;
			}
			set
			{
				_q2 = value;
			}
		}
		private double _q3;
		public double Q3 
		{ 
			get
			{
				if (_q3 < 0)
					return 0;
				return _q3;
			}
			set
			{
				_q3 = value;
			}
		}
		
		public double MinQ
		{
			get
			{
				// Works on the raw fields, so negatives are not clamped: with _q1 = -5, _q2 = 10
				// and _q3 = 20 this returns -5, while Q1 returns 0.
				return Math.Min(Math.Min(_q1, _q2), _q3);
			}
		}

		public double MaxQ
		{
			get
			{
				// Follows the same raw-field rule as MinQ and gives the largest of the three
				// discharges, whatever order the points were given in.
				return Math.Max(Math.Max(_q1, _q2), _q3);
			}
		}
		#endregion
		
		#region Давления и мощности
		
		private double _pressure1;
		public double Pressure1 
		{ 
			get
			{
				if (_pressure1 < 0)
					return 0;
				return _pressure1;
			}
			set
			{
				_pressure1 = value;
			}
		}
		private double _pressure2;
		public double Pressure2 
		{ 
			get
			{
				if (_pressure2 < 0)
					return 0;
				return _pressure2;
			}
			set
			{
				_pressure2 = value;
			}
		}
		private double _pressure3;
		public double Pressure3 
		{ 
			get
			{
				if (_pressure3 < 0)
					return 0;
				return _pressure3;
			}
			set
			{
				_pressure3 = value;
			}
		}
		private double _power1;
		public double Power1 
		{ 
			get
			{
				if (_power1 < 0)
					return 0;
				return _power1;
			}
			set
			{
				_power1 = value;
			}
		}
		private double _power2;
		public double Power2 
		{ 
			get
			{
				if (_power2 < 0)
					return 0;
				return _power2;
			}
			set
			{
				_power2 = value;
			}
		}
		private double _power3;
		public double Power3 
		{ 
			get
			{
				if (_power3 < 0)
					return 0;
				return _power3;
			}
			set
			{
				_power3 = value;
			}
		}
		#endregion

		/// <summary>
		/// Pairs each raw discharge with its raw pressure in point order, so the clamping done by
		/// the public getters does not reach the parabola.
		/// </summary>
		public ParabollaFunction PressureCurve()
		{
			return new ParabollaFunction(_q1, _pressure1, _q2, _pressure2, _q3, _pressure3);
		}
		
		/// <summary>
		/// Same as PressureCurve but with the raw power values; powers that were absent from the
		/// XML were stored as 0.
		/// </summary>
		public ParabollaFunction PowerCurve()
		{
			return new ParabollaFunction(_q1, _power1, _q2, _power2, _q3, _power3);
		}
				
		/// <summary>
		/// Returns null, which IXmlSerializable permits; no schema is provided.
		/// </summary>
		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

			// The delegate reads the attributes of the current element; no child handler is
			// passed, because a curve carries only attributes.
			XmlHelper.ReadXmlTag(reader, delegate()
			       {
				// Any attribute the helper returns as null falls back through GetValueOrDefault to
				// Guid.Empty, 0 or false. The power and reversal attributes are read with the flag
				// set to false, unlike the others.
				Id = XmlHelper.ReadGuidAttribute(reader, IdAttribute, true).GetValueOrDefault();
				BladeAngle = XmlHelper.ReadDoubleAttribute(reader, BladeAngleAttribute, true).GetValueOrDefault();
				Speed = XmlHelper.ReadDoubleAttribute(reader, SpeedAttribute, true).GetValueOrDefault();
				Q1 = XmlHelper.ReadDoubleAttribute(reader, Q1Attribute, true).GetValueOrDefault();
				Q2 = XmlHelper.ReadDoubleAttribute(reader, Q2Attribute, true).GetValueOrDefault();
				Q3 = XmlHelper.ReadDoubleAttribute(reader, Q3Attribute, true).GetValueOrDefault();
				Pressure1 = XmlHelper.ReadDoubleAttribute(reader, Pressure1Attribute, true).GetValueOrDefault();
				Pressure2 = XmlHelper.ReadDoubleAttribute(reader, Pressure2Attribute, true).GetValueOrDefault();
				Pressure3 = XmlHelper.ReadDoubleAttribute(reader, Pressure3Attribute, true).GetValueOrDefault();
				Power1 = XmlHelper.ReadDoubleAttribute(reader, Power1Attribute, false).GetValueOrDefault();
				Power2 = XmlHelper.ReadDoubleAttribute(reader, Power2Attribute, false).GetValueOrDefault();
				Power3 = XmlHelper.ReadDoubleAttribute(reader, Power3Attribute, false).GetValueOrDefault();
				IsReversed = XmlHelper.ReadBoolAttribute(reader, IsReversedAttribute, false).GetValueOrDefault();
			}, null);
		}

		public void WriteXml(XmlWriter writer)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");

			XmlHelper.WriteXmlTag(writer, XmlTag, delegate()
			       {
				// Numbers use the invariant culture so the file reads back the same on any locale.
				// The values pass through the clamping getters, so a negative stored value is
				// written as 0.
				writer.WriteAttributeString(IdAttribute, Id.ToString());
				writer.WriteAttributeString(BladeAngleAttribute, BladeAngle.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString(SpeedAttribute, Speed.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString(Q1Attribute, Q1.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString(Q2Attribute, Q2.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString(Q3Attribute, Q3.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString(Pressure1Attribute, Pressure1.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString(Pressure2Attribute, Pressure2.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString(Pressure3Attribute, Pressure3.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString(Power1Attribute, Power1.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString(Power2Attribute, Power2.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString(Power3Attribute, Power3.ToString(CultureInfo.InvariantCulture));
				// bool.ToString writes "True" or "False".
				writer.WriteAttributeString(IsReversedAttribute, IsReversed.ToString());
			});
		}
	}
}
