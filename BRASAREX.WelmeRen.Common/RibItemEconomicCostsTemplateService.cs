/*
 * Keeps rib item economic cost templates in memory, keyed by their integer code, and persists them
 * as an uncompressed data document. The load and save handlers both use the one shared instance,
 * Default. Reading clears the store and then fills it from nested RibItemTemplatesWrapper,
 * RibItemTemplates and RibItemTemplate elements. Writing emits the same nesting and leaves out the
 * inner list element when there are no templates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using BRASAREX.WelmeRen.Common.Annotations;

namespace BRASAREX.WelmeRen.Common
{
    public class RibItemEconomicCostsTemplateService : DataDocumentService
    {
        private const string XmlTag = "RibItemTemplatesWrapper";
        private const string RibItemTemplatesTag = "RibItemTemplates";

        private static readonly RibItemEconomicCostsTemplateService _default;

        /// <summary>
        /// A template is keyed by its Code at the time it was added, so changing a model's Code
        /// afterwards leaves it under the old key.
        /// </summary>
        private readonly Dictionary<Int32, RibItemEconomicCostsTemplateModel> _templates = new Dictionary<Int32, RibItemEconomicCostsTemplateModel>();


        public override string DocumentName { get { return "RibItemTemplateService.DataDocument"; } }

        public List<RibItemEconomicCostsTemplateModel> Templates
        {
            // A new list is built on each call, so adding to it or removing from it does not
            // change the store, but the models in it are the stored ones.
            get { return _templates.Values.ToList(); }
        }

        public bool HasTemplate(int templateCode)
        {
            return _templates.ContainsKey(templateCode);
        }

        [CanBeNull]
        public RibItemEconomicCostsTemplateModel GetTemplate(int templateCode)
        {
            if (!HasTemplate(templateCode))
                return null;

            return _templates[templateCode];
        }

        public void AddTemplate(RibItemEconomicCostsTemplateModel template)
        {
            if (template == null)
                throw new ArgumentNullException("template");

            // A code that is already present is ignored silently, so the first template with a
            // given code wins. This also applies to repeated codes in a document being read.
            if (!HasTemplate(template.Code))
                _templates.Add(template.Code, template);
        }

        public void RemoveTemplate(int templateCode)
        {
            if (HasTemplate(templateCode))
                _templates.Remove(templateCode);
        }

        public override void ClearAll()
        {
            _templates.Clear();
        }

        protected override bool UseCompression { get { return false; } }

        /// <summary>
        /// Static initializers run in textual order, so _default is still null here, and one
        /// instance is created and stored in both fields.
        /// </summary>
        public static readonly RibItemEconomicCostsTemplateService Default = _default ?? (_default = new RibItemEconomicCostsTemplateService());

        public override void ReadXml(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            // Clearing first makes a read replace the current templates rather than merge into
            // them.
            ClearAll();

            XmlHelper.ReadXmlTag(reader, null, delegate
            {
                if (reader.LocalName == RibItemTemplatesTag)
                {
                    XmlHelper.ReadXmlTag(reader, null, delegate
                    {
                        // The loop relies on each ReadXml call moving the reader past the element
                        // it read. A reader left on the same element would loop forever.
                        while (reader.LocalName == RibItemEconomicCostsTemplateModel.XmlTag)
                        { 
                            var template = new RibItemEconomicCostsTemplateModel();
                            template.ReadXml(reader);
                            AddTemplate(template);
                        }
                    });
                }
            });
        }

        public override void WriteXml(XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            XmlHelper.WriteXmlTag(writer, XmlTag, delegate
            {
                if (_templates.Count > 0)
                {
                    XmlHelper.WriteXmlTag(writer, RibItemTemplatesTag, delegate
                    {
                        foreach (var template in _templates.Values)
                            template.WriteXml(writer);
                    });
                }
            });
        }
    }
}
