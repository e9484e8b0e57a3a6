using System;
using System.Xml;
using System.Globalization;
using System.Xml.Schema;
using System.Xml.Serialization;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
	/// <summary>
	/// Удельная линейная энергия разрушения перемычки.
	/// </summary>
	public sealed class BulkheadEnergyOfDestruction:IXmlSerializable
	{
		#region Константы

		/// <summary>
		/// Минимальная удельная линейная энергия разрушения перемычки.
		/// Используется, в случае если значение не определено. 
		/// </summary>
		public const double MinBulkheadEnergyOfDestruction=1e-6;

		/// <summary>
		/// Xml тэг. 
		/// </summary>
		public const string XmlTag="blindBulkheadEnergyOfDestruction";

		/// <summary>
		/// Xml атрибут кода элемента фигуры.  
		/// </summary>
		public const string ItemCodeAttribute="itemCode";

		/// <summary>
		/// Xml атрибут удельной линейной энергии разрушения перемычки.
		/// </summary>
		public const string EnergyOfDestructionAttribute="energyOfDestruction";

		#endregion
		#region Поля 

		private double _bulkheadEnergyOfDestruction;

		#endregion
		#region Открытые свойства

		/// <summary>
		/// Код элемента фигуры. 
		/// </summary>
		public int BulkheadItemCode { get; private set; }

		/// <summary>
		/// Удельная линейная энергия разрушения перемычки.
		/// </summary>
		public double EnergyOfDestruction
		{ 
			get
			{
				// Reads never fall below 1e-6. A stored zero or a negative value is kept as set
				// but shows as the minimum, for example 0 reads as 1e-6.
				if(_bulkheadEnergyOfDestruction < MinBulkheadEnergyOfDestruction)
					return MinBulkheadEnergyOfDestruction;
				else 
					return _bulkheadEnergyOfDestruction;
			}
			set
			{ 
				_bulkheadEnergyOfDestruction=value;
			}
		}

		#endregion
		#region Конструкторы

		/// <summary>
		/// Конструктор. 
		/// </summary>
		/// <param name="itemCode">Код елемента фигуры</param>
		public BulkheadEnergyOfDestruction(int itemCode=0)
		{
			BulkheadItemCode = itemCode;
			// The template default applies only when a template exists and has the property;
			// otherwise the field stays 0 and reads as 1e-6.
			double? defaultValue=DefaultEnergyOfDestruction();
			if(defaultValue != null)
				EnergyOfDestruction=defaultValue.Value;
		}

		#endregion
		#region Закрытые методы

		private double? DefaultEnergyOfDestruction()
		{
			// Null when no template service is registered or there is no template for this code.
			return IoC.RibItemTemplates?.Template(BulkheadItemCode)?.Value(RibItemTemplateBase.BulkheadEnergyOfDestructionProperty) as double?;
		}

		#endregion
		#region Реализация IXmlSerializable

		/// <summary> Это подстановочный элемент будущих обновлений (нужна в случае имплементации интерфейса IXmlSerializable).</summary>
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
					// A missing code attribute becomes 0, and a missing energy attribute becomes
					// 0.0, which then reads as the minimum.
					BulkheadItemCode=XmlHelper.ReadIntAttribute(reader,ItemCodeAttribute) ?? 0;
					EnergyOfDestruction=XmlHelper.ReadDoubleAttribute(reader,EnergyOfDestructionAttribute) ?? 0.0;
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
					// The clamped value is written, so a stored 0 is saved as 1e-6. Invariant
					// culture keeps the decimal point the same in every locale.
					writer.WriteAttributeString(EnergyOfDestructionAttribute,EnergyOfDestruction.ToString(CultureInfo.InvariantCulture));
				});
		}

		#endregion
	}
}
