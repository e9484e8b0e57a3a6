using System;
using System.Xml;
using System.Globalization;
using System.Xml.Schema;
using System.Xml.Serialization;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
	/// <summary>Воздухоотдача перемычки.</summary>
	public class BulkheadAirPermeability:IXmlSerializable
	{
		#region Константы

		/// <summary>
		/// Минимальная воздухоотдача перемычки.
		/// Используется, в случае если значение не определено. 
		/// </summary>
		public const double MinAirPermeability=1e-6;

		/// <summary>Xml тэг. </summary>
		public const string XmlTag="blindBulkheadAirPermeability";

		/// <summary>Xml атрибут кода элемента фигуры.  </summary>
		public const string ItemCodeAttribute="itemCode";

		/// <summary>Xml атрибут воздухоотдачи перемычки.</summary>
		public const string AirPermeabilityAttribute="airPermeability";

		#endregion
		#region Поля

		private double _airPermeability;

		#endregion
		#region Конструкторы

		/// <summary>Конструктор. </summary>
		/// <param name="itemCode">Код элемента фигуры.</param>
		public BulkheadAirPermeability(int itemCode=0)
		{
			BulkheadItemCode=itemCode;
			// The template value is used only when a template with this property exists; otherwise
			// the field stays 0 and reads as the minimum.
			double? defaultValue=DefaultPermeability();
			if(defaultValue != null)
				AirPermeability=defaultValue.Value;
		}
		#endregion
		#region Открытые свойства

		/// <summary>Код элемента фигуры. </summary>
		public int BulkheadItemCode { get; private set; }

		/// <summary>Воздухоотдача перемычки.</summary>
		public double AirPermeability 
		{ 
			get
			{ 
				// Reads never fall below 1e-6, so a stored zero (as in the sample document) reads
				// as 1e-6.
				if(_airPermeability < MinAirPermeability)
					return MinAirPermeability;
				else
					return _airPermeability;
			}
			set
			{ 
				_airPermeability=value;
			}
		}

		#endregion
		#region Закрытые методы

		private double? DefaultPermeability()
		{
			return IoC.RibItemTemplates?.Template(BulkheadItemCode)?.Value(RibItemTemplateBase.AirPermeabilityProperty) as double?;
		}

		#endregion
		#region Реализация IXmlSerializable

		/// <summary>Это подстановочный элемент будущих обновлений (нужна в случае имплементации интерфейса IXmlSerializable).</summary>
		/// <returns>Ноль из-за отсутствия реализации.</returns>
		public XmlSchema GetSchema()
		{
			return(null);
		}

		/// <summary> Чтение из параметра в xml-тэг.</summary>
		/// <param name="reader">reader</param>
		public void ReadXml(XmlReader reader)
		{
			if(reader == null)
				throw new ArgumentNullException("reader");
			XmlHelper.ReadXmlTag(reader,
				delegate
				{
					BulkheadItemCode=XmlHelper.ReadIntAttribute(reader,ItemCodeAttribute) ?? 0;
					// A missing attribute gives 0.0, which reads as the minimum 1e-6.
					AirPermeability=XmlHelper.ReadDoubleAttribute(reader,AirPermeabilityAttribute) ?? 0.0;
				});
		}

		/// <summary> Запись в параметру в xml-тэг.</summary>
		/// <param name="writer">writer</param>
		public void WriteXml(XmlWriter writer)
		{
			if(writer == null)
				throw new ArgumentNullException("writer");
			XmlHelper.WriteXmlTag(writer,XmlTag,
				delegate
				{ 
					writer.WriteAttributeString(ItemCodeAttribute,BulkheadItemCode.ToString(CultureInfo.InvariantCulture));
					// The clamped value is saved, so 0.0 is written back as 1e-6.
					writer.WriteAttributeString(AirPermeabilityAttribute,AirPermeability.ToString(CultureInfo.InvariantCulture));
				});
		}

		#endregion
	}
}
