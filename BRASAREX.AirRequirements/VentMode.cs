using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Media;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Режим проветривания
    /// </summary>
    class VentMode : IXmlSerializable
    {
        /// <summary>
        /// Название тега для передачи режима проветривания
        /// </summary>
        public const string XmlNode = "ventMode";

        /// <summary>
        /// Название атрибута для передачи уникального идентификатора режима проветривания
        /// </summary>
        public const string IdField = "id";

        /// <summary>
        /// Название атрибута для передачи названия режима проветривания
        /// </summary>
        public const string NameField = "name";
        
        /// <summary>
        /// Название атрибута для передачи возможности рециркуляции воздуха в проветриваемой выработке
        /// </summary>
        public const string AllowRecirculationField = "recirculation";

        /// <summary>
        /// Название атрибута для передачи способа расчета рециркуляции воздуха в проветриваемой выработке
        /// </summary>
        public const string RecirculationTypeField = "recirculationType";

	    /// <summary>
	    /// Название атрибута для передачи цвета проветривания
	    /// </summary>
	    public const string ColorField = "color";

        /// <summary>
        /// Название тега для передачи списка отключенных типов
        /// </summary>
        public const string DisabledTypesListNode = "disabledTypes";

        /// <summary>
        /// Название тега для передачи отключенного типа
        /// </summary>
        public const string TypeNode = "type";

        /// <summary>
        /// Название атрибута для передачи уникального идентификатора отключенного типа
        /// </summary>
	    public const string TypeIdField = IdField;

		/// <summary>
		/// Цвета по умолчанию
		/// </summary>
	    static readonly Color[] _defaultColors = { Colors.Blue, Colors.Green, Colors.Red, Colors.DarkGoldenrod, Colors.Magenta, Colors.Olive };
	    /// <summary>
	    /// This counter is shared by all instances and is not synchronized, so each new mode takes
	    /// the next colour in the cycle. It wraps through the modulo in DefaultColor.
	    /// </summary>
	    static int _currentColorIndex;

	    #region Properties

	    /// <summary>
	    /// Уникальный идентификатор режима проветривания
	    /// </summary>
	    public Guid Id { get; set; }

	    /// <summary>
	    /// Название режима проветривания
	    /// </summary>
	    public string Name { get; set; }

	    /// <summary>
	    /// Возможность рециркуляции воздуха в проветриваемой выработке
	    /// </summary>
	    public bool AllowRecirculation { get; set; }

	    /// <summary>
	    /// Способ расчета рециркуляции воздуха в проветриваемой выработке
	    /// </summary>
	    public RecirculationTypes RecirculationType { get; set; }

	    #region DisabledTypes

	    readonly HashSet<Guid> _disabledTypes = new HashSet<Guid>();

	    /// <summary>
	    /// The set is exposed read-only through this property, so changes must go through
	    /// DisableType and EnableType.
	    /// </summary>
	    public IEnumerable<Guid> DisabledTypes => _disabledTypes;

	    #endregion // DisabledTypes

		#region Color

	    /// <summary>
	    /// Цвет для отрисовки режима проветривания
	    /// </summary>
		public Color Color { get; set; } = DefaultColor();

		#endregion // Color

		#endregion // Properties


		#region Methods

		#region Constructors

		/// <summary>
		/// Конструктор по умолчанию
		/// </summary>
		public VentMode()
	    {
	        // Each new mode gets a fresh identifier. ReadXml overwrites it from the file.
	        Id = Guid.NewGuid();
	        AllowRecirculation = true;
	    }

	    #endregion // Constructors

	    #region DefaultColor

	    /// <summary>
	    /// Цвет по умолчанию
	    /// </summary>
	    static Color DefaultColor()
	    {
		    // The colours repeat after six modes. Example: the seventh mode created gets index 6 %
		    // 6 = 0, which is blue again.
		    var color = _defaultColors[_currentColorIndex % _defaultColors.Length];
		    _currentColorIndex++;
		    return color;
	    }

	    #endregion

		#region DisableType

		/// <summary>
		/// Отключить тип с переданным идентификатором
		/// </summary>
		public void DisableType(Guid typeId)
        {
            if(!_disabledTypes.Contains(typeId)) _disabledTypes.Add(typeId);
        }

        #endregion // DisableType

        #region EnableType

        /// <summary>
        /// Включить тип с переданным идентификатором
        /// </summary>
        public void EnableType(Guid typeId)
        {
            if(_disabledTypes.Contains(typeId)) _disabledTypes.Remove(typeId);
        }

        #endregion // EnableType

        #region TypeIsEnabled

        /// <summary>
        /// Включен ли тип с переданным идентификатором
        /// </summary>
        public bool TypeIsEnabled(Guid typeId)
        {
            return !_disabledTypes.Contains(typeId);
        }

		#endregion // TypeIsEnabled

		#region ToString

		public override string ToString()
		{
			return Name;
		}

		#endregion

		#endregion // Methods

		#region IXmlSerializable Implementation

		public void ReadXml(XmlReader reader)
        {
            if (reader == null) throw new ArgumentNullException(nameof(reader));

            // The disabled list is cleared before reading, so reading replaces the previous set
            // instead of merging into it.
            _disabledTypes.Clear();

            XmlHelper.ReadXmlTag(reader, () =>
            {
                // The id attribute is required. If it yields no value, the id becomes Guid.Empty.
                Id = XmlHelper.ReadGuidAttribute(reader, IdField, true).GetValueOrDefault();
                Name = XmlHelper.ReadStringAttribute(reader, NameField, false) ?? "";
                // A missing attribute keeps the same default as the constructor, which is
                // recirculation allowed.
                AllowRecirculation = XmlHelper.ReadBoolAttribute(reader, AllowRecirculationField, false) ?? true;
                RecirculationType = ((RecirculationTypes?)XmlHelper.ReadIntAttribute(reader, RecirculationTypeField, false)).GetValueOrDefault();
	            // With no color attribute, the mode keeps the colour assigned when it was
	            // constructed.
	            Color = XmlHelper.ReadIntAttribute(reader, ColorField, false)?.FromArgb() ?? Color;
            }, () =>
            {
                // Child elements other than the disabled-types list are skipped.
                if (reader.LocalName != DisabledTypesListNode) return;

                XmlHelper.ReadXmlTag(reader, null, () =>
                {
                    while (reader.LocalName == TypeNode)
                    {
                        XmlHelper.ReadXmlTag(reader, () =>
                        {
                            var typeId = XmlHelper.ReadGuidAttribute(reader, TypeIdField, true).GetValueOrDefault();
                            // DisableType ignores duplicate ids in the file.
                            DisableType(typeId);
                        }, null);
                    }
                });
            });
        }

        public void WriteXml(XmlWriter writer)
        {
            if (writer == null) throw new ArgumentNullException(nameof(writer));

            XmlHelper.WriteXmlTag(writer, XmlNode, () =>
            {
                writer.WriteAttributeString(IdField, Id.ToString());
                writer.WriteAttributeString(NameField, Name ?? "");
                // Bool.ToString writes "True" or "False". ReadBoolAttribute has to accept that
                // form for the values to round-trip.
                writer.WriteAttributeString(AllowRecirculationField, AllowRecirculation.ToString());
                writer.WriteAttributeString(RecirculationTypeField, ((int)RecirculationType).ToString(CultureInfo.InvariantCulture));
	            // The colour is stored as a packed ARGB integer in invariant culture. It is read
	            // back through FromArgb.
	            writer.WriteAttributeString(ColorField, Color.ToArgb().ToString(CultureInfo.InvariantCulture));

                // The list element is omitted when nothing is disabled. Reading then leaves the
                // set empty.
                if (_disabledTypes.Any())
                {
                    XmlHelper.WriteXmlTag(writer, DisabledTypesListNode, () =>
                    {
                        foreach (var typeId in _disabledTypes)
                        {
                            XmlHelper.WriteXmlTag(writer, TypeNode, () =>
                            {
                                writer.WriteAttributeString(TypeIdField, typeId.ToString());
                            });
                        }
                    });
                }
            });
        }
        
        public XmlSchema GetSchema()
        {
            return null;
        }

    	#endregion // IXmlSerializable Implementation
    } // VentMode
} // BRASAREX.AirRequirements
