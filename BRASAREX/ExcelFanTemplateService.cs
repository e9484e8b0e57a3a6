/*
 * Keeps a catalogue of fan templates keyed by template Id and persists it as a DataDocumentService
 * document: a ventilatorsCatalog element with the templates nested under ventilators. Templates
 * are added, removed and found by Id, and ReadXml rebuilds each one through
 * ExcelFanTemplate.ReadXml before adding it.
 */
using System;
using System.Collections.Generic;
using BRASAREX.AirflowProperties;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    public class ExcelFanTemplateService : DataDocumentService
    {
        public const string XmlTag = "ventilatorsCatalog";
        public const string FanTemplatesTag = "ventilators";


        private readonly Dictionary<Guid, ExcelFanTemplate> _fans = new Dictionary<Guid, ExcelFanTemplate>();

        public ExcelFanTemplateService() { }
        /// <summary>
        /// A shared instance created eagerly; the public constructor still allows separate
        /// catalogues to be made.
        /// </summary>
        public static ExcelFanTemplateService Default = new ExcelFanTemplateService();

        public IEnumerable<ExcelFanTemplate> FanTemplates
        {
            get { return _fans.Values; }
        }

        public ExcelFanTemplate FanTemplate(Guid templateId)
        {
            if (_fans.ContainsKey(templateId))
                return _fans[templateId];
            return null;
        }

        /// <summary>
        /// A template whose Id is already present is ignored, so the first one added for an Id is
        /// kept.
        /// </summary>
        public void AddFanTemplate(ExcelFanTemplate template)
        {
            if (template == null) throw new ArgumentNullException("template");

            if (!_fans.ContainsKey(template.Id))
                _fans.Add(template.Id, template);
        }

        public void RemoveFanTemplate(Guid templateId)
        {
            if (_fans.ContainsKey(templateId))
                _fans.Remove(templateId);
        }


        public override void ClearAll()
        {
            _fans.Clear();
        }

        public override string DocumentName
        {
            get { return "VentilatorTemplateService.DataDocument"; }
        }

        protected override bool UseCompression
        {
            get { return false; }
        }

        public override void ReadXml(System.Xml.XmlReader reader)
        {
            if (reader == null) throw new ArgumentNullException("reader");

            // ClearAll is not called here, so loaded templates are merged into those already held,
            // and any loaded template with an existing Id is dropped.
            XmlHelper.ReadXmlTag(reader, null, () =>
            {
                if (reader.LocalName == FanTemplatesTag)
                {
                    XmlHelper.ReadXmlTag(reader, null, () =>
                    {
                        // Each ExcelFanTemplate.ReadXml call must advance the reader past its
                        // element for this loop to end.
                        while (reader.LocalName == ExcelFanTemplate.XmlTag)
                        {
                            ExcelFanTemplate fan = new ExcelFanTemplate();
                            fan.ReadXml(reader);
                            AddFanTemplate(fan);
                        }
                    });
                }
            });
        }

        public override void WriteXml(System.Xml.XmlWriter writer)
        {
            if (writer == null) throw new ArgumentNullException("writer");

            XmlHelper.WriteXmlTag(writer, ExcelFanTemplateService.XmlTag, () =>
            {
                // The ventilators wrapper is written only when templates exist.
                if (_fans.Count > 0)
                {
                    XmlHelper.WriteXmlTag(writer, FanTemplatesTag, () =>
                    {
                        foreach (ExcelFanTemplate template in _fans.Values)
                        {
                            template.WriteXml(writer);
                        }
                    });
                }
            });
        }
    }
}
