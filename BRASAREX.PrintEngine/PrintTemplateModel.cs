/*
 * Keeps one print template's settings and saves or loads them as the attributes of a single XML
 * element. PrintTemplate holds the values, and PrintTemplateModel wraps one PrintTemplate, so
 * every model property is a pass-through to that shared object. WriteXml writes each setting as an
 * attribute under the element named by XmlTag, and ReadXml reads the same attribute names back
 * into the properties. PrintTemplatesService in this document keeps these models in a dictionary
 * keyed by Id. Its read loop builds a model for each element named XmlTag, and its write loop
 * calls WriteXml on each stored model, so the element name and attribute names must stay the same
 * on both sides.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using BRASAREX.WelmeRen.Common;

using Path = System.IO.Path;

namespace BRASAREX.PrintEngine
{
    /// <summary>
    /// Plain data copy of a template's settings, with no XML behaviour.
    /// </summary>
    public class PrintTemplate
    {

        /// <summary>
        /// PrintTemplatesService uses this value as the dictionary key. Two templates with the same
        /// Id cannot both be stored there, and Guid.Empty counts as an ordinary key.
        /// </summary>
        public Guid Id { get; set; }
        public string Name { get; set; }
        public double Scale { get; set; }
        public string CurrentPrinter { get; set; }
        public string PageRangeStr { get; set; }
        /// <summary>
        /// Nullable so that "not set" stays apart from 0. WriteXml saves null as an empty attribute
        /// value, and ReadXml is asked to leave it null rather than default it.
        /// </summary>
        public int? CopyCount { get; set; }
        public bool PrintInReverseOrder { get; set; }
        public bool PageOrientationVisibility { get; set; }
        /// <summary>
        /// Stored apart from LandscapePageOrientation. Neither this class nor the service ties the
        /// two flags together, so whatever pair is set is saved and loaded as given.
        /// </summary>
        public bool PortraitPageOrientation { get; set; }
        public bool LandscapePageOrientation { get; set; }
        public string CurrentPaper { get; set; }
        public Double PaperWidthInMms { get; set; }
        public Double PaperHeightInMms { get; set; }
        public double SceneHorizontalOffset { get; set; }
        public double SceneVerticalOffset { get; set; }
        public bool DetectHardMargins { get; set; }
        public double LeftPageMargin { get; set; }
        public double RightPageMargin { get; set; }
        public double TopPageMargin { get; set; }
        public double BottomPageMargin { get; set; }
        public bool MarkPageNumbers { get; set; }
        public PageNumberFormats PageNumberFormat { get; set; }
        public PageNumberLocations PageNumberLocation { get; set; }
        /// <summary>
        /// Saved with the rest of the template. Only PrintTemplatesService.SetSelectedTemplate
        /// clears the flag on the other templates; setting it here affects this template alone.
        /// </summary>
        public bool IsSelected { get; set; }
    }
    /// <summary>
    /// Serializes one template as a single element whose settings are all attributes.
    /// </summary>
    public class PrintTemplateModel : IXmlSerializable
    {
        #region Constants
        /// <summary>
        /// The element name and the attribute names below are matched by ReadXml against saved
        /// documents. Changing any of them, even one character, makes existing documents lose that
        /// value on load.
        /// </summary>
        public const string XmlTag = "PrintTemplate";

        /// <summary>
        /// Each constant is used once in ReadXml and once in WriteXml. A new setting needs a
        /// constant, a property on both classes, a read line, a write line and an entry in
        /// PrintTemplatesService.ModelToTemplate. Without all of them, the value either does not
        /// survive a save and load or is missing from copies.
        /// </summary>
        private const string IdAttribute = "id";
        private const string NameAttribute = "name";
        private const string ScaleAttribute = "scale";
        private const string CurrentPrinterAttribute = "сurrentPrinter";
        private const string PageRangeStrAttribute = "pageRangeStr";
        private const string CopyCountAttribute = "copyCount";
        private const string PrintInReverseOrderAttribute = "printInReverseOrder";
        private const string PageOrientationVisibilityAttribute = "pageOrientationVisibility";
        private const string PortraitPageOrientationAttribute = "portraitPageOrientation";
        private const string LandscapePageOrientationAttribute = "landscapePageOrientation";
        private const string CurrentPaperAttribute = "currentPaper";
        private const string PaperWidthInMmsAttribute = "paperWidthInMms";
        private const string PaperHeightInMmsAttribute = "paperHeightInMms";
        private const string SceneHorizontalOffsetAttribute = "sceneHorizontalOffset";
        private const string SceneVerticalOffsetAttribute = "sceneVerticalOffset";
        private const string LeftPageMarginAttribute = "leftPageMargin";
        private const string RightPageMarginAttribute = "rightPageMargin";
        private const string TopPageMarginAttribute = "topPageMargin";
        private const string BottomPageMarginAttribute = "bottomPageMargin";
        private const string DetectHardMarginsAttribute = "detectHardMargins";
        private const string MarkPageNumbersAttribute = "markPageNumbers";
        private const string PageNumberFormatAttribute = "pageNumberFormat";
        private const string PageNumberLocationAttribute = "pageNumberLocation";
        private const string IsSelectedAttribute = "isSelected";
        #endregion

        #region Fields

        /// <summary>
        /// Every property reads and writes this one instance, which Data also returns. Changes made
        /// through Data therefore show in the model.
        /// </summary>
        private readonly PrintTemplate _data = new PrintTemplate();

        #endregion

        #region Properties

        /// <summary>
        /// The service stores a model under the Id it has when AddTemplate is called. Changing Id
        /// afterwards leaves the entry under the old key, while SaveTemplate, SetSelectedTemplate
        /// and DeleteTemplate look up by the value they are given. For example, an entry added
        /// under A and then given Id B can still be found only by A.
        /// </summary>
        public Guid Id
        {
            get { return this._data.Id; }
            set { this._data.Id = value; }
        }
        public string Name
        {
            get { return this._data.Name; }
            set { this._data.Name = value; }
        }
        public double Scale
        {
            get { return this._data.Scale; }
            set { this._data.Scale = value; }
        }
        public string CurrentPrinter
        {
            get { return this._data.CurrentPrinter; }
            set { this._data.CurrentPrinter = value; }
        }
        /// <summary>
        /// Stored and saved as raw text. Neither this class nor the service checks its syntax, so
        /// any string, including one that would select no pages, round-trips unchanged.
        /// </summary>
        public string PageRangeStr
        {
            get { return this._data.PageRangeStr; }
            set { this._data.PageRangeStr = value; }
        }
        public int? CopyCount
        {
            get { return this._data.CopyCount; }
            set { this._data.CopyCount = value; }
        }
        public bool PageOrientationVisibility
        {
            get { return this._data.PageOrientationVisibility; }
            set { this._data.PageOrientationVisibility = value; }
        }
        public bool PortraitPageOrientation
        {
            get { return this._data.PortraitPageOrientation; }
            set { this._data.PortraitPageOrientation = value; }
        }
        public bool LandscapePageOrientation
        {
            get { return this._data.LandscapePageOrientation; }
            set { this._data.LandscapePageOrientation = value; }
        }
        public string CurrentPaper
        {
            get { return this._data.CurrentPaper; }
            set { this._data.CurrentPaper = value; }
        }
        public Double PaperWidthInMms
        {
            get { return this._data.PaperWidthInMms; }
            set { this._data.PaperWidthInMms = value; }
        }
        public Double PaperHeightInMms
        {
            get { return this._data.PaperHeightInMms; }
            set { this._data.PaperHeightInMms = value; }
        }

        public double SceneHorizontalOffset
        {
            get { return this._data.SceneHorizontalOffset; }
            set { this._data.SceneHorizontalOffset = value; }
        }

        public double SceneVerticalOffset
        {
            get { return this._data.SceneVerticalOffset; }
            set { this._data.SceneVerticalOffset = value; }
        }

        public bool DetectHardMargins
        {
            get { return this._data.DetectHardMargins; }
            set { this._data.DetectHardMargins = value; }
        }
        public double LeftPageMargin
        {
            get { return this._data.LeftPageMargin; }
            set { this._data.LeftPageMargin = value; }
        }
        public double RightPageMargin
        {
            get { return this._data.RightPageMargin; }
            set { this._data.RightPageMargin = value; }
        }
        public double TopPageMargin
        {
            get { return this._data.TopPageMargin; }
            set { this._data.TopPageMargin = value; }
        }
        public double BottomPageMargin
        {
            get { return this._data.BottomPageMargin; }
            set { this._data.BottomPageMargin = value; }
        }
        public bool MarkPageNumbers
        {
            get { return this._data.MarkPageNumbers; }
            set { this._data.MarkPageNumbers = value; }
        }
        public PageNumberFormats PageNumberFormat
        {
            get { return this._data.PageNumberFormat; }
            set { this._data.PageNumberFormat = value; }
        }
        public PageNumberLocations PageNumberLocation
        {
            get { return this._data.PageNumberLocation; }
            set { this._data.PageNumberLocation = value; }
        }
        public bool PrintInReverseOrder
        {
            get { return this._data.PrintInReverseOrder; }
            set { this._data.PrintInReverseOrder = value; }
        }
        public bool IsSelected
        {
            get { return this._data.IsSelected; }
            set { this._data.IsSelected = value; }
        }

        #endregion

        /// <summary>
        /// Returns the live instance, so later changes to the model show through it.
        /// PrintTemplatesService.ModelToTemplate returns a detached copy instead, which suits
        /// callers that must not see later edits.
        /// </summary>
        public PrintTemplate Data
        {
            get { return this._data; }
        }

        #region Methods

        /// <summary>
        /// IXmlSerializable implementations return null here.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Only the first delegate passed to ReadXmlTag does any work, and it reads attributes
        /// alone. No delegate is given for child content, which matches WriteXml writing none.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            reader.ReadXmlTag(
                () =>
                {
                    // A missing id becomes Guid.Empty.
                    this.Id = reader.ReadGuidAttribute(IdAttribute, true).GetValueOrDefault();
                    this.Name = reader.ReadStringAttribute(NameAttribute, true);
                    // A missing numeric attribute becomes 0, and a missing bool becomes false.
                    this.Scale = reader.ReadDoubleAttribute(ScaleAttribute).GetValueOrDefault();
                    this.CurrentPrinter = reader.ReadStringAttribute(CurrentPrinterAttribute);
                    this.PageRangeStr = reader.ReadStringAttribute(PageRangeStrAttribute);
                    // Stays null when the attribute is absent, unlike the other numbers.
                    this.CopyCount = reader.ReadIntAttribute(CopyCountAttribute, false);
                    // Unlike PrintTemplatesService.ReadXml, this method does not reset anything
                    // first. A property whose attribute is missing still gets its default here,
                    // because each line assigns a value whether or not the attribute was found.
                    this.PrintInReverseOrder = reader.ReadBoolAttribute(PrintInReverseOrderAttribute, true).GetValueOrDefault();
                    this.PageOrientationVisibility = reader.ReadBoolAttribute(PageOrientationVisibilityAttribute, true).GetValueOrDefault();
                    this.PortraitPageOrientation = reader.ReadBoolAttribute(PortraitPageOrientationAttribute, true).GetValueOrDefault();
                    this.LandscapePageOrientation = reader.ReadBoolAttribute(LandscapePageOrientationAttribute, true).GetValueOrDefault();
                    this.CurrentPaper = reader.ReadStringAttribute(CurrentPaperAttribute);
                    this.PaperWidthInMms = reader.ReadDoubleAttribute(PaperWidthInMmsAttribute).GetValueOrDefault();
                    this.PaperHeightInMms = reader.ReadDoubleAttribute(PaperHeightInMmsAttribute).GetValueOrDefault();
                    this.SceneHorizontalOffset = reader.ReadDoubleAttribute(SceneHorizontalOffsetAttribute).GetValueOrDefault();
                    this.SceneVerticalOffset = reader.ReadDoubleAttribute(SceneVerticalOffsetAttribute).GetValueOrDefault();
                    this.DetectHardMargins = reader.ReadBoolAttribute(DetectHardMarginsAttribute).GetValueOrDefault();
                    this.LeftPageMargin = reader.ReadDoubleAttribute(LeftPageMarginAttribute).GetValueOrDefault();
                    this.RightPageMargin = reader.ReadDoubleAttribute(RightPageMarginAttribute).GetValueOrDefault();
                    this.TopPageMargin = reader.ReadDoubleAttribute(TopPageMarginAttribute).GetValueOrDefault();
                    this.BottomPageMargin = reader.ReadDoubleAttribute(BottomPageMarginAttribute).GetValueOrDefault();
                    this.MarkPageNumbers = reader.ReadBoolAttribute(MarkPageNumbersAttribute).GetValueOrDefault();
                    // An empty or missing value gives the enum's default. Any other text must be
                    // an exact member name, because Enum.Parse is case-sensitive here and throws
                    // ArgumentException on an unknown name. Renaming a member therefore breaks
                    // loading documents that use the old name.
                    var mrkPgNrFrmt = reader.ReadStringAttribute(PageNumberFormatAttribute, true);
                    // Properties are set one by one, so a throw here leaves a half-updated model:
                    // the values assigned above are new, and PageNumberLocation and IsSelected
                    // keep their old ones. The exception also stops PrintTemplatesService.ReadXml,
                    // which has already cleared its set and then holds only the templates read
                    // before this one.
                    this.PageNumberFormat = string.IsNullOrEmpty(mrkPgNrFrmt) ? default(PageNumberFormats) : (PageNumberFormats)Enum.Parse(typeof(PageNumberFormats), mrkPgNrFrmt);
                    var mrkPgNrLctn = reader.ReadStringAttribute(PageNumberLocationAttribute, true);
                    this.PageNumberLocation = string.IsNullOrEmpty(mrkPgNrLctn) ? default(PageNumberLocations) : (PageNumberLocations)Enum.Parse(typeof(PageNumberLocations), mrkPgNrLctn);
                    this.IsSelected = reader.ReadBoolAttribute(IsSelectedAttribute).GetValueOrDefault();
                }, null);
        }

        /// <summary>
        /// Writes one self-contained element with attributes only. PrintTemplatesService.WriteXml
        /// calls this once per stored model, inside its own wrapper elements.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            // The element is named with XmlTag, the same constant the service's read loop compares
            // LocalName against. A model written here is therefore picked up again on load.
            writer.WriteXmlTag(XmlTag, () =>
            {
                // The Guid uses its default hyphenated format.
                writer.WriteAttributeString(IdAttribute, this.Id.ToString());
                // XmlWriter writes a null value as an empty attribute value, so a null Name is not
                // kept as null in the document. The same holds for CurrentPrinter, PageRangeStr
                // and CurrentPaper below.
                writer.WriteAttributeString(NameAttribute, this.Name);
                // Invariant culture keeps '.' as the decimal separator, so the document does not
                // depend on the machine's culture. Every double below is written the same way.
                writer.WriteAttributeString(ScaleAttribute, this.Scale.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(CurrentPrinterAttribute, this.CurrentPrinter);
                writer.WriteAttributeString(PageRangeStrAttribute, this.PageRangeStr);
                // A null CopyCount is written as an empty value.
                writer.WriteAttributeString(CopyCountAttribute, this.CopyCount.ToString());
                // bool.ToString writes "True" or "False".
                writer.WriteAttributeString(PrintInReverseOrderAttribute, this.PrintInReverseOrder.ToString());

                writer.WriteAttributeString(PageOrientationVisibilityAttribute, this.PageOrientationVisibility.ToString());
                writer.WriteAttributeString(PortraitPageOrientationAttribute, this.PortraitPageOrientation.ToString());
                writer.WriteAttributeString(LandscapePageOrientationAttribute, this.LandscapePageOrientation.ToString());
                writer.WriteAttributeString(CurrentPaperAttribute, this.CurrentPaper);
                // Paper size, offsets and margins all use invariant culture. For example, a width
                // of 210.5 is written as "210.5" on any machine.
                writer.WriteAttributeString(PaperWidthInMmsAttribute, this.PaperWidthInMms.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(PaperHeightInMmsAttribute, this.PaperHeightInMms.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(SceneHorizontalOffsetAttribute, this.SceneHorizontalOffset.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(SceneVerticalOffsetAttribute, this.SceneVerticalOffset.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(DetectHardMarginsAttribute, this.DetectHardMargins.ToString());
                writer.WriteAttributeString(LeftPageMarginAttribute, this.LeftPageMargin.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(RightPageMarginAttribute, this.RightPageMargin.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(TopPageMarginAttribute, this.TopPageMargin.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(BottomPageMarginAttribute, this.BottomPageMargin.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(MarkPageNumbersAttribute, this.MarkPageNumbers.ToString());
                // Enums are written by member name, which is what ReadXml parses back.
                writer.WriteAttributeString(PageNumberFormatAttribute, this.PageNumberFormat.ToString());
                // An enum value that has no named member is written as its number, for example
                // "7". Enum.Parse in ReadXml accepts such a digit string and gives back the same
                // value.
                writer.WriteAttributeString(PageNumberLocationAttribute, this.PageNumberLocation.ToString());
                // The flag is saved per template, so a document can carry more than one template
                // marked selected. Loading does not change that, because only SetSelectedTemplate
                // clears the other flags.
                writer.WriteAttributeString(IsSelectedAttribute, this.IsSelected.ToString());
            });
        }

        #endregion
    }
}
