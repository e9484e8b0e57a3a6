/*
 * Keeps print template models in one dictionary keyed by Id, on a process-wide Default instance
 * that the load and save handlers drive. The edit methods change that dictionary in place. ReadXml
 * replaces the whole set from XML, and WriteXml writes it back under a wrapper element.
 * ModelToTemplate copies a stored model into a separate PrintTemplate object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PrintEngine
{
    public class PrintTemplatesService : DataDocumentService
    {
        #region Fields
        public static readonly PrintTemplatesService Default = new PrintTemplatesService();
        /// <summary>
        /// At most one model per Id.
        /// </summary>
        private readonly Dictionary<Guid, PrintTemplateModel> _templates = new Dictionary<Guid, PrintTemplateModel>();
        #endregion

        #region Consts

        private const string XmlTag = "PrintTemplatesWrapper";
        private const string PrintTemplatesModelsTag = "printTemplatesModels";
        #endregion

        #region Overrides
        public override string DocumentName
        {
            get { return "PrintTemplatesService.DataDocument"; }
        }

        #endregion

        public  List<PrintTemplateModel> Templates
        {
            get
            {
                // Builds a new list sorted by Name on each call. Reordering or editing that list
                // leaves the dictionary alone, but the models in it are the stored objects.
                return this._templates.Values.OrderBy(t => t.Name).ToList();
            }
        }

        /// <summary>
        /// Copies field by field, so a new setting added to the model has no effect on the template
        /// until it is copied here.
        /// </summary>
        public static PrintTemplate ModelToTemplate(PrintTemplateModel template)
        {
            return new PrintTemplate()
            {
                Id = template.Id,
                Name = template.Name,
                Scale = template.Scale,
                CurrentPrinter = template.CurrentPrinter,
                PageRangeStr = template.PageRangeStr,
                CopyCount = template.CopyCount,
                PrintInReverseOrder = template.PrintInReverseOrder,
                PageOrientationVisibility = template.PageOrientationVisibility,
                PortraitPageOrientation = template.PortraitPageOrientation,
                LandscapePageOrientation = template.LandscapePageOrientation,
                CurrentPaper = template.CurrentPaper,
                PaperWidthInMms = template.PaperWidthInMms,
                PaperHeightInMms = template.PaperHeightInMms,
                SceneHorizontalOffset = template.SceneHorizontalOffset,
                SceneVerticalOffset = template.SceneVerticalOffset,
                DetectHardMargins = template.DetectHardMargins,
                LeftPageMargin = template.LeftPageMargin,
                RightPageMargin = template.RightPageMargin,
                TopPageMargin = template.TopPageMargin,
                BottomPageMargin = template.BottomPageMargin,
                MarkPageNumbers = template.MarkPageNumbers,
                PageNumberFormat = template.PageNumberFormat,
                PageNumberLocation = template.PageNumberLocation,
                IsSelected = template.IsSelected
            };
        }

        #region Methods
        /// <summary>
        /// An Id that is already present keeps its existing model; this method never replaces one.
        /// </summary>
        public void AddTemplate(PrintTemplateModel template)
        {
            if (template == null)
            {
                throw new ArgumentNullException("template");
            }
            if (!this._templates.ContainsKey(template.Id))
                this._templates.Add(template.Id, template);
 
        }

        /// <summary>
        /// Only replaces an existing entry. An unknown Id is silently ignored, so new templates
        /// must go through AddTemplate first.
        /// </summary>
        public void SaveTemplate(PrintTemplateModel template)
        {
            if (template == null)
            {
                throw new ArgumentNullException("template");
            }
            if (this._templates.ContainsKey(template.Id))
                this._templates[template.Id] = template;
        }

        /// <summary>
        /// Clears every flag first so at most one template is selected. An unknown id leaves none
        /// selected.
        /// </summary>
        public void SetSelectedTemplate(Guid id)
        {
            foreach (var t in _templates)
            {
                t.Value.IsSelected = false;
            }
            if (this._templates.ContainsKey(id))
                this._templates[id].IsSelected = true;
        }

        public void DeleteTemplate(Guid id)
        {
            if (this._templates.ContainsKey(id))
                this._templates.Remove(id);
        }

        public override void ClearAll()
        {
            this._templates.Clear();
        }
        #endregion

        protected override bool UseCompression
        {
            get { return false; }
        }

        public override void ReadXml(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }
            // Clearing first makes the XML replace the current set rather than add to it.
            ClearAll();
            reader.ReadXmlTag(null, () =>
            {
                if (reader.LocalName == PrintTemplatesModelsTag)
                {
                    reader.ReadXmlTag(null, () =>
                    {
                        // Each item's ReadXml must move the reader past its own element, or this
                        // loop would not advance. Duplicate Ids in the XML keep the first model
                        // read, because AddTemplate skips the rest.
                        while (reader.LocalName == PrintTemplateModel.XmlTag)
                        {
                            var item = new PrintTemplateModel();
                            item.ReadXml(reader);
                            AddTemplate(item);
                        }
                    });
                }
            });
        }

        public override void WriteXml(XmlWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            writer.WriteXmlTag(XmlTag, () =>
            {
                // With no templates the models element is left out and only the empty wrapper is
                // written. Reading that back leaves the service empty.
                if (_templates.Count > 0)
                {
                    writer.WriteXmlTag(PrintTemplatesModelsTag, () =>
                    {
                        foreach (var file in this._templates.Values)
                        {
                            file.WriteXml(writer);
                        }
                    });
                }
            });
        }
    }
}
