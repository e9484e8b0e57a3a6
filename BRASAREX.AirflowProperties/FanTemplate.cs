/*
 * Describes a fan model: a name, an impeller diameter, an allowed speed range and a set of
 * FanCurve objects keyed by their Id. The getters normalize stored values: null names come back
 * empty, the diameter is never below MinDiameter, and the speeds stay non-negative and ordered.
 * The setters accept any value. ReadXml clears the curves, reads the template attributes, and then
 * builds a FanCurve for each child element inside the curves container, adding each through
 * AddCurve. WriteXml writes the normalized values and nests each curve's own WriteXml output.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
	public class FanTemplate: IXmlSerializable
	{
		public Guid Id { get; set; }

		public FanTemplate()
		{
			Id = Guid.NewGuid();
			// The defaults come from the language setting and AirOptions; ReadXml overwrites them
			// when the attributes are present.
			Name = BRASAREX.WelmeRen.Common.IoC.LanguageIsEnglish ? "New Fan" : "Вентилятор";
			MinSpeed = 0;
			MaxSpeed = AirOptions.Default.DefaultFanMaxSpeed;
			Diameter = AirOptions.Default.DefaultFanDiameter;
		}
		
		private string _name;
		public string Name
		{
			get
			{
				if(_name == null)
					return string.Empty;
				return _name;
			}
			set
			{
				_name = value;
			}
		}
		
		private double _diameter;
		public const double MinDiameter = 0.1;
		public double Diameter
		{
			get
			{
				// Values below 0.1, including 0 and negatives, are reported as 0.1.
				if(_diameter < MinDiameter)
					return MinDiameter;
				return _diameter;
			}
			set
			{
				_diameter = value;
			}
		}
		
		private double _minSpeed;
		/// <summary>
		/// Минимальные обороты.
		/// </summary>
		public double MinSpeed
		{
			get
			{
				double returnValue = _minSpeed;
				// The value is clamped against the raw _maxSpeed, then to 0. With _minSpeed = 1500
				// and _maxSpeed = 1000 this returns 1000 while MaxSpeed returns 1500, so the
				// reported pair is still ordered.
				if(returnValue > _maxSpeed)
					returnValue = _maxSpeed;
				if(returnValue < 0)
					returnValue = 0;
				return returnValue;
			}
			set
			{
				_minSpeed = value;
			}
		}
		
		private double _maxSpeed;
		/// <summary>
		/// Максимальные обороты.
		/// </summary>
		public double MaxSpeed
		{
			get
			{
				double returnValue = _maxSpeed;
				// Mirrors MinSpeed: the value is raised to the raw _minSpeed, then to 0, so a
				// negative pair such as -5 and -10 reports 0 for both.
				if(returnValue < _minSpeed)
					returnValue = _minSpeed;
				if(returnValue < 0)
					returnValue = 0;
				return returnValue;
			}
			set
			{
				_maxSpeed = value;
			}
		}
		
		/// <summary>
		/// Keyed by FanCurve.Id, so the template holds at most one curve per Id.
		/// </summary>
		private readonly Dictionary<Guid, FanCurve> _curves = new Dictionary<Guid, FanCurve>();
		public IEnumerable<FanCurve> Curves
		{
			get
			{
				return _curves.Values;
			}
		}
		
		/// <summary>
		/// Returns null for an unknown Id instead of throwing.
		/// </summary>
		public FanCurve Curve(Guid curveId)
		{
			if(_curves.ContainsKey(curveId))
				return _curves[curveId];
			return null;
		}
		
		public FanCurve AddCurve(FanCurve curve)
		{
			if(curve == null)
				throw new ArgumentNullException("curve");
			// A curve whose Id is already present is ignored and the existing one is kept, but the
			// argument is still returned.
			if(_curves.ContainsKey(curve.Id) == false)
				_curves.Add(curve.Id, curve);
			return curve;
		}
		
		public void RemoveCurve(Guid curveId)
		{
			if(_curves.ContainsKey(curveId))
				_curves.Remove(curveId);
		}
		
		public const string XmlTag = "ventilatorTemplate";
		public const string IdAttribute = "id";
		public const string NameAttribute = "name";
		public const string DiameterAttribute = "diameter";
		public const string MinSpeedAttribute = "minSpeed";
		public const string MaxSpeedAttribute = "maxSpeed";
		
		public const string CurvesTag = "characteristics";

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");
			
			// Clearing first makes reading replace the curve set instead of merging into it.
			_curves.Clear();
			
			XmlHelper.ReadXmlTag(reader, delegate
			       {
				Guid? id = XmlHelper.ReadGuidAttribute(reader, IdAttribute, false);
				// A missing id keeps the Id generated by the constructor.
				Id = id != null ? id.GetValueOrDefault() : Id;
				
				Name = XmlHelper.ReadStringAttribute(reader, NameAttribute, true);
				double? diameter = XmlHelper.ReadDoubleAttribute(reader, DiameterAttribute, true);
				// A missing diameter becomes MinDiameter.
				Diameter = diameter != null ? diameter.GetValueOrDefault() : MinDiameter;
				MinSpeed = XmlHelper.ReadDoubleAttribute(reader, MinSpeedAttribute, false).GetValueOrDefault();
				MaxSpeed = XmlHelper.ReadDoubleAttribute(reader, MaxSpeedAttribute, true).GetValueOrDefault();
			}, delegate
			       {
				// Only the curves container is handled here. The loop inside ends only when the
				// reader reaches an element with another name, so each FanCurve.ReadXml must leave
				// the reader past its own element.
				if (reader.LocalName == CurvesTag)
					XmlHelper.ReadXmlTag(reader, null, delegate
					       {
						while (reader.LocalName == BRASAREX.AirflowProperties.FanCurve.XmlTag)
						{
							FanCurve curve = new FanCurve();
							curve.ReadXml(reader);
							AddCurve(curve);
						}
					});
			});
		}

		public void WriteXml(XmlWriter writer)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");

			XmlHelper.WriteXmlTag(writer, XmlTag, delegate()
			       {
				writer.WriteAttributeString(IdAttribute, Id.ToString());
				writer.WriteAttributeString(NameAttribute, Name);
				writer.WriteAttributeString(DiameterAttribute, Diameter.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString(MinSpeedAttribute, MinSpeed.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString(MaxSpeedAttribute, MaxSpeed.ToString(CultureInfo.InvariantCulture));
				
				// The curves container is left out when there are no curves; reading such a
				// template then leaves the cleared set empty.
				if (_curves.Count > 0)
					XmlHelper.WriteXmlTag(writer, CurvesTag, delegate()
					       {
						foreach (FanCurve curve in _curves.Values)
						{
							curve.WriteXml(writer);
						}
					});
			});
		}
	}
}
