/*
 * Keeps the catalog of fan templates in memory, keyed by template Id, and reads and writes it as
 * one XML document through the DataDocumentService base. Reading walks the templates nested in a
 * container element, hands each one to FanTemplate.ReadXml and then adds it through
 * AddFanTemplate.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
	public class FanTemplateService: DataDocumentService
	{
		/// <summary>
		/// Static shared instance, created when the class is first used.
		/// </summary>
		public static FanTemplateService Default = new FanTemplateService();
		private readonly Dictionary<Guid, FanTemplate> _fans = new Dictionary<Guid, FanTemplate>();
		
		public FanTemplateService()
		{
		}
		
		public IEnumerable<FanTemplate> FanTemplates
		{
			get
			{
				return _fans.Values;
			}
		}
		
		public FanTemplate FanTemplate(Guid templateId)
		{
			if(_fans.ContainsKey(templateId))
				return _fans[templateId];
			return null;
		}
		
		public void AddFanTemplate(FanTemplate template)
		{
			if(template == null)
				throw new ArgumentNullException("template");
			// A template whose Id is already present is ignored, so the first one kept wins.
			if(_fans.ContainsKey(template.Id) == false)
				_fans.Add(template.Id, template);
		}
		
		public void RemoveFanTemplate(Guid templateId)
		{
			if(_fans.ContainsKey(templateId))
				_fans.Remove(templateId);
		}
		
		public override void ClearAll()
		{
			_fans.Clear();
		}
		
		public override string DocumentName
		{
			get
			{
				// Fixed document name handed to the base class; storage for it is uncompressed, as
				// UseCompression below returns false.
				return "VentilatorTemplateService.DataDocument";
			}
		}
		
		protected override bool UseCompression
		{
			get
			{
				return false;
			}
		}
		
		public const string XmlTag = "ventilatorsCatalog";
		public const string FanTemplatesTag = "ventilators";
		
		public override void ReadXml(XmlReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

			// ReadXml does not clear _fans, so loaded templates join the ones already held and any
			// whose Id is already present are dropped. Call ClearAll first to replace the catalog.
			XmlHelper.ReadXmlTag(reader, null, delegate
			       {
				if (reader.LocalName == FanTemplatesTag)
					XmlHelper.ReadXmlTag(reader, null, delegate
					       {
						while (reader.LocalName == BRASAREX.AirflowProperties.FanTemplate.XmlTag)
						{
							FanTemplate fan = new FanTemplate();
							fan.ReadXml(reader);
							AddFanTemplate(fan);
						}
					});
			});
		}

		public override void WriteXml(XmlWriter writer)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");

			XmlHelper.WriteXmlTag(writer, XmlTag, delegate()
			       {
				// An empty catalog writes only the outer element.
				if (_fans.Count > 0)
					XmlHelper.WriteXmlTag(writer, FanTemplatesTag, delegate()
					       {
						foreach (FanTemplate fan in _fans.Values)
						{
							fan.WriteXml(writer);
						}
					});
			});
		}
	}
}
