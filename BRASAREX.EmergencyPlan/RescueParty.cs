/*
 * Describes a rescue party with a string id, a display name and a colour, and round-trips it
 * through one XML element. Each new instance gets a fresh GUID id and the next colour from a
 * shared five-entry palette, so successive parties cycle through the colours. DisplayName ignores
 * null and strips leading whitespace.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Globalization;
using System.Windows.Media;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace BRASAREX.EmergencyPlan
{
	using static XmlHelper;

	public class RescueParty : IXmlSerializable
	{
		#region Constants

		public const string XmlNode = "rescueParty";

		public const string IdAttribute = "id";
		public const string DisplayNameAttribute = "name";
		public const string ColorAttribute = "color";

		#endregion

		#region Constructor

		public RescueParty()
		{
			Id = Guid.NewGuid().ToString();
			Color = DefaultColor();
		}

		#endregion

		#region Properties

		string _displayName = string.Empty;

		public string Id { get; set; }

		public string DisplayName
		{
			get { return _displayName; }
			set
			{
				if (value == null) return;
				_displayName = value.TrimStart();
			}
		}

		public Color Color { get; set; }

		#endregion

		#region Methods
		static Color[] _standardColors = new Color[]
		{
			Colors.SkyBlue,
			Colors.Orange,
			Colors.Green,
			Colors.Violet,
			Colors.Goldenrod
		}; 

		/// <summary>
		/// Static, so every instance in the process shares this index. That includes instances
		/// whose colour ReadXml later overwrites.
		/// </summary>
		static int _lastColorIndex = 0;

		/// <summary>
		/// Returns the palette entry at the shared index and then advances the index, wrapping back
		/// to 0 at the end; the sixth party created gets SkyBlue again.
		/// </summary>
		Color DefaultColor()
		{
			if (_standardColors.Length == 0) return Colors.Black;

			if (_lastColorIndex >= _standardColors.Length) _lastColorIndex = 0;

			var item = _standardColors[_lastColorIndex];

			_lastColorIndex += 1;
			return item;
		}
		#endregion

		#region IXmlSerializable

		public void ReadXml(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException(nameof(reader));

			XmlHelper.ReadXmlTag(reader, () =>
			{
				// A missing id becomes an empty string, replacing the constructor's GUID. A
				// missing colour falls back to Black's ARGB integer.
				Id = XmlHelper.ReadStringAttribute(reader, IdAttribute, true)?? string.Empty;
				DisplayName = XmlHelper.ReadStringAttribute(reader, DisplayNameAttribute, false)?? string.Empty;
				Color = ColorExtensions.FromArgb(XmlHelper.ReadIntAttribute(reader, ColorAttribute, false)?? Colors.Black.ToArgb());
			});

		}

		public void WriteXml(XmlWriter writer)
		{
			if (writer == null) throw new ArgumentNullException(nameof(writer));

			XmlHelper.WriteXmlTag(writer, XmlNode, () =>
			{
				writer.WriteAttributeString(IdAttribute, Id);
				writer.WriteAttributeString(DisplayNameAttribute, DisplayName);
				// The colour is stored as a single ARGB integer in invariant culture, which
				// ReadXml reads back with ReadIntAttribute.
				writer.WriteAttributeString(ColorAttribute, Color.ToArgb().ToString(CultureInfo.InvariantCulture));
			});

		}

		public XmlSchema GetSchema()
		{
			return null;
		}

		#endregion
	}
}
