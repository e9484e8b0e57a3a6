/*
 * Builds the print preview from a drawing of the scheme. Every settings setter writes into one
 * PrintTemplateModel and, through Changed, lays the scaled drawing out again as a grid of page
 * drawings; the preview shows these and Print sends them to a print queue. The constructor either
 * applies the template marked selected or fills defaults and loads the default printer's papers.
 * Paper sizes depend on the printer, so changing the printer or applying a template reloads them
 * and may pick another paper. Templates are kept through PrintTemplatesService as copies separate
 * from the current settings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Printing;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PrintEngine
{
    /// <summary>
    /// Print preview: lays the scheme out on sheets of the chosen paper at the chosen scale, shows
    /// the sheets and prints the chosen ones; the settings can be kept as print templates.
    /// </summary>
    public class PrintPreviewFormVM : NotifyObject
    {
        /// <summary>
        /// Each zoom in multiplies by 1.25 and each zoom out divides by it; from 0.5, one step in
        /// gives 0.625.
        /// </summary>
        private const double ZoomStep = 1.25;

        private readonly DrawingVisual _visual;
        private readonly string _jobName;
        /// <summary>
        /// Area of the drawing to print; PageDrawing shifts the scheme by its top-left corner so
        /// the scheme starts at the printable corner.
        /// </summary>
        private readonly Rect _bounds;
        /// <summary>
        /// The current settings, in the form a template keeps them.
        /// </summary>
        private readonly PrintTemplateModel _settings = new PrintTemplateModel();
        private IList<PaperSizeVM> _paperSizes = new List<PaperSizeVM>();
        /// <summary>
        /// Rebuilt by LayOutPages; Pages, PageCount, the print command's check and Print all read
        /// it.
        /// </summary>
        private List<Drawing> _pages = new List<Drawing>();
        /// <summary>
        /// Page size in screen pixels with orientation applied; set by LayOutPages and reused by
        /// PageDrawing and Print.
        /// </summary>
        private Size _pageSize;
        /// <summary>
        /// Preview zoom only: it is not kept in the settings and affects neither layout nor
        /// printing.
        /// </summary>
        private double _zoom = 0.5;
        private PrintTemplateModel _selectedTemplate;
        private string _templateName = "";

        public PrintPreviewFormVM(DrawingVisual visual, string jobName)
        {
            _visual = visual ?? throw new ArgumentNullException(nameof(visual));
            _jobName = jobName ?? throw new ArgumentNullException(nameof(jobName));
            // Rect.Empty has infinite coordinates, so an empty drawing is replaced by a zero rect
            // at the origin and the layout gives a single page.
            _bounds = visual.ContentBounds.IsEmpty ? new Rect() : visual.ContentBounds;
            // Texts is filled first because the page-number items below are built from it.
            Texts = PrintPreviewFormText.Texts();
            Printers = PrintUtility.Printers().Select(q => q.FullName).ToList();
            // Sample labels for each page-number format, shown for page 1 with N as the count; for
            // example "Page 1 of N" in English.
            PageNumberFormatItems = new Dictionary<PageNumberFormats, string>
            {
                { PageNumberFormats.Number, "1" },
                { PageNumberFormats.NumberOfCount, "1/N" },
                { PageNumberFormats.PageNumber, string.Format(Texts["PageN"], 1) },
                { PageNumberFormats.PageNumberOfCount, string.Format(Texts["PageNOfM"], 1, "N") },
            };
            // Labels for every PageNumberLocations member, looked up by the member's name. A
            // member without a text item of the same name throws KeyNotFoundException here.
            PageNumberLocationItems = Enum.GetValues(typeof(PageNumberLocations)).Cast<PageNumberLocations>()
                .ToDictionary(l => l, l => Texts[l.ToString()]);

            // Zoom's setter clamps the result, so repeated steps stop at 0.05 and 8.
            ZoomInCommand = new RelayCommand(o => Zoom *= ZoomStep);
            ZoomOutCommand = new RelayCommand(o => Zoom /= ZoomStep);
            // Printing is allowed only while the layout produced at least one page; LayOutPages
            // refreshes this check after each rebuild.
            PrintCommand = new RelayCommand(o => _pages.Count > 0, o => Print());
            SaveTemplateCommand = new RelayCommand(o => CanSaveTemplate(), o => SaveTemplate());
            DeleteTemplateCommand = new RelayCommand(o => SelectedTemplate != null, o => DeleteTemplate());

            // A template marked as selected wins over the defaults. Its setter applies its
            // settings, loads papers and lays out the pages, so the constructor returns.
            var selected = PrintTemplatesService.Default.Templates.FirstOrDefault(t => t.IsSelected);
            if (selected != null)
            {
                SelectedTemplate = selected;
                return;
            }
            // Defaults without a template: 100% scale, one copy, portrait orientation, 10 mm
            // margins and the default printer. LoadPaperSizes then picks a paper and lays out the
            // pages.
            _settings.Scale = 1;
            _settings.CopyCount = 1;
            _settings.PortraitPageOrientation = true;
            _settings.PageOrientationVisibility = true;
            _settings.LeftPageMargin = _settings.TopPageMargin = _settings.RightPageMargin = _settings.BottomPageMargin = 10;
            _settings.CurrentPrinter = DefaultPrinter();
            LoadPaperSizes();
        }

        #region Settings
        public Dictionary<string, string> Texts { get; }

        public IList<string> Printers { get; }

        public string CurrentPrinter
        {
            get { return _settings.CurrentPrinter; }
            // A new printer has its own paper list, so papers are reloaded; this also lays the
            // pages out again and notifies CurrentPrinter.
            set
            {
                _settings.CurrentPrinter = value;
                LoadPaperSizes();
            }
        }

        public IList<PaperSizeVM> PaperSizes
        {
            get { return _paperSizes; }
            private set { SetProperty(ref _paperSizes, value); }
        }

        public PaperSizeVM SelectedPaperSize
        {
            // Found by paper name in the current list, so it is null when the printer has no paper
            // of the stored name.
            get { return PaperSizes.FirstOrDefault(p => p.PaperNameString == _settings.CurrentPaper); }
            set
            {
                // Null is ignored, so the stored paper survives a cleared selection.
                if (value == null)
                {
                    return;
                }
                _settings.CurrentPaper = value.PaperNameString;
                // The paper's width and height are stored through FromPrinterPixelsToMms, and
                // LayOutPages turns them back with FromMmToScreenPixels.
                _settings.PaperWidthInMms = Conversions.FromPrinterPixelsToMms(value.PaperSize.Width);
                _settings.PaperHeightInMms = Conversions.FromPrinterPixelsToMms(value.PaperSize.Height);
                Changed();
            }
        }

        public bool PageOrientationVisibility => _settings.PageOrientationVisibility;

        public bool PortraitPageOrientation
        {
            get { return _settings.PortraitPageOrientation; }
            // Both orientation flags are kept, one the negation of the other. Changed notifies
            // only PortraitPageOrientation, so LandscapePageOrientation is notified separately.
            set
            {
                _settings.PortraitPageOrientation = value;
                _settings.LandscapePageOrientation = !value;
                Changed();
                OnPropertyChanged(nameof(LandscapePageOrientation));
            }
        }

        public bool LandscapePageOrientation
        {
            get { return _settings.LandscapePageOrientation; }
            // Goes through the portrait setter so the two flags stay consistent.
            set { PortraitPageOrientation = !value; }
        }

        public IList<string> ScaleItems { get; } = new[] { "10", "25", "50", "75", "100", "150", "200", "400" };

        /// <summary>
        /// The scale in per cent of the scheme's own size; text that is no positive number is ignored.
        /// </summary>
        public string ScaleText
        {
            // Scale 1 shows as "100" and 1.5 as "150", in the current culture.
            get { return Math.Round(_settings.Scale * 100, 2).ToString(CultureInfo.CurrentCulture); }
            set
            {
                // Spaces and a trailing % are stripped, so "75 %" gives 0.75. Zero, a negative
                // number or unreadable text keeps the old scale, while Changed still runs,
                // notifying ScaleText and laying out again.
                if (double.TryParse((value ?? "").Trim().TrimEnd('%'), NumberStyles.Float, CultureInfo.CurrentCulture, out var percent) && percent > 0)
                {
                    _settings.Scale = percent / 100;
                }
                Changed();
            }
        }

        /// <summary>
        /// Margins are in millimetres, and each change lays the pages out again.
        /// </summary>
        public double LeftPageMargin
        {
            get { return _settings.LeftPageMargin; }
            set { _settings.LeftPageMargin = value; Changed(); }
        }

        public double TopPageMargin
        {
            get { return _settings.TopPageMargin; }
            set { _settings.TopPageMargin = value; Changed(); }
        }

        public double RightPageMargin
        {
            get { return _settings.RightPageMargin; }
            set { _settings.RightPageMargin = value; Changed(); }
        }

        public double BottomPageMargin
        {
            get { return _settings.BottomPageMargin; }
            set { _settings.BottomPageMargin = value; Changed(); }
        }

        /// <summary>
        /// When set, the margins are those the printer can't print on.
        /// </summary>
        public bool DetectHardMargins
        {
            // Turning this on overwrites the four margins with the printer's hard margins; turning
            // it off keeps those values as ordinary margins.
            get { return _settings.DetectHardMargins; }
            set
            {
                _settings.DetectHardMargins = value;
                SetHardMargins();
                Changed();
            }
        }

        /// <summary>
        /// Offsets in millimetres shift the scheme right and down inside the printable area, and
        /// they widen the page grid by the same amount.
        /// </summary>
        public double SceneHorizontalOffset
        {
            get { return _settings.SceneHorizontalOffset; }
            set { _settings.SceneHorizontalOffset = value; Changed(); }
        }

        public double SceneVerticalOffset
        {
            get { return _settings.SceneVerticalOffset; }
            set { _settings.SceneVerticalOffset = value; Changed(); }
        }

        /// <summary>
        /// The page range, copy count and reverse order only matter when printing, so their setters
        /// notify without laying out.
        /// </summary>
        public string PageRangeStr
        {
            get { return _settings.PageRangeStr; }
            set { _settings.PageRangeStr = value; OnPropertyChanged(); }
        }

        public int? CopyCount
        {
            get { return _settings.CopyCount; }
            set { _settings.CopyCount = value; OnPropertyChanged(); }
        }

        public bool PrintInReverseOrder
        {
            get { return _settings.PrintInReverseOrder; }
            set { _settings.PrintInReverseOrder = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Page numbers are drawn into the page drawings, so toggling them lays out again.
        /// </summary>
        public bool MarkPageNumbers
        {
            get { return _settings.MarkPageNumbers; }
            set { _settings.MarkPageNumbers = value; Changed(); }
        }

        public Dictionary<PageNumberFormats, string> PageNumberFormatItems { get; }

        public PageNumberFormats PageNumberFormat
        {
            get { return _settings.PageNumberFormat; }
            set { _settings.PageNumberFormat = value; Changed(); }
        }

        public Dictionary<PageNumberLocations, string> PageNumberLocationItems { get; }

        public PageNumberLocations PageNumberLocation
        {
            get { return _settings.PageNumberLocation; }
            set { _settings.PageNumberLocation = value; Changed(); }
        }
        #endregion

        #region Preview
        /// <summary>
        /// The sheets, row by row from the top left.
        /// </summary>
        public IList<DrawingImage> Pages => _pages.Select(p => new DrawingImage(p)).ToList();

        public int PageCount => _pages.Count;

        public double Zoom
        {
            get { return _zoom; }
            // Clamped to 0.05–8; for example, zooming in from 8 gives 10, which is stored as 8.
            set { SetProperty(ref _zoom, Math.Max(0.05, Math.Min(value, 8))); }
        }

        public RelayCommand ZoomInCommand { get; }

        public RelayCommand ZoomOutCommand { get; }

        public RelayCommand PrintCommand { get; }
        #endregion

        #region Templates
        /// <summary>
        /// The service's own list, so changes there appear here once Templates is notified.
        /// </summary>
        public List<PrintTemplateModel> Templates => PrintTemplatesService.Default.Templates;

        /// <summary>
        /// Choosing a template applies its settings.
        /// </summary>
        public PrintTemplateModel SelectedTemplate
        {
            get { return _selectedTemplate; }
            set
            {
                // Nothing is applied when SetProperty reports no change or when the selection is
                // cleared; the current settings then stay.
                if (!SetProperty(ref _selectedTemplate, value) || value == null)
                {
                    return;
                }
                // The settings are copied through the template's string form, so _settings stays a
                // separate object and later edits don't change the template.
                _settings.TryToReadFromString(value.WriteToString());
                PrintTemplatesService.Default.SetSelectedTemplate(value.Id);
                TemplateName = value.Name;
                LoadPaperSizes();
                // An empty property name tells bindings that every property changed, which
                // refreshes all settings at once.
                OnPropertyChanged(string.Empty);
            }
        }

        public string TemplateName
        {
            get { return _templateName; }
            set { SetProperty(ref _templateName, value); }
        }

        public RelayCommand SaveTemplateCommand { get; }

        public RelayCommand DeleteTemplateCommand { get; }

        /// <summary>
        /// A template keeps a name, printer, paper and page range: a saved template without them
        /// could not be read back.
        /// </summary>
        private bool CanSaveTemplate()
        {
            return !string.IsNullOrWhiteSpace(TemplateName) && !string.IsNullOrEmpty(CurrentPrinter)
                && !string.IsNullOrEmpty(_settings.CurrentPaper) && !string.IsNullOrEmpty(PageRangeStr);
        }

        /// <summary>
        /// Saving under the name of a template replaces it; another name adds a template.
        /// </summary>
        private void SaveTemplate()
        {
            // Names are compared after trimming, so " A " replaces a template named "A".
            var name = TemplateName.Trim();
            var existing = Templates.FirstOrDefault(t => t.Name == name);
            // Reusing the existing id makes SaveTemplate overwrite that template, while a new name
            // gets a new id.
            _settings.Id = existing?.Id ?? Guid.NewGuid();
            _settings.Name = name;
            // The stored template is a copy made through the string form, so further edits to
            // _settings don't reach it.
            var template = new PrintTemplateModel();
            template.TryToReadFromString(_settings.WriteToString());
            if (existing != null)
            {
                PrintTemplatesService.Default.SaveTemplate(template);
            }
            else
            {
                PrintTemplatesService.Default.AddTemplate(template);
            }
            // Set through the field, not the property, so the settings are not read back from the
            // copy just made.
            _selectedTemplate = template;
            PrintTemplatesService.Default.SetSelectedTemplate(template.Id);
            OnPropertyChanged(nameof(Templates));
            OnPropertyChanged(nameof(SelectedTemplate));
        }

        /// <summary>
        /// Runs only with a template selected, as the command's check requires; the current
        /// settings stay as they were.
        /// </summary>
        private void DeleteTemplate()
        {
            PrintTemplatesService.Default.DeleteTemplate(SelectedTemplate.Id);
            _selectedTemplate = null;
            OnPropertyChanged(nameof(Templates));
            OnPropertyChanged(nameof(SelectedTemplate));
        }
        #endregion

        #region Private methods
        /// <summary>
        /// A PrintQueueException gives an empty name, which LoadPaperSizes turns into an empty
        /// paper list.
        /// </summary>
        private static string DefaultPrinter()
        {
            try
            {
                return LocalPrintServer.GetDefaultPrintQueue().FullName;
            }
            catch (PrintQueueException)
            {
                return "";
            }
        }

        private void LoadPaperSizes()
        {
            var printer = _settings.CurrentPrinter ?? "";
            // An empty printer name gives an empty list without asking PrintUtility.
            PaperSizes = printer == "" ? new List<PaperSizeVM>() : PrintUtility.PaperSizes(printer).Select(p => new PaperSizeVM(p)).ToList();
            // The stored paper is kept when the printer lists one of the same name, along with its
            // stored sizes; another paper is chosen only when it is missing.
            if (SelectedPaperSize == null && PaperSizes.Count > 0)
            {
                // A4, if the printer has it, for a paper the printer doesn't know.
                SelectedPaperSize = PaperSizes.FirstOrDefault(p => p.PaperSize.Kind == System.Drawing.Printing.PaperKind.A4) ?? PaperSizes[0];
            }
            // Hard margins depend on the printer, so they are read again for it.
            if (_settings.DetectHardMargins)
            {
                SetHardMargins();
            }
            // Notifies CurrentPrinter and lays the pages out with the chosen paper.
            Changed(nameof(CurrentPrinter));
            OnPropertyChanged(nameof(SelectedPaperSize));
        }

        /// <summary>
        /// Margins are written to _settings directly rather than through their setters, so the
        /// caller's single Changed does one layout instead of four.
        /// </summary>
        private void SetHardMargins()
        {
            if (!_settings.DetectHardMargins)
            {
                return;
            }
            var margins = PrintUtility.PageHardMargins(_settings.CurrentPrinter ?? "");
            _settings.LeftPageMargin = Conversions.FromPrinterPixelsToMms(margins.Left);
            _settings.TopPageMargin = Conversions.FromPrinterPixelsToMms(margins.Top);
            _settings.RightPageMargin = Conversions.FromPrinterPixelsToMms(margins.Right);
            _settings.BottomPageMargin = Conversions.FromPrinterPixelsToMms(margins.Bottom);
            OnPropertyChanged(nameof(LeftPageMargin));
            OnPropertyChanged(nameof(TopPageMargin));
            OnPropertyChanged(nameof(RightPageMargin));
            OnPropertyChanged(nameof(BottomPageMargin));
        }

        /// <summary>
        /// Every setter that affects the layout ends here; with no argument, CallerMemberName makes
        /// it notify the calling property.
        /// </summary>
        private void Changed([CallerMemberName] string propertyName = null)
        {
            OnPropertyChanged(propertyName);
            LayOutPages();
        }

        /// <summary>
        /// Cuts the scaled scheme into sheets of the paper's printable area. A page range that took
        /// all the sheets keeps taking all of them.
        /// </summary>
        private void LayOutPages()
        {
            // The page count before this layout, used to tell whether the range still covers every
            // page.
            var oldCount = _pages.Count;
            var width = Conversions.FromMmToScreenPixels(_settings.PaperWidthInMms);
            var height = Conversions.FromMmToScreenPixels(_settings.PaperHeightInMms);
            // Landscape swaps paper width and height; for example, a 210×297 mm paper gives a page
            // 297 mm wide.
            _pageSize = _settings.LandscapePageOrientation ? new Size(height, width) : new Size(width, height);
            // The printable area is the page minus its margins, in screen pixels.
            var printable = new Rect(
                new Point(Conversions.FromMmToScreenPixels(_settings.LeftPageMargin), Conversions.FromMmToScreenPixels(_settings.TopPageMargin)),
                new Point(_pageSize.Width - Conversions.FromMmToScreenPixels(_settings.RightPageMargin), _pageSize.Height - Conversions.FromMmToScreenPixels(_settings.BottomPageMargin)));
            _pages = new List<Drawing>();
            // A non-positive page, printable area or scale gives no pages, which also keeps
            // printing disabled.
            if (_pageSize.Width > 0 && _pageSize.Height > 0 && printable.Width > 0 && printable.Height > 0 && _settings.Scale > 0)
            {
                var offset = new Vector(Conversions.FromMmToScreenPixels(_settings.SceneHorizontalOffset), Conversions.FromMmToScreenPixels(_settings.SceneVerticalOffset));
                // Columns cover the scaled width plus the offset. For example, a width of 1000 at
                // scale 0.5 with no offset over a printable width of 300 gives ceil(500/300) = 2.
                // There is at least one column even for an empty scheme.
                var columns = Math.Max(1, (int)Math.Ceiling((_bounds.Width * _settings.Scale + offset.X) / printable.Width));
                var rows = Math.Max(1, (int)Math.Ceiling((_bounds.Height * _settings.Scale + offset.Y) / printable.Height));
                for (var row = 0; row < rows; row++)
                {
                    for (var column = 0; column < columns; column++)
                    {
                        // Each sheet shows the scheme shifted left and up by its column and row.
                        // Pages are numbered from 1, row by row, out of columns × rows.
                        _pages.Add(PageDrawing(printable, offset - new Vector(column * printable.Width, row * printable.Height), _pages.Count + 1, columns * rows));
                    }
                }
            }
            // An empty range, or one equal to "1-" plus the old count, is treated as all pages and
            // moved to the new count. For example, "1-4" becomes "1-6" when six sheets now result,
            // while "1-3,5" stays.
            if (string.IsNullOrEmpty(PageRangeStr) || PageRangeStr == "1-" + oldCount)
            {
                PageRangeStr = "1-" + _pages.Count;
            }
            OnPropertyChanged(nameof(Pages));
            OnPropertyChanged(nameof(PageCount));
            // The print command is re-evaluated, because its check reads the page count.
            PrintCommand?.RefreshCanExecute();
        }

        private Drawing PageDrawing(Rect printable, Vector offset, int number, int count)
        {
            // Each page is its own DrawingGroup of the full page size, so preview and print show
            // the same sheet.
            var page = new DrawingGroup();
            using (var dc = page.Open())
            {
                dc.DrawRectangle(Brushes.White, null, new Rect(_pageSize));
                // The transforms apply innermost first. The scheme is moved so the top-left of its
                // bounds sits at zero, then scaled, then placed at the printable corner plus the
                // sheet's offset, and clipped to the printable area.
                dc.PushClip(new RectangleGeometry(printable));
                dc.PushTransform(new TranslateTransform(printable.X + offset.X, printable.Y + offset.Y));
                dc.PushTransform(new ScaleTransform(_settings.Scale, _settings.Scale));
                dc.PushTransform(new TranslateTransform(-_bounds.X, -_bounds.Y));
                dc.DrawDrawing(_visual.Drawing);
                // The four pops undo the clip and the three transforms before the page number is
                // drawn, so the number is neither scaled nor clipped.
                dc.Pop();
                dc.Pop();
                dc.Pop();
                dc.Pop();
                if (_settings.MarkPageNumbers)
                {
                    DrawPageNumber(dc, printable, number, count);
                }
            }
            return page;
        }

        /// <summary>
        /// The number is drawn in 12-unit black Arial inside the printable area. The default branch
        /// covers the plain Number format, written in invariant digits.
        /// </summary>
        private void DrawPageNumber(DrawingContext dc, Rect printable, int number, int count)
        {
            string text;
            switch (_settings.PageNumberFormat)
            {
                case PageNumberFormats.NumberOfCount:
                    text = number + "/" + count;
                    break;
                case PageNumberFormats.PageNumber:
                    text = string.Format(Texts["PageN"], number);
                    break;
                case PageNumberFormats.PageNumberOfCount:
                    text = string.Format(Texts["PageNOfM"], number, count);
                    break;
                default:
                    text = number.ToString(CultureInfo.InvariantCulture);
                    break;
            }
            var formattedText = new FormattedText(text, CultureInfo.CurrentUICulture, FlowDirection.LeftToRight, new Typeface("Arial"), 12, Brushes.Black, 1.0);
            var location = _settings.PageNumberLocation;
            var top = location == PageNumberLocations.TopLeft || location == PageNumberLocations.TopCenter || location == PageNumberLocations.TopRight;
            // The text is left-aligned, centred or right-aligned by the location's column. Bottom
            // placements subtract the text height so the text stays inside the area.
            var x = location == PageNumberLocations.TopLeft || location == PageNumberLocations.BottomLeft ? printable.Left
                : location == PageNumberLocations.TopCenter || location == PageNumberLocations.BottomCenter ? printable.Left + (printable.Width - formattedText.Width) / 2
                : printable.Right - formattedText.Width;
            dc.DrawText(formattedText, new Point(x, top ? printable.Top : printable.Bottom - formattedText.Height));
        }

        /// <summary>
        /// Prints the sheets of the page range on the current printer, in reverse order if asked.
        /// </summary>
        private void Print()
        {
            // A printer that is no longer among PrintUtility's printers prints nothing.
            var queue = PrintUtility.Printers().FirstOrDefault(q => q.FullName == CurrentPrinter);
            if (queue == null)
            {
                return;
            }
            // The range is read against the page count. Each printed sheet is wrapped in a fixed
            // page of the page size, in the order NextPrintedPageIndex gives for the reverse-order
            // flag.
            var range = PageRange.Parse(PageRangeStr ?? "", _pages.Count);
            var document = new FixedDocument();
            document.DocumentPaginator.PageSize = _pageSize;
            for (var i = 0; i < range.PrintedPageCount; i++)
            {
                var page = new FixedPage { Width = _pageSize.Width, Height = _pageSize.Height };
                page.Children.Add(new System.Windows.Controls.Image { Source = new DrawingImage(_pages[range.NextPrintedPageIndex(i, PrintInReverseOrder)]), Width = _pageSize.Width, Height = _pageSize.Height });
                var content = new PageContent();
                ((IAddChild)content).AddChild(page);
                document.Pages.Add(content);
            }

            // The ticket starts from the queue's defaults, and an empty copy count falls back to
            // 1.
            var ticket = queue.DefaultPrintTicket;
            ticket.CopyCount = CopyCount ?? 1;
            ticket.PageOrientation = LandscapePageOrientation ? PageOrientation.Landscape : PageOrientation.Portrait;
            // The media size is always given in portrait dimensions, and the orientation is set
            // separately.
            ticket.PageMediaSize = new PageMediaSize(Conversions.FromMmToScreenPixels(_settings.PaperWidthInMms), Conversions.FromMmToScreenPixels(_settings.PaperHeightInMms));
            var dialog = new PrintDialog { PrintQueue = queue, PrintTicket = ticket };
            // PrintDocument sends the document straight to the queue under the job name without
            // showing the dialog.
            dialog.PrintDocument(document.DocumentPaginator, _jobName);
        }
        #endregion
    }
}
