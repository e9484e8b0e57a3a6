/*
 * Keeps pipe templates in memory, keyed by their Id, and saves or loads them as one uncompressed
 * XML data document, with Default as a shared instance. Lookups go through Template, which returns
 * null for an unknown Id, and AddTemplate uses that check to keep the first template seen for each
 * Id. ReadXml adds to whatever is already held, so callers that want a fresh load call ClearAll
 * first.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeProperties
{
    public class PipeTemplateService : DataDocumentService
    {
        public const string XmlTag = "pipeTemplates";

        private Dictionary<Guid, PipeTemplate> _templates = new Dictionary<Guid, PipeTemplate>();

        public IEnumerable<PipeTemplate> Templates { get { return _templates.Values; } }

        public PipeTemplate Template(Guid templateId)
        {
            if (_templates.ContainsKey(templateId)) return _templates[templateId];
            return null;
        }

        public void AddTemplate(PipeTemplate template)
        {
            if (template == null) throw new ArgumentNullException(nameof(template));
            // A second template with an existing Id is dropped silently, so the stored one wins
            // and Dictionary.Add never throws on a duplicate key.
            if (Template(template.Id) == null) _templates.Add(template.Id, template);
        }

        public void RemoveTemplate(Guid templateId)
        {
            if (_templates.ContainsKey(templateId)) _templates.Remove(templateId);
        }

        public override string DocumentName => "PipeTemplateService.DataDocument";

        protected override bool UseCompression => false;

        public override void ClearAll()
        {
            _templates.Clear();
        }

        public override void ReadXml(XmlReader reader)
        {
            if (reader == null) throw new ArgumentNullException(nameof(reader));

            XmlHelper.ReadXmlTag(reader, content: () =>
            {
                // The loop ends only once the reader is off a pipeTemplate element, so each
                // template's ReadXml must move the reader past its own element.
                while (reader.LocalName == "pipeTemplate")
                {
                    PipeTemplate template = new PipeTemplate();
                    template.ReadXml(reader);
                    AddTemplate(template);
                }
            });
        }

        public override void WriteXml(XmlWriter writer)
        {
            if (writer == null) throw new ArgumentNullException(nameof(writer));

            XmlHelper.WriteXmlTag(writer, XmlTag, action: () => 
            {
                foreach(PipeTemplate template in Templates) 
                {
                    template.WriteXml(writer);
                }
            });
        }

        public static PipeTemplateService Default = new PipeTemplateService();
    }
}
