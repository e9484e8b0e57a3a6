/*
 * Draws a rotatable grid of labelled cells for a scene node, and reports the grid's bounds and
 * snap geometry. All grid settings are read from the parent node through GridProps. EnumerateCells
 * is the shared core: it builds each cell's corners in ground space along the two azimuth
 * directions, maps them to the screen with the geolocation service, scales them by _scaleFactor
 * and passes each cell to a callback. OnRender first folds RotationAngle into the stored azimuths
 * and reloads _scaleFactor, then draws the visible cells and their titles while recording title
 * extents. Perimeter merges those extents, so its result depends on the latest render.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Common;

namespace BRASAREX.Grid
{
	/// <summary>
	/// Constructing any instance, including those made by Copy, registers it with VisualGridManager
	/// as a rotatable object and subscribes it to scheme scale-factor messages.
	/// </summary>
	internal class VisualGrid : NodeTemplateBase, IObjectWithRotationAngle
	{
		/// <summary>
		/// Multiplier applied by ScalePoint to every screen corner. It is reloaded from the node at
		/// the start of each OnRender and also updated in Action.
		/// </summary>
		private double _scaleFactor;

		/// <summary>
		/// Gap, in the same scaled screen units, between a title and the line or point it labels.
		/// </summary>
		public const double TitleOffset = 3;
		/// <summary>
		/// Title bounding extents. OnRender resets them to inverted sentinels, and only the
		/// single-point RenderTitle widens them. If no such title is drawn, they stay at the
		/// sentinels and leave Perimeter's bounds unchanged.
		/// </summary>
		private double _titlesMinX, _titlesMinY, _titlesMaxX, _titlesMaxY;
		public const int CodeValue = 1007;

		/// <summary>
		/// Static, so the drawing is loaded once and shared by every instance.
		/// </summary>
		private static ImageSource _icon = UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/grid_new_32.xaml");

		public double RotationAngle { get; set; }

		public override int Code
		{
			get
			{
				return CodeValue;
			}
		}

		public override string DisplayName
		{
			get
			{
				// The name switches on the UI language flag. Description does the same.
				return IoC.LanguageIsEnglish ? "Grid" : "Сетка";
			}
		}

		public override string Description
		{
			get
			{
				return IoC.LanguageIsEnglish ? "Click at a place where the top-left corner should be in order to add a new grid." : "Щелкните в том месте, где будет находиться левый верхний угол новой сетки.";
			}
		}

		public override ImageSource Icon
		{
			get
			{
				return _icon;
			}
		}

		public override INodeTemplate Copy()
		{
			// Returns a fresh instance and copies no fields. Per-grid settings stay on the node,
			// and _scaleFactor is reloaded on the next render.
			return new VisualGrid();
		}

		public override double OrderIndex
		{
			get
			{
				return 5.5;
			}
		}

		public VisualGrid()
		{
			VisualGridManager.GetInstance.AddObjectWithRotationAngle(this);
			IoC.MessageMediator.Subscribe(Action, this);
		}

		private void Action(BRASAREX.WelmeRen.Common.MessageService.Message message)
		{
			BRASAREX.WelmeRen.Common.Shell.Services.MessageService.Messages.ChangeSchemeScaleFactorMessage changeSchemeScaleFactorMessage = message as BRASAREX.WelmeRen.Common.Shell.Services.MessageService.Messages.ChangeSchemeScaleFactorMessage;
			// Each render leaves a new copy of this template on the node (RefreshTemplate) while
			// the old copies, and the unattached one the kernel made, stay subscribed; only the
			// node's current template scales it, so the factor is applied once.
			if (changeSchemeScaleFactorMessage != null && ParentNode?.Template == this)
			{
				// The message factor multiplies the node's stored factor instead of replacing it,
				// so factors accumulate: stored 2 and message 1.5 give 3. That value is written
				// back to the node, where OnRender reads it on the next pass.
				_scaleFactor = GridProps.GetScaleFactor(ParentNode) * changeSchemeScaleFactorMessage.ScaleFactor;
				GridProps.SetScaleFactor(ParentNode, _scaleFactor);
			}
		}

		public override Rect Perimeter()
		{
			// With no parent, this returns default(Rect), which is a zero-sized rectangle at
			// (0,0).
			INode parentNode = ParentNode;
			if (parentNode == null)
			{
				return default;
			}
			// The bounds start at 0 rather than at sentinels, so the result always contains (0,0).
			// For example, a grid whose corners span x 10..50 still gets minX 0.
			double minX = 0, maxX = 0, minY = 0, maxY = 0;
			// Hidden cells are keyed by 1-based (row, column), so 0-based cell (0,0) is looked up
			// as (1,1).
			HashSet<Tuple<int, int>> hiddenCells = GridProps.HiddenCells(parentNode);
			EnumerateCells((row, column, rowTitle, columnTitle, nextRowTitle, nextColumnTitle, rowCount, columnCount, topLeft, topRight, bottomRight, bottomLeft) =>
			{
				if (hiddenCells.Contains(Tuple.Create(row + 1, column + 1)))
				{
					return;
				}
				if (bottomRight.X > maxX)
				{
					maxX = bottomRight.X;
				}
				if (bottomRight.X < minX)
				{
					minX = bottomRight.X;
				}
				if (bottomRight.Y > maxY)
				{
					maxY = bottomRight.Y;
				}
				if (bottomRight.Y < minY)
				{
					minY = bottomRight.Y;
				}
				if (topRight.X > maxX)
				{
					maxX = topRight.X;
				}
				if (topRight.X < minX)
				{
					minX = topRight.X;
				}
				if (topRight.Y > maxY)
				{
					maxY = topRight.Y;
				}
				if (topRight.Y < minY)
				{
					minY = topRight.Y;
				}
				if (bottomLeft.X > maxX)
				{
					maxX = bottomLeft.X;
				}
				if (bottomLeft.X < minX)
				{
					minX = bottomLeft.X;
				}
				if (bottomLeft.Y > maxY)
				{
					maxY = bottomLeft.Y;
				}
				if (bottomLeft.Y < minY)
				{
					minY = bottomLeft.Y;
				}
				if (topLeft.X > maxX)
				{
					maxX = topLeft.X;
				}
				if (topLeft.X < minX)
				{
					minX = topLeft.X;
				}
				if (topLeft.Y > maxY)
				{
					maxY = topLeft.Y;
				}
				if (topLeft.Y < minY)
				{
					minY = topLeft.Y;
				}
			});
			// Title extents that are still at their sentinels fail these comparisons, so they
			// leave the box unchanged.
			if (_titlesMinX < minX)
			{
				minX = _titlesMinX;
			}
			if (_titlesMinY < minY)
			{
				minY = _titlesMinY;
			}
			if (_titlesMaxX > maxX)
			{
				maxX = _titlesMaxX;
			}
			if (_titlesMaxY > maxY)
			{
				maxY = _titlesMaxY;
			}
			return new Rect(new Point(minX, minY), new Point(maxX, maxY));
		}

		/// <summary>
		/// Callback arguments, in order: 0-based row and column, this row's and column's titles,
		/// the titles of the next row and next column, the total row and column counts, then the
		/// four scaled screen corners.
		/// </summary>
		private void EnumerateCells(Action<int, int, string, string, string, string, int, int, Point, Point, Point, Point> action)
		{
			INode parentNode = ParentNode;
			if (parentNode == null)
			{
				return;
			}
			IList<string> verticalTitles = GridProps.VerticalTitles(parentNode);
			// With CellCenters, each title names one row. With Lines, titles sit on the lines
			// between rows, so 5 titles give 4 rows. The clamp below keeps at least one row even
			// when there are 0 or 1 titles.
			int rowCount = GridProps.VerticalTextLocation(parentNode) == GridTextLocations.CellCenters ? verticalTitles.Count : verticalTitles.Count - 1;
			rowCount = Math.Max(rowCount, 1);
			IList<string> horizontalTitles = GridProps.HorizontalTitles(parentNode);
			int columnCount = GridProps.HorizontalTextLocation(parentNode) == GridTextLocations.CellCenters ? horizontalTitles.Count : horizontalTitles.Count - 1;
			columnCount = Math.Max(columnCount, 1);
			IGeolocationService geolocation = IoC.Geolocation;
			// The ground rotation is added to the stored azimuth. The vector (sin, cos) measures
			// the angle from +Y toward +X: 0° gives (0,1) and 90° gives (1,0).
			double verticalAngle = (GridProps.VerticalAzimuth(parentNode) + geolocation.GroundRotationAngle).FromDegreesToRadians();
			Vector unitVectorVertical = new Vector(Math.Sin(verticalAngle), Math.Cos(verticalAngle));
			unitVectorVertical.Normalize();
			double horizontalAngle = (GridProps.HorizontalAzimuth(parentNode) + geolocation.GroundRotationAngle).FromDegreesToRadians();
			Vector unitVectorHorizontal = new Vector(Math.Sin(horizontalAngle), Math.Cos(horizontalAngle));
			unitVectorHorizontal.Normalize();
			// Corners are built in the ground space that NorthEast returns for the point (0,0),
			// then converted back with ScreenXY below.
			Point origin = geolocation.NorthEast(new Point(), 0);
			double cellWidth = GridProps.CellWidth(parentNode);
			double cellHeight = GridProps.CellHeight(parentNode);
			for (int row = 0; row < rowCount; ++row)
			{
				// A row or column without a matching title gets an empty string. This covers the
				// last line in Lines mode and rows or columns added by the minimum-of-one clamp.
				string rowTitle = row < verticalTitles.Count ? verticalTitles[row] : "";
				string nextRowTitle = row + 1 < verticalTitles.Count ? verticalTitles[row + 1] : "";
				for (int column = 0; column < columnCount; ++column)
				{
					string columnTitle = column < horizontalTitles.Count ? horizontalTitles[column] : "";
					string nextColumnTitle = column + 1 < horizontalTitles.Count ? horizontalTitles[column + 1] : "";
					// Columns advance along the horizontal vector, and rows move against the
					// vertical vector. With horizontal azimuth 90°, vertical 0°, no ground
					// rotation, width 10 and height 5, cell row 1, column 2 has topLeft = origin +
					// (20, -5) in ground space.
					Point topLeft = new Point(origin.X + unitVectorHorizontal.X * cellWidth * column - unitVectorVertical.X * cellHeight * row,
						origin.Y + unitVectorHorizontal.Y * cellWidth * column - unitVectorVertical.Y * cellHeight * row);
					Point bottomRight = new Point(origin.X + unitVectorHorizontal.X * cellWidth * (column + 1) - unitVectorVertical.X * cellHeight * (row + 1),
						origin.Y + unitVectorHorizontal.Y * cellWidth * (column + 1) - unitVectorVertical.Y * cellHeight * (row + 1));
					Point bottomLeft = new Point(origin.X + unitVectorHorizontal.X * cellWidth * column - unitVectorVertical.X * cellHeight * (row + 1),
						origin.Y + unitVectorHorizontal.Y * cellWidth * column - unitVectorVertical.Y * cellHeight * (row + 1));
					Point topRight = new Point(origin.X + unitVectorHorizontal.X * cellWidth * (column + 1) - unitVectorVertical.X * cellHeight * row,
						origin.Y + unitVectorHorizontal.Y * cellWidth * (column + 1) - unitVectorVertical.Y * cellHeight * row);

					// Each corner is converted to the screen first and then scaled, so
					// _scaleFactor must be set before enumeration.
					topLeft = ScalePoint(geolocation.ScreenXY(topLeft, 0));
					topRight = ScalePoint(geolocation.ScreenXY(topRight, 0));
					bottomRight = ScalePoint(geolocation.ScreenXY(bottomRight, 0));
					bottomLeft = ScalePoint(geolocation.ScreenXY(bottomLeft, 0));

					// Total counts are passed on so callbacks can tell which cells sit on the
					// outer edges.
					action.Invoke(row, column, rowTitle, columnTitle, nextRowTitle, nextColumnTitle, rowCount, columnCount, topLeft, topRight, bottomRight, bottomLeft);
				}
			}
		}

		/// <summary>
		/// При поворотах Земли пересчитывает азимуты линий сетки.
		/// </summary>
		private void CheckNeedSetupAzimuthValues(INode parentNode)
		{
			double rotationAngle = RotationAngle;
			double verticalAzimuth = GridProps.VerticalAzimuth(parentNode);
			double horizontalAzimuth = GridProps.HorizontalAzimuth(parentNode);
			// The pending rotation is subtracted and the result wrapped once into 0..360. For
			// example, azimuth 10 with rotation 30 gives -20, which becomes 340. A result of 370
			// becomes 10.
			double newVerticalAzimuth = verticalAzimuth - rotationAngle;
			if (newVerticalAzimuth < 0)
			{
				newVerticalAzimuth = 360 - Math.Abs(newVerticalAzimuth);
			}
			if (newVerticalAzimuth >= 360)
			{
				newVerticalAzimuth = newVerticalAzimuth - 360;
			}
			double newHorizontalAzimuth = horizontalAzimuth - rotationAngle;
			if (newHorizontalAzimuth < 0)
			{
				newHorizontalAzimuth = 360 - Math.Abs(newHorizontalAzimuth);
			}
			if (newHorizontalAzimuth >= 360)
			{
				newHorizontalAzimuth = newHorizontalAzimuth - 360;
			}
			GridProps.SetVerticalAzimuth(parentNode, newVerticalAzimuth);
			GridProps.SetHorizontalAzimuth(parentNode, newHorizontalAzimuth);
			// Resetting the angle means a rotation is folded in only once. Later renders then
			// subtract 0 and leave the azimuths unchanged.
			RotationAngle = 0;
		}

		private Point ScalePoint(Point point)
		{
			return new Point(point.X * _scaleFactor, point.Y * _scaleFactor);
		}

		public override void OnRender(DrawingContext ctx)
		{
			INode parentNode = ParentNode;
			if (parentNode == null)
			{
				return;
			}
			// The azimuths are updated before any corners are built, so this render already uses
			// the new orientation.
			CheckNeedSetupAzimuthValues(parentNode);
			_scaleFactor = GridProps.GetScaleFactor(ParentNode);
			GridTextLocations verticalTitlesLocation = GridProps.VerticalTextLocation(parentNode);
			GridTextLocations horizontalTitlesLocation = GridProps.HorizontalTextLocation(parentNode);
			HashSet<Tuple<int, int>> hiddenCells = GridProps.HiddenCells(parentNode);
			SolidColorBrush lineBrush = IoC.RenderCache.SolidColorBrush(GridProps.LineColor(parentNode), 1);
			Pen borderPen = IoC.RenderCache.Pen(lineBrush, GridProps.LineThickness(parentNode), DashStyles.Solid, PenLineCap.Round, PenLineCap.Round);
			Typeface typeface = IoC.RenderCache.Typeface(GridProps.TextFont(ParentNode), GridProps.TextIsItalic(ParentNode), GridProps.TextIsBold(ParentNode));
			SolidColorBrush titleBrush = IoC.RenderCache.SolidColorBrush(GridProps.TextColor(parentNode), 1);
			// The inverted sentinels let the first title drawn set all four extents.
			_titlesMaxX = double.MinValue;
			_titlesMaxY = double.MinValue;
			_titlesMinX = double.MaxValue;
			_titlesMinY = double.MaxValue;
			EnumerateCells((row, column, rowTitle, columnTitle, nextRowTitle, nextColumnTitle, rowCount, columnCount, topLeft, topRight, bottomRight, bottomLeft) =>
			{
				if (hiddenCells.Contains(Tuple.Create(row + 1, column + 1)))
				{
					return;
				}
				ctx.DrawLine(borderPen, topLeft, topRight);
				ctx.DrawLine(borderPen, topRight, bottomRight);
				ctx.DrawLine(borderPen, bottomRight, bottomLeft);
				ctx.DrawLine(borderPen, bottomLeft, topLeft);
				// Row titles go on every exposed left edge, not only on column 0. The key (row+1,
				// column) is the 1-based left neighbour: cell (2,3) checks (3,3). Titles therefore
				// also appear beside holes left by hidden cells.
				if (column == 0 || hiddenCells.Contains(Tuple.Create(row + 1, column)))
				{
					// CellCenters centres the title along the cell's side. Lines puts it at the
					// line ends instead.
					if (verticalTitlesLocation == GridTextLocations.CellCenters)
					{
						RenderTitle(ctx, rowTitle, TitleLocations.Left, typeface, titleBrush, topLeft, bottomLeft);
					}
					else if (verticalTitlesLocation == GridTextLocations.Lines)
					{
						RenderTitle(ctx, rowTitle, TitleLocations.Left, typeface, titleBrush, topLeft);
						// Each row labels only its top line. The bottom line is labelled just for
						// the last row, or when the cell below is hidden, so a shared line is not
						// labelled twice.
						if (row == rowCount - 1 || hiddenCells.Contains(Tuple.Create(row + 2, column + 1)))
						{
							RenderTitle(ctx, nextRowTitle, TitleLocations.Left, typeface, titleBrush, bottomLeft);
						}
					}
				}
				// Same rule for the right side: the last column, or a cell whose right neighbour
				// (row+1, column+2) is hidden.
				if (column == columnCount - 1 || hiddenCells.Contains(Tuple.Create(row + 1, column + 2)))
				{
					if (verticalTitlesLocation == GridTextLocations.CellCenters)
					{
						RenderTitle(ctx, rowTitle, TitleLocations.Right, typeface, titleBrush, topRight, bottomRight);
					}
					else if (verticalTitlesLocation == GridTextLocations.Lines)
					{
						RenderTitle(ctx, rowTitle, TitleLocations.Right, typeface, titleBrush, topRight);
						if (row == rowCount - 1 || hiddenCells.Contains(Tuple.Create(row + 2, column + 1)))
						{
							RenderTitle(ctx, nextRowTitle, TitleLocations.Right, typeface, titleBrush, bottomRight);
						}
					}
				}
				// Column titles go on the top edge for row 0, or for a cell whose upper neighbour
				// is hidden. The bottom-edge block below mirrors this for the last row or a hidden
				// lower neighbour.
				if (row == 0 || hiddenCells.Contains(Tuple.Create(row, column + 1)))
				{
					if (horizontalTitlesLocation == GridTextLocations.CellCenters)
					{
						RenderTitle(ctx, columnTitle, TitleLocations.Top, typeface, titleBrush, topLeft, topRight);
					}
					else if (horizontalTitlesLocation == GridTextLocations.Lines)
					{
						RenderTitle(ctx, columnTitle, TitleLocations.Top, typeface, titleBrush, topLeft);
						if (column == columnCount - 1 || hiddenCells.Contains(Tuple.Create(row + 1, column + 2)))
						{
							RenderTitle(ctx, nextColumnTitle, TitleLocations.Top, typeface, titleBrush, topRight);
						}
					}
				}
				if (row == rowCount - 1 || hiddenCells.Contains(Tuple.Create(row + 2, column + 1)))
				{
					if (horizontalTitlesLocation == GridTextLocations.CellCenters)
					{
						RenderTitle(ctx, columnTitle, TitleLocations.Bottom, typeface, titleBrush, bottomLeft, bottomRight);
					}
					else if (horizontalTitlesLocation == GridTextLocations.Lines)
					{
						RenderTitle(ctx, columnTitle, TitleLocations.Bottom, typeface, titleBrush, bottomLeft);
						if (column == columnCount - 1 || hiddenCells.Contains(Tuple.Create(row + 1, column + 2)))
						{
							RenderTitle(ctx, nextColumnTitle, TitleLocations.Bottom, typeface, titleBrush, bottomRight);
						}
					}
				}
			});
			// A selected grid gets a grey overlay at 0.6 opacity. Otherwise the rectangle is
			// transparent. It is drawn after the titles, so Perimeter includes this render's title
			// extents.
			Color selectionColor = parentNode.IsSelected ? StandardColors.DesignerGray : Colors.Transparent;
			ctx.DrawRectangle(base.RenderCache.SolidColorBrush(selectionColor, 0.6), null, Perimeter());
			parentNode.RefreshTemplate();
		}

		private enum TitleLocations
		{
			Left,
			Right,
			Top,
			Bottom
		}

		/// <summary>
		/// Centres the title on the midpoint of the edge from fromPoint to toPoint and turns it to
		/// follow that edge. Side titles are rotated by the edge angle minus 180°, top and bottom
		/// titles by the edge angle minus 90°. This overload does not update the title extents.
		/// </summary>
		private void RenderTitle(DrawingContext ctx, string title, TitleLocations location, Typeface typeface, Brush titleBrush, Point fromPoint, Point toPoint)
		{
			FormattedText formattedText = IoC.RenderCache.FormattedText(title, typeface, GridProps.TextSize(ParentNode), titleBrush, 0, double.MaxValue, TextAlignment.Left);
			Geometry geometry = IoC.RenderCache.FormattedTextGeometry(formattedText, new Point());
			double height = formattedText.Height;
			double width = formattedText.Width;
			TranslateTransform translate = new TranslateTransform();
			RotateTransform rotate = new RotateTransform();
			switch (location)
			{
				case TitleLocations.Left:
					translate.X = (fromPoint.X + toPoint.X) / 2 + TitleOffset;
					translate.Y = (fromPoint.Y + toPoint.Y - height) / 2;
					rotate.Angle = GeometryExtensions.AngleFromScreenVertical(fromPoint, toPoint).FromRadiansToDegrees() - 180;
					break;
				case TitleLocations.Right:
					translate.X = (fromPoint.X + toPoint.X) / 2 - width - TitleOffset;
					translate.Y = (fromPoint.Y + toPoint.Y - height) / 2;
					rotate.Angle = GeometryExtensions.AngleFromScreenVertical(fromPoint, toPoint).FromRadiansToDegrees() - 180;
					break;
				case TitleLocations.Top:
					translate.X = (fromPoint.X + toPoint.X - width) / 2;
					translate.Y = (fromPoint.Y + toPoint.Y) / 2 + TitleOffset;
					rotate.Angle = GeometryExtensions.AngleFromScreenVertical(fromPoint, toPoint).FromRadiansToDegrees() - 90;
					break;
				case TitleLocations.Bottom:
					translate.X = (fromPoint.X + toPoint.X - width) / 2;
					translate.Y = (fromPoint.Y + toPoint.Y) / 2 - height - TitleOffset;
					rotate.Angle = GeometryExtensions.AngleFromScreenVertical(fromPoint, toPoint).FromRadiansToDegrees() - 90;
					break;
			}
			// Both cases rotate about the edge midpoint, so the text turns around the edge it
			// labels.
			rotate.CenterX = (fromPoint.X + toPoint.X) / 2;
			rotate.CenterY = (fromPoint.Y + toPoint.Y) / 2;
			// Frozen transforms are immutable, which lets WPF use them without tracking changes.
			translate.Freeze();
			rotate.Freeze();
			// The rotation is pushed first, so the translation is applied in the unrotated frame
			// and the placed text is then turned about the midpoint. Each push is matched by one
			// Pop.
			ctx.PushTransform(rotate);
			ctx.PushTransform(translate);
			ctx.DrawGeometry(titleBrush, null, geometry);
			ctx.Pop();
			ctx.Pop();
		}

		/// <summary>
		/// Places an unrotated title beside a line end, offset by TitleOffset. For Left, point
		/// (100,50) with text width 40 and height 12 gives translate (57,44): the text's right edge
		/// sits 3 units left of the point and the text is centred vertically.
		/// </summary>
		private void RenderTitle(DrawingContext ctx, string title, TitleLocations location, Typeface typeface, Brush titleBrush, Point point)
		{
			FormattedText formattedText = IoC.RenderCache.FormattedText(title, typeface, GridProps.TextSize(ParentNode), titleBrush, 0, double.MaxValue, TextAlignment.Left);
			Geometry geometry = IoC.RenderCache.FormattedTextGeometry(formattedText, new Point());
			double height = formattedText.Height;
			double width = formattedText.Width;
			TranslateTransform translate = new TranslateTransform();
			switch (location)
			{
				case TitleLocations.Left:
					translate.X = point.X - width - TitleOffset;
					translate.Y = point.Y - height / 2;
					break;
				case TitleLocations.Right:
					translate.X = point.X + TitleOffset;
					translate.Y = point.Y - height / 2;
					break;
				case TitleLocations.Top:
					translate.X = point.X - width / 2;
					translate.Y = point.Y - height - TitleOffset;
					break;
				case TitleLocations.Bottom:
					translate.X = point.X - width / 2;
					translate.Y = point.Y + TitleOffset;
					break;
			}
			translate.Freeze();
			Point titlePos = new Point(translate.X, translate.Y);
			// Only this overload records extents, which Perimeter then merges with the cell
			// bounds.
			if (titlePos.X < _titlesMinX)
				_titlesMinX = titlePos.X;
			if (titlePos.X + width > _titlesMaxX)
				_titlesMaxX = titlePos.X + width;
			if (titlePos.Y < _titlesMinY)
				_titlesMinY = titlePos.Y;
			if (titlePos.Y + height > _titlesMaxY)
				_titlesMaxY = titlePos.Y + height;
			ctx.PushTransform(translate);
			ctx.DrawGeometry(titleBrush, null, geometry);
			ctx.Pop();
		}

		/// <summary>
		/// Grows cell width and height by 5%. Reduce divides by the same factor, so 100 becomes 105
		/// and then 100 again, up to rounding. Both return false only when there is no parent node.
		/// </summary>
		public override bool Enlarge()
		{
			if (ParentNode == null)
				return false;
			GridProps.SetCellWidth(ParentNode, GridProps.CellWidth(ParentNode) * 1.05);
			GridProps.SetCellHeight(ParentNode, GridProps.CellHeight(ParentNode) * 1.05);
			return true;
		}

		public override bool Reduce()
		{
			if (ParentNode == null)
				return false;
			GridProps.SetCellWidth(ParentNode, GridProps.CellWidth(ParentNode) / 1.05);
			GridProps.SetCellHeight(ParentNode, GridProps.CellHeight(ParentNode) / 1.05);
			return true;
		}

		/// <summary>
		/// Builds snap geometry offset by the node's Location. Points add each cell's top-left,
		/// plus bottom-left in the last row and top-right in the last column. The far corner is
		/// added once, so each intersection appears once. HiddenCells is not consulted here, so
		/// hidden cells contribute too.
		/// </summary>
		public override SceneVisualInfo[] VisualDescription()
		{
			List<SceneVisualInfo> visualInfoList = new List<SceneVisualInfo>();
			var location = (Vector)ParentNode.Location;
			EnumerateCells((row, column, rowTitle, columnTitle, nextRowTitle, nextColumnTitle, rowCount, columnCount, topLeft, topRight, bottomRight, bottomLeft) =>
			{
				visualInfoList.Add(new ScenePoint(topLeft + location));
				if (row == rowCount - 1)
				{
					visualInfoList.Add(new ScenePoint(bottomLeft + location));
				}
				if (column == columnCount - 1)
				{
					visualInfoList.Add(new ScenePoint(topRight + location));
				}
				if (row == rowCount - 1 && column == columnCount - 1)
				{
					visualInfoList.Add(new ScenePoint(bottomRight + location));
				}
				// Segments: row 0 adds each top-row cell's left edge, plus the right edge in the
				// last column. Column 0 adds each first-column cell's top edge, plus the bottom
				// edge in the last row.
				if (row == 0)
				{
					visualInfoList.Add(new SceneSegment(topLeft + location, bottomLeft + location));
					if (column == columnCount - 1)
					{
						visualInfoList.Add(new SceneSegment(topRight + location, bottomRight + location));
					}
				}
				if (column == 0)
				{
					visualInfoList.Add(new SceneSegment(topLeft + location, topRight + location));
					if (row == rowCount - 1)
					{
						visualInfoList.Add(new SceneSegment(bottomLeft + location, bottomRight + location));
					}
				}
			});
			return visualInfoList.ToArray();
		}

		public override double? ZOrderIndex
		{
			// A negative z-order index.
			get => -1;
		}

		public override Guid? DisplayModeId
		{
			get
			{
				return GridDisplayMode.IdValue;
			}
		}

		public override bool IsVisible
		{
			get
			{
				// The grid is visible only while the scene has the grid display mode enabled.
				return IoC.Scene.HasDisplayModeEnabled(GridDisplayMode.IdValue);
			}
		}
	}
}
