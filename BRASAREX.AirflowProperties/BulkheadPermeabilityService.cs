/*
 * Keeps one BulkheadAirPermeability per bulkhead item code in a dictionary and round-trips it
 * through an XML catalog whose entries sit inside a permeabilities element. Looking up an unknown
 * code through AirPermeability creates and stores an entry with its template default, so every
 * code ever queried is later written out by WriteXml. ReadXml adds to or replaces the current
 * entries rather than starting over, and ClearAll empties the dictionary.
 */
using System;
using System.Xml;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
	/*
	<?xml version="1.0" encoding="utf-8" ?>
	<bulkheadPermeabilityCatalog>
	  <permeabilities>
		<blindBulkheadAirPermeability itemCode="20201" airPermeability="0.0"/>
	  </permeabilities>
	</bulkheadPermeabilityCatalog>
	*/

	/// <summary>Сервис воздухоотдач перемычек.</summary>
	public class BulkheadPermeabilityService:DataDocumentService
	{
		#region Константы

		/// <summary>Xml-тэг каталога воздухоотдач перемычек.</summary>
		public const string XmlTag="bulkheadPermeabilityCatalog";

		/// <summary>Xml-тэг воздухоотдач перемычек.</summary>
		public const string PermeabilitiesTag="permeabilities";
		#endregion

		#region Реализация абстрактых методов

		/// <summary>Имя документа.</summary>
		public override string DocumentName { get { return "bulkheadPermeabilityService.DataDocument"; } }

		/// <summary>Используется ли сжатие.</summary>
		protected override bool UseCompression { get { return false; } }

		#endregion
		#region Открытые методы

		/// <summary>Задает воздухоотдачу перемычки.</summary>
		/// <param name="permeability">Воздухоотдача перемычки.</param>
		public void SetAirPermeability(BulkheadAirPermeability permeability)
		{
			if(permeability == null)
				throw new ArgumentNullException("permeability");
			// Adding and then assigning means the last object passed for a code wins; if a file
			// lists code 20201 twice, the second entry replaces the first.
			if(!_airPermeabilities.ContainsKey(permeability.BulkheadItemCode))
				_airPermeabilities.Add(permeability.BulkheadItemCode,permeability);
			_airPermeabilities[permeability.BulkheadItemCode]=permeability;
		}
		/// <summary>Возвращает воздухоотдачу перемычки.</summary>
		/// <param name="bulkheadItemCode">Код элемента фигуры.</param>
		/// <returns>Воздухоотдача перемычки.</returns>
		public BulkheadAirPermeability AirPermeability(int bulkheadItemCode)
		{
			// An unknown code gets a new entry whose value comes from the rib item template, if
			// there is one. The stored instance is returned, so edits to it persist in the
			// service.
			if(!_airPermeabilities.ContainsKey(bulkheadItemCode))
				_airPermeabilities.Add(bulkheadItemCode,new BulkheadAirPermeability(bulkheadItemCode));
			return _airPermeabilities[bulkheadItemCode];
		}

		#endregion
		#region Переопределенные методы

		/// <summary>Очистка сервиса.</summary>
		public override void ClearAll()
		{
			_airPermeabilities.Clear();
		}

		#endregion
		#region Реализация IXmlSerializable

		/// <summary> Чтение из документа в xml-файл.</summary>
		/// <param name="reader">XmlReader</param>
		public override void ReadXml(XmlReader reader)
		{
			if(reader == null)
				throw new ArgumentNullException("reader");
			XmlHelper.ReadXmlTag(reader,null,
				delegate
				{
					if(reader.LocalName == PermeabilitiesTag)
					{
						XmlHelper.ReadXmlTag(reader,null,
							delegate
							{ 
								// Each entry's ReadXml has to move the reader past its element,
								// which lets this loop reach the next sibling. A missing itemCode
								// becomes 0, and a missing airPermeability becomes 0.0.
								while(reader.LocalName == BulkheadAirPermeability.XmlTag)
								{
									BulkheadAirPermeability airPermeability=new BulkheadAirPermeability();
									airPermeability.ReadXml(reader);
									SetAirPermeability(airPermeability);
								}
							});
					}
				});
		}

		/// <summary>Запись содержимого документа в xml-файл.</summary>
		/// <param name="writer">XmlWriter</param>
		public override void WriteXml(XmlWriter writer)
		{
			if(writer == null)
				throw new ArgumentNullException("writer");
			XmlHelper.WriteXmlTag(writer,XmlTag,
				delegate
				{
					// With no entries, only the empty catalog element is written.
					if(_airPermeabilities.Count > 0)
					{
						XmlHelper.WriteXmlTag(writer,PermeabilitiesTag,
							delegate
							{ 
								foreach(BulkheadAirPermeability permeability in _airPermeabilities.Values)
								{
									// The value written comes from the clamped getter, so an entry
									// read as 0.0 is written back as 1E-06.
									permeability.WriteXml(writer);
								}
							});
					}
				});
		}

		#endregion
		#region Поля

		/// <summary>
		/// Keyed by BulkheadItemCode and used by lookup, reading, writing and clearing.
		/// </summary>
		private readonly Dictionary<int, BulkheadAirPermeability> _airPermeabilities=new Dictionary<int,BulkheadAirPermeability>();

		#endregion

		/// <summary> Сервис по умолчанию.</summary>
		public static BulkheadPermeabilityService Default=new BulkheadPermeabilityService();
	}
}
