/*
 * Defines the polygon node template: it draws a filled, closed shape whose first vertex is the
 * parent node's origin and whose other vertices are the offsets stored in
 * PolygonProperties.ExtraNodes. Each instance subscribes to the message mediator when it is built,
 * so that a PolygonPointsChangedAction rebuilds its cached list of vertex handles. That cache
 * backs hit-testing of single vertices, selection, and the handles drawn over a selected polygon.
 * Scaling, bounds and the scene description all read the parent's vertex offsets on each call
 * rather than using the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Ninject;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.MessageService;
using BRASAREX.WelmeRen.Common.Shell.Services.MessageService.Messages;

namespace BRASAREX.Polygon
{
	#region Polygon [IMPLEMENTATION]

	///<summary>
	///Класс реализации шаблона полигона. 
	///</summary>
	class Polygon : NodeTemplateBase
	{
		/// <summary>
		/// Template code for polygons; the coordinates view also copies it into its
		/// ObjectCodeValue.
		/// </summary>
		public const int CodeValue = 1100;

		///<summary>
		///Алгоритм добавления нового графического объекта в сцену.
		///</summary>
		public static readonly IAddNodeAlgorithm InteractionScenario = new AddPolygonAlgorithm();

		///<summary>
		///Список, состоящий из вершин полигона.
		///</summary>
		private List<PolygonInnerNode> _innerNodes;

		///<summary>
		///Перечень вершин полигона.
		///</summary>
		public IList<PolygonInnerNode> InnerNodes
		{
			get
			{
				// The list is built on first access and is then kept until PopulateInnerNodes runs
				// again.
				if(_innerNodes == null)
				{
					PopulateInnerNodes();
				}
				return _innerNodes;
			}
		}

		/// <summary>
		/// Reuses the existing list. Index 0 is always the origin (0,0), and extra node k is stored
		/// at index k+1. With no parent node, the list is left empty.
		/// </summary>
		public void PopulateInnerNodes()
		{
			if(_innerNodes == null)
				_innerNodes = new List<PolygonInnerNode>();
			else
				_innerNodes.Clear();
			if(ParentNode == null) return;
			_innerNodes.Add(new PolygonInnerNode(ParentNode, 0)
			{
				Location = new Point(0.0, 0.0)
			});
			var extraNodes = PolygonProperties.ExtraNodes(ParentNode);
			for(int index = 1; index <= extraNodes.Count; ++index)
			{
				_innerNodes.Add(new PolygonInnerNode(ParentNode, index)
				{
					Location = extraNodes[index - 1]
				});
			}
		}

		///<summary>
		///Код графического объекта.
		///</summary>
		public override int Code => CodeValue;

		///<summary>
		///Видимое имя шаблона полигона.
		///</summary>
		public override string DisplayName => IoC.LanguageIsEnglish ? "Polygon" : "Полигон";

		///<summary>
		///Краткая справка о назначении шаблона полигона.
		///</summary>
		public override string Description => IoC.LanguageIsEnglish ? "Polygons are used to draw different filled areas. A new polygon is added by clicking on the schema and thus fixing the locations of the polygon nodes one by one. Pressing the right mouse button deletes the last added node. Double-clicking on the last node finishes the operation." : "Полигон использется для рисования закрашенных многоугольников. Для добавления полигона щелкните в тех местах, в которых будут находиться вершины многоугольника. Для завершения добавления щелкните на последней вершине повторно.";

		///<summary>
		///Идентификатор режима отображения полигона.
		///</summary>
		public override Guid? DisplayModeId => PolygonDisplayMode.IdValue;

		public override IAddNodeAlgorithm AddNodeAlgorithm => InteractionScenario;

		///<summary>
		///Иконка полигона.
		///</summary>
		public override ImageSource Icon => _icon;

		/// <summary>
		/// Static, so the drawing is loaded once and shared by every polygon template.
		/// </summary>
		private static DrawingImage _icon =
			BRASAREX.WelmeRen.Common.UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/polygon_32.xaml");

		///<summary>
		///Сервер сообщений.
		///</summary>
		private readonly IMessageMediator _messageMediator = IoC.MessageMediator;

		///<summary>
		///Конструктор класса реализации шаблона полигона. 
		///</summary>
		public Polygon() =>
			_messageMediator.Subscribe(this.Action, this);

		/// <summary>
		/// Runs for messages delivered through the subscription made in the constructor; only a
		/// vertex-change message rebuilds the handles.
		/// </summary>
		private void Action(Message message)
		{
			if(message is PolygonPointsChangedAction)
			{
				this.PopulateInnerNodes();
			}
		}

		public override Rect Perimeter()
		{
			// Without a parent node, a fixed 10×10 box is returned.
			if(ParentNode == null) return new Rect(0, 0, 10, 10);
			// The bounds start at zero so the origin vertex is always inside. For example, offsets
			// (5,-2) and (10,4) give Rect(0,-2,10,6).
			double ltMax = 0;
			double ltMin = 0;
			double hdMax = 0;
			double hdMin = 0;
			foreach(var node in PolygonProperties.ExtraNodes(ParentNode))
			{
				if(node.X > ltMax) ltMax = node.X;
				if(node.X < ltMin) ltMin = node.X;
				if(node.Y > hdMax) hdMax = node.Y;
				if(node.Y < hdMin) hdMin = node.Y;
			}
			return new Rect(ltMin, hdMin, ltMax - ltMin, hdMax - hdMin);
		}

		public override bool IsVisible => IoC.Scene.HasDisplayModeEnabled(PolygonDisplayMode.IdValue);

		///<summary>
		///Создает копию объекта.
		///</summary>
		public override INodeTemplate Copy() => new Polygon();

		/// <summary>
		/// Hit-tests against the cached handles in the polygon's local coordinates and returns the
		/// first vertex within 3.0 units. It returns null for a template of another type or when
		/// nothing is close enough.
		/// </summary>
		private static PolygonInnerNode InnerNode(INode polygon, Point mousePosition)
		{
			if(polygon == null) throw new ArgumentNullException(nameof(polygon));
			if(!(polygon.Template is Polygon)) return null;
			Point relativeLocation = polygon.RelativeLocation(mousePosition);
			IList<PolygonInnerNode> innerNodes = ((Polygon) polygon.Template).InnerNodes;
			for(int index = 0; index < innerNodes.Count; ++index)
			{
				if(innerNodes[index].Location.DistanceIsLessThan(relativeLocation, 3.0))
					return innerNodes[index];
			}
			return null;
		}

		public override bool SetInnerSelection(Point position)
		{
			// The base result is taken first, and the clear below resets the base selection and
			// every vertex handle. After that, at most one vertex is marked as selected.
			bool base_result = base.SetInnerSelection(position);
			this.ClearInnerSelection();
			PolygonInnerNode innerNode = InnerNode(ParentNode, position);
			if(innerNode != null) innerNode.IsSelected = true;
			return base_result;
		}

		public override void ClearInnerSelection()
		{
			base.ClearInnerSelection();
			IList<PolygonInnerNode> innerNodes = this.InnerNodes;
			for(int index = 0; index < innerNodes.Count; ++index)
				innerNodes[index].IsSelected = false;
		}

		public override void OnRender(DrawingContext drawingContext)
		{
			if(ParentNode == null) return;
			if(!IoC.Scene.HasDisplayModeEnabled(PolygonDisplayMode.IdValue))
				return;

			StreamGeometry streamGeometry = new StreamGeometry();
			using(StreamGeometryContext geometryContext = streamGeometry.Open())
			{
				// The figure starts at the origin vertex and is closed and filled, so the extra
				// nodes only need to list the remaining corners.
				geometryContext.BeginFigure(new Point(0.0, 0.0), true, true);
				geometryContext.PolyLineTo(PolygonProperties.ExtraNodes(ParentNode), true, true);
			}
			streamGeometry.Freeze();
			SolidColorBrush brush = RenderCache.SolidColorBrush(PolygonProperties.BackgroundColor(ParentNode), ParentNode.VisualOpacity);
			SolidColorBrush solidColorBrush = RenderCache.SolidColorBrush(PolygonProperties.BorderColor(ParentNode), ParentNode.VisualOpacity);
			Pen pen = RenderCache.Pen(solidColorBrush, PolygonProperties.BorderThickness(ParentNode));
			Guid? hatchingId = PolygonProperties.HatchingId(ParentNode);
			ISceneBrush sceneBrush = null;
			// A hatching brush, when one with the matching Id is registered, replaces the fill and
			// ignores BackgroundVisibility. An unknown Id falls back to the solid background.
			if(hatchingId.HasValue)
			{
				sceneBrush = IoC.Default.GetAll<ISceneBrush>().FirstOrDefault(b => b.Id == hatchingId);
			}
			if(sceneBrush != null)
			{
				drawingContext.DrawGeometry(sceneBrush.CreateBrush(PolygonProperties.BackgroundColor(ParentNode)),
					PolygonProperties.BorderVisibility(ParentNode) ? pen : null, streamGeometry);
			}
			else
			{
				drawingContext.DrawGeometry(PolygonProperties.BackgroundVisibility(ParentNode) ? brush : null,
					PolygonProperties.BorderVisibility(ParentNode) ? pen : null, streamGeometry);
			}
			// The grey overlay at 0.6 opacity and the vertex handles are drawn only for a selected
			// node, on top of the fill.
			if(!ParentNode.IsSelected) return;
			SolidColorBrush selectionBrush = RenderCache.SolidColorBrush(StandardColors.DesignerGray, 0.6);
			drawingContext.DrawGeometry(selectionBrush, null, streamGeometry);
			IList<PolygonInnerNode> innerNodes = this.InnerNodes;
			for(int index = 0; index < innerNodes.Count; ++index)
				innerNodes[index].Render(drawingContext);
		}

		public override double OrderIndex => 4;

		/// <summary>
		/// Scales each offset by 1.05 about the origin, so vertex 0 stays in place. For example,
		/// (20,10) becomes (21,10.5). Reduce divides by the same factor.
		/// </summary>
		public override bool Enlarge()
		{
			if(ParentNode == null) return false;
			var nodes = PolygonProperties.ExtraNodes(ParentNode);
			for(int i = 0; i < nodes.Count; i++)
			{
				PolygonProperties.ReplaceExtraNode(ParentNode, i,
					new Point(nodes[i].X * 1.05, nodes[i].Y * 1.05));
			}
			return true;
		}

		public override bool Reduce()
		{
			if(ParentNode == null) return false;
			var nodes = PolygonProperties.ExtraNodes(ParentNode);
			for(int i = 0; i < nodes.Count; i++)
			{
				PolygonProperties.ReplaceExtraNode(ParentNode, i,
					new Point(nodes[i].X / 1.05, nodes[i].Y / 1.05));
			}
			return true;
		}

		public override SceneVisualInfo[] VisualDescription()
		{
			List<SceneVisualInfo> result = new List<SceneVisualInfo>();
			INode node = ParentNode;
			if(node != null)
			{
				// Unlike rendering, this converts offsets to absolute scene points by adding the
				// node location.
				var position = node.Location;
				var extraPoints = PolygonProperties
					.ExtraNodes(node)
					.Select(n => new ScenePoint(position + (Vector) n))
					.ToList();

				// The origin is inserted at the front so the points keep the same vertex order as
				// the rendered figure.
				extraPoints.Insert(0, new ScenePoint(position));

				result.AddRange(extraPoints);

				var count = extraPoints.Count;

				for(int i = 0; i < count - 1; i++)
				{
					result.Add(new SceneSegment(extraPoints[i].Location, extraPoints[i + 1].Location));
				}
				// This closing edge joins the last point back to the first. Four points give three
				// edges from the loop plus this one.
				if(count > 1)
				{
					result.Add(new SceneSegment(extraPoints.Last().Location, extraPoints.First().Location));
				}
			}
			return result.ToArray();
		}
	}

	#endregion Polygon [IMPLEMENTATION]
}
