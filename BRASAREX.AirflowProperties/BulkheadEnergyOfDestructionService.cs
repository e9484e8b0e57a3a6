using System;
using System.Xml;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
	/*
	<?xml version="1.0" encoding="utf-8" ?>
	<bulkheadEnergyOfDestructionCatalog>
	  <energyOfDestruction>
		<blindBulkheadEnergyOfDestruction itemCode="20201" energyOfDestruction="3000"/>
	  </energyOfDestruction>
	</bulkheadEnergyOfDestructionCatalog>
	*/

	/// <summary>
	/// Сервис удельных линейнх энергий разрушения перемычек.
	/// </summary>
	public sealed class BulkheadEnergyOfDestructionService:DataDocumentService
	{
		/// <summary>
		/// Keyed by item code, one entry per code; a later entry with the same code replaces the
		/// earlier one.
		/// </summary>
		private readonly Dictionary<int,BulkheadEnergyOfDestruction> _energiesOfDestruction=new Dictionary<int,BulkheadEnergyOfDestruction>();
		private static BulkheadEnergyOfDestructionService _instance;

		private BulkheadEnergyOfDestructionService() {}
		
		/// <summary> Сервис по умолчанию.</summary>
		public static BulkheadEnergyOfDestructionService Default
		{
			get
			{
				// Lazy creation, not thread-safe; the catalog state lives in this single instance.
				return _instance ?? (_instance=new BulkheadEnergyOfDestructionService());
			}
		}
		
		#region Константы

		/// <summary>Xml-тэг каталога удельных линейных энергий разрушения перемычек.</summary>
		public const string XmlTag="bulkheadEnergyOfDestructionCatalog";

		/// <summary>Xml-тэг удельных линейнх энергий разрушения перемычек.</summary>
		public const string EnergyOfDestructionTag="energyOfDestruction";

		#endregion

		#region Реализация абстрактых методов

		/// <summary>Имя документа.</summary>
		public override string DocumentName { get { return "bulkheadEnergyOfDestructionService.DataDocument"; } }

		/// <summary>Используется ли сжатие.</summary>
		protected override bool UseCompression { get { return false; } }

		#endregion
		#region Открытые методы

		/// <summary>Задает удельную линейную энергии разрушения перемычки.</summary>
		/// <param name="energyOfDestruction">Удельная линейная энергия разрушения перемычки.</param>
		public void SetBulkheadEnergyOfDestruction(BulkheadEnergyOfDestruction energyOfDestruction)
		{
			if(energyOfDestruction == null)
				throw new ArgumentNullException(EnergyOfDestructionTag);
			// The Add branch is redundant with the indexer below; either way the last value wins.
			if(!_energiesOfDestruction.ContainsKey(energyOfDestruction.BulkheadItemCode))
				_energiesOfDestruction.Add(energyOfDestruction.BulkheadItemCode,energyOfDestruction);
			_energiesOfDestruction[energyOfDestruction.BulkheadItemCode]=energyOfDestruction;
		}
		/// <summary>Возвращает удельную энергию разрушения перемычки.</summary>
		/// <param name="bulkheadItemCode">Код элемента фигуры.</param>
		/// <returns>Удельная энергия разрушения перемычки.</returns>
		public BulkheadEnergyOfDestruction EnergyOfDestruction(int bulkheadItemCode)
		{
			// An unknown code is created from template defaults and stored, so lookup also grows
			// the catalog and the next save writes it.
			if(!_energiesOfDestruction.ContainsKey(bulkheadItemCode))
				_energiesOfDestruction.Add(bulkheadItemCode,new BulkheadEnergyOfDestruction(bulkheadItemCode));
			return _energiesOfDestruction[bulkheadItemCode];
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
					if(reader.LocalName == EnergyOfDestructionTag)
					{
						XmlHelper.ReadXmlTag(reader,null,
							delegate
							{ 
								// Entries are read while the reader stays on the entry tag;
								// ReadXml is expected to move past the element it reads, otherwise
								// this loop would not end.
								while(reader.LocalName == BulkheadEnergyOfDestruction.XmlTag)
								{
									// A default code of 0 is replaced by the attribute value in
									// ReadXml before the entry is stored.
									BulkheadEnergyOfDestruction energyOfDestruction=new BulkheadEnergyOfDestruction();
									energyOfDestruction.ReadXml(reader);
									SetBulkheadEnergyOfDestruction(energyOfDestruction);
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
					// An empty catalog writes only the root tag, without the inner container.
					if(_energiesOfDestruction.Count > 0)
					{
						XmlHelper.WriteXmlTag(writer,EnergyOfDestructionTag,
							delegate
							{ 
								foreach(BulkheadEnergyOfDestruction energyOfDestruction in _energiesOfDestruction.Values)
								{
									energyOfDestruction.WriteXml(writer);
								}
							});
					}
				});
		}

		#endregion

		#region Переопределенные методы

		/// <summary>Метод, вызываемый во время действия метода Clear</summary>
		public override void ClearAll()
		{
			_energiesOfDestruction.Clear();
		}

		#endregion
	}
}
