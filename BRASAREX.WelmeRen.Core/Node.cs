/*
 * Models one placed plan object, with a template, reference marks, custom fields and a linked
 * document. Setting ItemCode loads the template, and rendering, perimeter, visibility and hit
 * tests all defer to it. Location and RotationAngle map points between node-local and scene
 * coordinates. Reference marks sit in _refMarks in scene coordinates and are serialized relative
 * to the node through RefMarksText. For item codes 1001 and 1006, precautions and routes are moved
 * lazily out of custom fields and can be merged from a pasted OperatingPartPosition. Linked
 * documents are exported and opened in the shell, and edited copies are imported back once the
 * editor process exits.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Services.Visual_Objects.Node.Precautions_List;
using BRASAREX.WelmeRen.Core.Services;
using NLog;
using Ninject;

namespace BRASAREX.WelmeRen.Core
{
	public class Node : VisualObject, INode
	{
        #region Constants

        /// <summary>
        /// Custom field keys. UpdateTimeField holds the document update stamp that
        /// DocumentUpdateTime parses. PrecautionsListField and AccidentVgsv1Field hold legacy data
        /// that GetPrecautions and GetRoutes move into lists and then blank.
        /// </summary>
        public const string UpdateTimeField           = "PlanPosition.DocumentUpdateDateTime";
		public const string PrecautionsListField      = "PlanPosition.PrecautionsList";
		public const string AccidentVgsv1Field        = "PlanPosition.AccidentVgsv1";
		private const string AccidentPathsField       = "PlanPosition.AccidentPaths";
		public const double ZOrderIndexValue          = 5;

		#endregion

		public string PositionBorderColorField => "PlanPosition.BorderColor";
		public string PositionVentTypeField    => "PlanPosition.BorderCount";
		public string PositionNameField        => "PlanPosition.Name";
		public string PositionDescriptionField => "PlanPosition.Description";
		public string MainPositionIdField                 => "PlanPositionShadow.MainPositionId";
		private ILayerLevel _layerLevel;
		private Point       _location;
		private double _elevation;
		private RotationPoint _rotationPoint     = new RotationPoint();
		public INodeRefMark[] LastSelectedRefMarks { get; set; }
		private FieldCollection _customFields = new FieldCollection();
		private readonly INodePreRenderTemplate[] _preRenderTemplates;
		/// <summary>
		/// Pairs of (exported file path, DocumentId) opened for editing and not yet imported back;
		/// FileClosed removes an entry only after a successful import.
		/// </summary>
		private List<(string, string)> _openFiles = new List<(string, string)>();

		/// <summary>
		/// Flattens the ref marks of every given node and keeps only the selected ones, whichever
		/// node owns them.
		/// </summary>
		private INodeRefMark[] GetSelectedRefMarksFromAllNodes(IEnumerable<INode> nodes)
		{
			return nodes.SelectMany(node => node.RefMarks, (node, nodeRefMark) => new {node, nodeRefMark}).Where(a => a.nodeRefMark.IsSelected).Select(a => a.nodeRefMark).ToArray();
		}

		private double _x;
		private double _y;
		private bool _elevationIsInitialize;
		public List<PrecautionsData> Precautions { get; set; }
		public List<RouteSettings> Routes { get; set; }
		public bool ElevationIsInitialize
		{
			get => _elevationIsInitialize;
			set => _elevationIsInitialize = value;
		}

		private double _rotationAngle;

		/// <summary>
		/// ItemCode is assigned before the pre-render templates are chosen, so each IsApplicable
		/// call already sees this node's template and item code; the chosen templates are sorted by
		/// OrderIndex and stay fixed for the node's lifetime.
		/// </summary>
		public Node(int itemCode): base()
		{
			Id                     = Guid.NewGuid();
			LastSelectedRefMarks   = new INodeRefMark[0];
			ItemCode               = itemCode;
			_preRenderTemplates    = IoC.Default.GetAll<INodePreRenderTemplate>()
			                            .Where(t => t.IsApplicable(this))
			                            .OrderBy(t => t.OrderIndex)
			                            .ToArray();
			
			Routes = new List<RouteSettings>();
			Precautions = new List<PrecautionsData>();
			_elevationIsInitialize = false;
		}

		/// <summary>
		/// Lazy migration: the first call on a position with an empty list parses the XML stored in
		/// the custom field, then blanks that field so the data lives only in Precautions. A null
		/// parse result becomes an empty list. A non-empty list skips parsing entirely.
		/// </summary>
		public List<PrecautionsData> GetPrecautions()
		{
			if (IsPosition() && Precautions.Count <= 0)
			{
				string xmlPrecaution = CustomFields[PrecautionsListField] ?? string.Empty;
				Precautions = CustomPrecautionsXmlConvertor.GetPrecautionsListFromString(xmlPrecaution) ?? new List<PrecautionsData>();
				CustomFields[PrecautionsListField] = string.Empty;
			}
			return Precautions;
		}

		/// <summary>
		/// Same lazy migration for routes: a non-empty legacy field becomes a single route with an
		/// empty RescueParty, and the field is then blanked. If the field is empty, Routes stays as
		/// it was.
		/// </summary>
		public List<RouteSettings> GetRoutes()
		{
			if (IsPosition() && Routes.Count <= 0)
			{
				var oldAccidentRoute = CustomFields[AccidentVgsv1Field] ?? string.Empty;
				if (!string.IsNullOrEmpty(oldAccidentRoute))
					Routes = new List<RouteSettings> { new RouteSettings { RescueParty = "", Route = oldAccidentRoute } };
				CustomFields[AccidentVgsv1Field] = string.Empty;
			}
			return Routes;
		}

		/// <summary>
		/// The default colour is an ARGB integer stored as a decimal string in the options, and
		/// Colors.Red is used when the option is missing. Only item code 1001 may override it from
		/// its own border colour field. Every other node, and an emergency position with an empty
		/// field, gets the default.
		/// </summary>
		public Color GetPositionBorderColor()
		{
			string defaultBorderColor = IoC.Default.TryGet<IOptions>()?.LoadOption("Position.DefaultBorderColor");
			if (defaultBorderColor is null)
				defaultBorderColor = Colors.Red.ToArgb().ToString(CultureInfo.InvariantCulture);
			var defaultColor = ColorExtensions.FromArgb(int.Parse(defaultBorderColor));
			if (IsEmergencyPosition())
			{
				string curPositionBorderColor = CustomFields[PositionBorderColorField];
				if (!string.IsNullOrEmpty(curPositionBorderColor))
					return ColorExtensions.FromArgb(int.Parse(curPositionBorderColor));
			}
			return defaultColor;
		}

		/// <summary>
		/// The stored value is parsed as an integer: "2" gives Reversed, and any other number, such
		/// as "1", gives Regular. Non-emergency nodes and empty fields give Regular.
		/// </summary>
		public VentTypes GetPositionVentType()
		{
			if (IsEmergencyPosition())
			{
				string curPositionVentType = CustomFields[PositionVentTypeField];
				if (!string.IsNullOrEmpty(curPositionVentType))
					return int.Parse(curPositionVentType, CultureInfo.InvariantCulture) == 2
						       ? VentTypes.Reversed
						       : VentTypes.Regular;
			}
			return VentTypes.Regular;
		}

		/// <summary>
		/// Non-emergency nodes get an empty name; an emergency position whose name field reads null
		/// gets "1".
		/// </summary>
		public string GetPositionName()
		{
			if (!IsEmergencyPosition())
				return string.Empty;
			return CustomFields[PositionNameField] ?? "1";
		}

		public string GetPositionDescription()
		{
			if (!IsEmergencyPosition())
				return string.Empty;
			return CustomFields[PositionDescriptionField] ?? string.Empty;
		}

		public int ItemCode
		{
			get => _itemCode;
			set
			{
				_itemCode = value;
				RefreshTemplate();
			}
		}

		public string DocumentId { get; set; }

		public string DisplayName
		{
			get
			{
				if (Template is null)
					return string.Empty;
				return Template.NodeInfo();
			}
		}

		public ImageSource Icon
		{
			get
			{
				if (Template is null)
					return null;
				return Template.Icon;
			}
		}

		/// <summary>
		/// X and Y are derived from the new point and the current Elevation through
		/// IoC.Geolocation. Changing Elevation afterwards does not recompute them.
		/// </summary>
		public Point Location
		{
			get => _location;
			set
			{
				Y         = IoC.Geolocation.NorthEast(value, Elevation).Y;
				X         = IoC.Geolocation.NorthEast(value, Elevation).X;
				_location = value;
			}
		}

		public double Elevation
		{
			get => _elevation;
			set => _elevation = value;
		}

		public double X
		{
			get => _x;
			set => _x = value;
		}

		public double Y
		{
			get => _y;
			set => _y = value;
		}

		public string EmergencyReportFileName { get; set; }

		public Point SearchableLocation()
		{
			return _location;
		}

		public double SearchResultPriority => 2;

		public string SearchableText()
		{
			return Template.SearchableText();
		}

		/// <summary>
		/// With Ctrl held and at least one ref mark already selected on any selected node, the
		/// click toggles only the first of this node's ref marks within 6 units and keeps the
		/// result true. Otherwise the selection is cleared and the base class decides. The template
		/// may also report a change, which is ORed in before the node redraws.
		/// </summary>
		public override bool SetInnerSelection(Point location)
		{
			bool selectionHasChanged = true;
			var  controlIsPressed    = IoC.Navigator.ControlIsPressed;
			var  selectedNodes       = IoC.Scene.SelectedObjects.OfType<INode>().ToArray();
			var  selectedRefMarks    = GetSelectedRefMarksFromAllNodes(selectedNodes);
			if (controlIsPressed.HasValue && controlIsPressed.Value && selectedRefMarks.Length > 0)
			{
				for (int i = 0; i < _refMarks.Count; i++)
				{
					var refMark = _refMarks[i];
					if (refMark.Location.DistanceIsLessThan(location, 6))
					{
						refMark.IsSelected = !refMark.IsSelected;
						break;
					}
				}
			}
			else
			{
				ClearInnerSelection();
				selectionHasChanged = base.SetInnerSelection(location);
			}

			if (Template != null)
				selectionHasChanged |= Template.SetInnerSelection(location);

			Render(forceRefresh: false);
			return selectionHasChanged;
		}

		protected override void ClearInnerSelection()
		{
			base.ClearInnerSelection();
			if (Template != null)
				Template.ClearInnerSelection();
		}

		#region ref. marks

		private readonly List<INodeRefMark> _refMarks = new List<INodeRefMark>();
		public           IEnumerable<INodeRefMark> RefMarks => _refMarks;

		/// <summary>
		/// Round-trips ref marks through text such as "10#0;-5#2.5": each pair is a point relative
		/// to the node, written with invariant culture and separated by ';'.
		/// </summary>
		public string RefMarksText
		{
			get => SaveRefMarks();
			set => PopulateRefMarks(value);
		}

		/// <summary>
		/// Reads the stored value with invariant culture and falls back to 0.2 mm converted to
		/// pixels when the field is empty. The setter ignores zero or negative input and stores the
		/// value after Conversions.RoundPixelsToMms with 3.
		/// </summary>
		public double RefMarkLineThickness
		{
			get
			{
				string refMarkLineThickness = CustomFields["Node.RefMarkLineThickness"];
				if (!string.IsNullOrEmpty(refMarkLineThickness))
					return double.Parse(refMarkLineThickness, CultureInfo.InvariantCulture);
				return Conversions.FromMmToPixel(0.2);
			}
			set
			{
				if (value <= 0)
					return;
				value = Conversions.RoundPixelsToMms(value, 3);
				CustomFields["Node.RefMarkLineThickness"] = value.ToString(CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// Replaces all ref marks. Null clears them, and a segment without a '#' is skipped. For
		/// example, with Location (100,50) and RotationAngle 90, the pair "10#0" becomes the scene
		/// point (100,60). A non-numeric coordinate makes double.Parse throw after earlier marks
		/// were already added.
		/// </summary>
		private void PopulateRefMarks(string valueStr)
		{
			_refMarks.Clear();

			if (valueStr is null)
				return;

			string[] refMarksPoints = valueStr.Split(';');

			foreach (string refMarksPoint in refMarksPoints)
			{
				string[] xy = refMarksPoint.Split('#');
				if (xy.Length <= 1)
					continue;
				var relativeLocation = new Point(
						double.Parse(xy[0], CultureInfo.InvariantCulture),
						double.Parse(xy[1], CultureInfo.InvariantCulture));

				_refMarks.Add(new NodeRefMark(this) { Location = AbsoluteLocation(relativeLocation) });
			}
		}

		/// <summary>
		/// Inverse of PopulateRefMarks: each scene location is turned back into node-relative
		/// coordinates so the text stays valid when the node is later moved or rotated.
		/// </summary>
		private string SaveRefMarks()
		{
			var valueStr = new StringBuilder();
			foreach (var refMark in _refMarks)
			{
				if (valueStr.Length != 0)
					valueStr.Append(';');

				Point relativeLocation = RelativeLocation(refMark.Location);
				valueStr.Append(relativeLocation.X.ToString(CultureInfo.InvariantCulture));
				valueStr.Append('#');
				valueStr.Append(relativeLocation.Y.ToString(CultureInfo.InvariantCulture));
			}

			return valueStr.ToString();
		}

		/// <summary>
		/// Only creates the mark and optionally puts it on the scene. It is not added to _refMarks;
		/// AddRefMarkToNode does that.
		/// </summary>
		public INodeRefMark AddRefMark(Point refMarkPoint, double elevation, bool addVisualObject = true)
		{
			var refMark = new NodeRefMark(this) { Location = refMarkPoint, Elevation = elevation };
			if (addVisualObject)
			{
				IoC.Scene.AddVisualObject(refMark);
			}

			return refMark;
		}

		/// <summary>
		/// Adding the same mark instance twice has no effect.
		/// </summary>
		public void AddRefMarkToNode(INodeRefMark newRefMark)
		{
			if (!_refMarks.Contains(newRefMark))
			{
				_refMarks.Add(newRefMark);
			}
		}

		/// <summary>
		/// An index outside _refMarks throws from the list indexer. The mark is redrawn only when
		/// refresh is true.
		/// </summary>
		public void SetRefMarkLocation(int refMarkIndex, Point refMarkPoint, bool refresh = false)
		{
			_refMarks[refMarkIndex].Location = refMarkPoint;
			if (refresh)
			    _refMarks[refMarkIndex].Render(true);
		}

		/// <summary>
		/// An out-of-range index is ignored. Otherwise the mark is removed from the scene first and
		/// then from this node.
		/// </summary>
		public void RemoveRefMark(int refMarkIndex)
		{
			if (refMarkIndex < 0 || refMarkIndex >= _refMarks.Count)
				return;

			var refMark = _refMarks.ElementAt(refMarkIndex);
			IoC.Scene.RemoveVisualObject(refMark);
			_refMarks.Remove(refMark);
		}

		public void RemoveRefMark(Guid guid)
		{
			if (guid == Guid.Empty) return;
			if (!_refMarks.Select(s => s.Id).Contains(guid)) return;
			var currentRefMark = _refMarks.FirstOrDefault(f => f.Id == guid);
			if (currentRefMark is null) return;
			IoC.Scene.RemoveVisualObject(currentRefMark);
			_refMarks.Remove(currentRefMark);
		}

		#endregion

		public double RotationAngle
		{
			get => _rotationAngle;
			set => _rotationAngle = value;
		}

		public FieldCollection CustomFields
		{
			get => _customFields;
			set => _customFields = value;
		}

		public ILayerLevel LayerLevel => _layerLevel;

		public ILayer Layer => LayerLevel?.Layer;

		public void SetLayerLevel(ILayerLevel layerLevel)
		{
			if (layerLevel is null)
				throw new ArgumentNullException(nameof(layerLevel));
			_layerLevel = layerLevel;
		}

		/// <summary>
		/// The exported file is opened with the shell's default program and deleted when that
		/// process exits. EnableRaisingEvents must be true for Exited to fire. When Process.Start
		/// returns null, no handler is attached and the exported file is left in place.
		/// </summary>
		public void OpenDocument()
		{
			if (!IoC.Shell.DataProvider.CanExportDocuments)
				return;
			if (string.IsNullOrEmpty(DocumentId))
				return;
			string fileName = IoC.Shell.DataProvider.ExportDocument(DocumentId, true);
			if (fileName != null)
			{
				Process myProcess = Process.Start(new ProcessStartInfo(fileName) { UseShellExecute = true });
				if (myProcess != null)
				{
					myProcess.Exited += (o, args) => ErrorHandler.TryExecuteFileAction(() =>
					{
						System.IO.File.Delete(fileName);
					});
					myProcess.EnableRaisingEvents = true;
				}
			}
		}

		/// <summary>
		/// The emergency positions that share this DocumentId are captured now, so FileClosed
		/// stamps exactly those nodes. The file is tracked in _openFiles before the process starts,
		/// so its import can be picked up by any later close.
		/// </summary>
		public void OpenDocumentForEditing(Action afterUpdateAction=null)
		{
			if (!IoC.Shell.DataProvider.CanExportDocuments)
				return;

			var fileName = IoC.Shell.DataProvider.ExportDocument(DocumentId, true);
			var positions =  IoC.Scene.Nodes().Where(item => item.IsEmergencyPosition() && string.Equals(item.DocumentId, DocumentId)).ToList();

			if (fileName != null && System.IO.File.Exists(fileName))
			{
				_openFiles.Add((fileName, DocumentId));
				var process = new Process {
						StartInfo = new ProcessStartInfo(fileName) { UseShellExecute = true }, EnableRaisingEvents = true
				};
				process.Exited +=(o, args) => ErrorHandler.TryExecuteFileAction(() => FileClosed(o as Process,positions, afterUpdateAction));
				process.Start();
			}
		}

		
		/// <summary>
		/// Uses the path from the exited process's StartInfo. If that file no longer exists,
		/// nothing is imported and afterUpdateAction is not called. After the imports, each
		/// captured position gets a "MM/dd/yyyy H:mm:ss" invariant-culture stamp, and errors from
		/// the change notification are swallowed. afterUpdateAction runs even when importing is not
		/// supported.
		/// </summary>
		private void FileClosed(Process process, List<INode> positions, Action afterUpdateAction = null)
		{
			string path = process?.StartInfo.FileName;

			if (string.IsNullOrEmpty(path) || !System.IO.File.Exists(path))
				return;

			if (IoC.Shell.DataProvider.CanImportDocuments)
			{
				try
				{
					// Every file still listed as open is imported, not just the one whose process
					// exited; a file another program still holds for writing is skipped and stays
					// listed, so it is tried again on a later close.
					foreach (var doc in _openFiles.ToList())
					{
						var tt = CheckIfFileIsBeingUsed(doc.Item1);
						if (!tt)
						{
							IoC.Shell.DataProvider.ImportDocument(doc.Item1, Document.DocumentTypes.DotNone, doc.Item2);
							_openFiles.Remove(doc);
						}
					}
				}
				catch (Exception)
				{ throw; }

				foreach (var position in positions)
				{
					position.CustomFields[UpdateTimeField] = DateTime.Now.ToString("MM/dd/yyyy H:mm:ss", CultureInfo.InvariantCulture);
					try
					{
						IoC.Scene.RaiseVisualObjectChanged(position);
					}
					catch (Exception)
					{}
				}
			}

			afterUpdateAction?.Invoke();
		}

		/// <summary>
		/// Метод проверяет, используется ли файл в данное время (открыт для редактирования)
		/// </summary>
		/// <param name="fileName">Путь к файлу</param>
		public bool CheckIfFileIsBeingUsed(string fileName)
		{
			try
			{
				// An exclusive write open fails while another handle is open. Any exception,
				// including a missing file or denied access, is reported as "in use".
				FileStream fileStream = File.Open(fileName, FileMode.Open, FileAccess.Write, FileShare.None);
				fileStream.Close();
			}
			catch (Exception)
			{
				return true;
			}

			return false;
		}


		/// <summary>
		/// Returns null when there is no linked document or no stamp. Both stamp formats written by
		/// this class parse with the invariant culture.
		/// </summary>
		public DateTime? DocumentUpdateTime()
		{
			if (string.IsNullOrEmpty(DocumentId))
			{
				return null;
			}

			string value = CustomFields[UpdateTimeField];
			if (string.IsNullOrEmpty(value))
			{
				return null;
			}

			return DateTime.Parse(value, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Writes DateTime.Now in the invariant culture's general format, for example "03/15/2024
		/// 14:05:09".
		/// </summary>
		public void SaveDocumentUpdateTime()
		{
			CustomFields[UpdateTimeField] = DateTime.Now.ToString(CultureInfo.InvariantCulture);
		}

		private int
			_itemCode; // идентификатор для определения способа отрисовки обьекта

		public INodeTemplate Template { get; private set; }

		public override double ZOrderIndex => Template?.ZOrderIndex ?? ZOrderIndexValue;

		/// <summary>
		/// Runs on every ItemCode assignment. Template.ParentNode is set so the template can reach
		/// this node.
		/// </summary>
		public void RefreshTemplate()
		{
			Template            = NodeTemplateService.Default.Template(_itemCode);
			Template.ParentNode = this;
		}

		#region Rendering / transformation

		/// <summary>
		/// The template perimeter is rotated about the node origin and then shifted by Location,
		/// giving the bounds in scene coordinates.
		/// </summary>
		public override Rect Perimeter()
		{
			if (Template is null)
				return new Rect();
			var perimeter = Template.Perimeter();
			perimeter = perimeter.Rotate(_rotationAngle, new Point());
			double left   = perimeter.Left;
			double right  = perimeter.Right;
			double top    = perimeter.Top;
			double bottom = perimeter.Bottom;
			perimeter         = new Rect(left, top, right - left, bottom - top);
			perimeter.Location += (Vector) Location;
			return perimeter;
		}

		/// <summary>
		/// Rotates a node-local point by RotationAngle about the origin, then adds Location. For
		/// example, (10,0) at 90 degrees with Location (100,50) gives (100,60).
		/// </summary>
		public Point AbsoluteLocation(Point relativeLocation)
		{
			var rotationTransform = new TransformGroup {
					Children = { new RotateTransform(RotationAngle) }
			};
			return Point.Add(rotationTransform.Transform(relativeLocation), (Vector) Location);
		}

		/// <summary>
		/// Exact inverse of AbsoluteLocation: subtracts Location first, then rotates by
		/// -RotationAngle. (100,60) returns to (10,0) in the example above.
		/// </summary>
		public Point RelativeLocation(Point absoluteLocation)
		{
			var rotationTransform = new TransformGroup {
					Children = { new RotateTransform(-RotationAngle) }
			};
			return rotationTransform.Transform(Point.Add(absoluteLocation, -(Vector) Location));
		}

		/// <summary>
		/// Rotates only. Vectors carry no position, so Location is not subtracted.
		/// </summary>
		public Vector RelativeVector(Vector absoluteVector)
		{
			var rotationTransform = new TransformGroup {
					Children = { new RotateTransform(-RotationAngle) }
			};
			return (Vector) rotationTransform.Transform((Point) absoluteVector);
		}
		
		/// <summary>
		/// Without a template, the node counts as a point at Location. Otherwise the template
		/// perimeter is offset by Location without rotation, unlike Perimeter. isFullyInside
		/// chooses containment over intersection.
		/// </summary>
		public override bool IsInside(Rect rect, bool isFullyInside = false)
		{
			var template = Template;
			if (template is null)
				return rect.Contains(Location);
			Rect perimeter = template.Perimeter();
			var nodeBounds = new Rect(Location + (Vector) perimeter.TopLeft, perimeter.Size);
			if (isFullyInside)
				return rect.Contains(nodeBounds);
			return rect.IntersectsWith(nodeBounds);
		}

		public override void DeselectRefMarks()
		{
			foreach (var refMark in RefMarks)
				refMark.IsSelected = false;
		}

		/// <summary>
		/// Selects the marks inside rect only when refMarksSelect is true; the result reports
		/// whether any mark was inside.
		/// </summary>
		public override bool IsRefMarksInside(Rect rect, bool refMarksSelect = false)
		{
			List<IVisualObject> insideRefMarks = GetRefMarksInside(rect);
			if (refMarksSelect)
				foreach (var refMark in insideRefMarks)
					refMark.IsSelected = true;

			return insideRefMarks?.Count > 0;
		}

		public override bool IsRefMarksExists()
		{
			return RefMarks.Any();
		}

		public override bool IsRefMarksSelected()
		{
			var refMarks = RefMarks;
			return (refMarks != null) && refMarks.Any(item => (item.IsSelected));
		}

		public override List<IVisualObject> GetRefMarksInside(Rect rect)
		{
			var insideRefMarks = new List<IVisualObject>();
			var refMarks       = RefMarks;

			if (refMarks != null)
			{
				foreach (var item in refMarks.ToList())
				{
					var absolutPoint = item.Location;
					if (rect.Contains(absolutPoint))
					{
						insideRefMarks.Add(item);
					}
				}
			}

			return insideRefMarks;
		}

		#endregion

		/// <summary>
		/// Removes each mark from the scene, iterating over a snapshot of _refMarks.
		/// </summary>
		public void ClearRefMarks()
		{
			foreach(var refMark in _refMarks.ToArray())
				IoC.Scene.RemoveVisualObject(refMark);
		}

		public override List<IVisualObject> GetRefMarks()
		{
			var refMarks = RefMarks;
			return refMarks?.Select(item => item as IVisualObject).ToList();
		}

		/// <summary>
		/// Item code 1001 marks an emergency position and 1006 its copy; IsPosition accepts either,
		/// and those nodes are handled differently by the precaution, route and copy logic.
		/// </summary>
		public bool IsEmergencyPosition()
		{
			return _itemCode == 1001;
		}

		public bool IsEmergencyCopyPosition()
		{
			return _itemCode == 1006;
		}
		public bool IsPosition()
		{
			return IsEmergencyPosition() || IsEmergencyCopyPosition();
		}

		public override bool IsPointInsideRefMarks(Point point)
		{
			return RefMarks?.Any(item => item.IsPointInsideRefMark(point)) ?? false;
		}

		/// <summary>
		/// Returns a node-local point. With centre drawing it is the perimeter centre. Otherwise it
		/// is the bottom corner nearer the mark, and a mark beyond either side uses that side. With
		/// Left -20 and Right 20, a mark at local X 15 (distances 35 and 5) or X 25 attaches to
		/// (20, Bottom), and X -15 attaches to (-20, Bottom).
		/// </summary>
		public Point RefLineAttachmentPoint(INodeRefMark refMark)
		{
			if (refMark is null)
				throw new ArgumentNullException(nameof(refMark));
			Rect perimeter = Template.Perimeter();

			if (Template.RefLinesAreDrawnFromCenter)
				return new Point((perimeter.Left + perimeter.Right) / 2, (perimeter.Bottom + perimeter.Top) / 2);

			Point refMarkRelativeLocation = RelativeLocation(refMark.Location);

			var leftDistance  = refMarkRelativeLocation.X - perimeter.Left;
			var rightDistance = perimeter.Right - refMarkRelativeLocation.X;
			if (rightDistance < 0.0)
				return new Point(perimeter.Right, perimeter.Bottom);
			if (leftDistance < 0.0)
				return new Point(perimeter.Left, perimeter.Bottom);

			if (rightDistance < leftDistance)
				return new Point(perimeter.Right, perimeter.Bottom);
			return new Point(perimeter.Left, perimeter.Bottom);
		}

		#region Rendering / calculation order

		/// <summary>
		/// Draws in node-local coordinates: a translate to Location and, for a non-zero angle, a
		/// rotate are pushed first. The order is pre-render templates, highlight (perimeter padded
		/// by 10), the ref-line base along the bottom edge, ref marks, the template, then the
		/// rotation handle when selected. The pops at the end must match the pushes.
		/// </summary>
		public override void Render(DrawingContext ctx)
		{
			if (ctx is null)
				throw new ArgumentNullException(nameof(ctx));
			base.Render(ctx);

			if (!IsVisible)
				return;

			if (IoC.RenderCache is null)
				return;

			ctx.PushTransform(new TranslateTransform(Location.X, Location.Y));

			if (RotationAngle != 0)
				ctx.PushTransform(new RotateTransform(RotationAngle));

            for (int i = 0; i < _preRenderTemplates.Length; i++)
                _preRenderTemplates[i].Render(this, ctx);

			Rect perimeter = Template.Perimeter();

			if (IsHighlighted)
			{
				ctx.DrawRectangle(RenderCache.SolidColorBrush(Colors.DarkGoldenrod, 0.7), null,
				                  new System.Windows.Rect(perimeter.X - 10, perimeter.Y - 10, perimeter.Width + 20,
				                                          perimeter.Height + 20));
			}

			if (_refMarks.Any() && !Template.RefLinesAreDrawnFromCenter)
				ctx.DrawLine(_refMarks.First().RefLinePen, new Point(perimeter.Left, perimeter.Bottom),
				             new Point(perimeter.Right, perimeter.Bottom));
			for (int i = 0; i < _refMarks.Count; i++)
				_refMarks[i].Render(false);

			Template.OnRender(ctx);

            if (IsSelected&&Template.RotationPoint.HasValue)
              {
                ctx.DrawLine(RenderCache.Pen(RenderCache.SolidColorBrush(StandardColors.DesignerGray), 1, DashStyles.Dash),
                             new Point(0, 0),
                             Template.RotationPoint.Value);
                RenderRotationPoint(ctx);
              }

            ctx.Pop();
			if (RotationAngle != 0)
				ctx.Pop();
		}

		/// <summary>
		/// Reuses one RotationPoint instance, moving it to the template's rotation point each time
		/// before drawing.
		/// </summary>
		private void RenderRotationPoint(DrawingContext ctx)
		{
			if (!Template.RotationPoint.HasValue)
				return;
			_rotationPoint.Location = Template.RotationPoint.Value;
			_rotationPoint.Render(ctx);
		}

		#endregion

		#region Modification

		/// <summary>
		/// The node redraws only when the template reports that it actually changed size; otherwise
		/// false is returned. Reduce follows the same pattern.
		/// </summary>
		public override bool Enlarge()
		{
			if (Template != null && Template.Enlarge())
			{
				Render(forceRefresh: false);
				return true;
			}

			return false;
		}

		public override bool Reduce()
		{
			if (Template != null && Template.Reduce())
			{
				Render(forceRefresh: false);
				return true;
			}

			return false;
		}

		#endregion

		/// <summary>
		/// The copy gets its own CustomFields copy, but Routes and Precautions are the same list
		/// objects as the source's. For item codes 1001 and 1006, ref marks are not copied. Copied
		/// marks keep scene locations and rib data and go on the scene only when fromPaste is true.
		/// </summary>
		protected override IVisualObject CopyInternal(bool full = false, bool fromPaste = false, bool isCut = false)
		{
			var result = new Node(ItemCode)
			             {
					             Location = Location,
					             RotationAngle = RotationAngle,
					             DocumentId = DocumentId,
					             Elevation = _elevation,
					             ElevationIsInitialize = true,
					             CustomFields = CustomFields.Copy(),
					             Routes = Routes,
					             Precautions = Precautions
			             };

			if (IsPosition())
				return result;

			foreach (var originRefMark in RefMarks)
			{
				var newRefMark = new NodeRefMark(result)
				                 {
						                 Location = originRefMark.Location,
						                 Elevation = originRefMark.Elevation,
						                 RibSegment = originRefMark.RibSegment,
						                 RibSegmentOffset = originRefMark.RibSegmentOffset,
						                 IsElevationInitialized = originRefMark.IsElevationInitialized
				                 };
				
				if (fromPaste)
				{
					IoC.Scene.AddVisualObject(newRefMark);
				}
				
				result.AddRefMarkToNode(newRefMark);
			}

			return result;
		}

		#region Serialization

		/// <summary>
		/// A node is hidden when the base says so, when it has no template, when the template is
		/// invisible, or when the template's display mode is switched off in the scene.
		/// </summary>
		public override bool IsVisible
		{
			get
			{
				if (!base.IsVisible)
					return false;

				if (Template is null)
					return false;

				var template = Template;
				if (template is null)
					return false;
				if (!template.IsVisible)
					return false;

				if (template.DisplayModeId.HasValue)
				{
					if (!IoC.Scene.HasDisplayModeEnabled(template.DisplayModeId.Value))
						return false;
				}

				return true;
			}
		}

		/// <summary>
		/// When the template describes nothing, a single point at Location is returned, so the
		/// result is never empty.
		/// </summary>
		public override SceneVisualInfo[] VisualDescription()
		{
			var result = Template.VisualDescription().ToList();
			if (result.Count > 0)
				return result.ToArray();
			result.Add(new ScenePoint(Location));
			return result.ToArray();
		}

		#endregion

		/// <summary>
		/// Вставка обзорной части аварийного места
		/// </summary>
		public void PasteOperatingPart()
		{
			var clipboardObject = IoC.Clipboard.Objects.ToList();
			if (clipboardObject.Count != 1)
				return;
			if (!(clipboardObject.FirstOrDefault() is OperatingPartPosition node))
				return;
			var precautions = new List<PrecautionsData>(Precautions);
			foreach (var precaution in node.Precautions)
			{
				int index = Precautions.FindIndex(p => p.Id == precaution.Id);
				if ((index >= 0)&&(precautions[index]!=null))
					precautions[index] = precaution;
				else
					precautions.Add(precaution);
			}
			Precautions = precautions.OrderBy(p => p.PrecautionNumber).ToList();
			if (!string.IsNullOrEmpty(node.AccidentPaths))
				CustomFields[AccidentPathsField] = node.AccidentPaths;

			var routes = new List<RouteSettings>(Routes);
			foreach (var route in node.Routes)
			{
				int index = Routes.FindIndex(r => r.RescueParty == route.RescueParty);
				if ((index >= 0) && (routes[index] != null))
					routes[index] = route;
				else
					routes.Add(route);
			}
			Routes = routes.ToList();
			
			//здесь очищаем клипбоард, чтобы одни данные ПБ нельзя было бесконечно копировать в разные аварийные места
			IoC.Clipboard.Objects = null;
		}
	}
}
