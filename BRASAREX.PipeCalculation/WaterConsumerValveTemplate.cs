/*
 * Draws a fire-valve symbol on consumer nodes of the FireValve type: a white circle with three
 * blades 120 degrees apart, outlined in blue when the node is turned on and in red when it is off.
 * On each call Render builds new frozen geometry sized from the node radius. It pushes translate,
 * scale and two rotation transforms, draws, and pops all four.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;

namespace BRASAREX.PipeCalculation
{
	public class WaterConsumerValveTemplate : IRibEndNodePostRenderTemplate
	{
		public const double Scale = 1.512;

		public Size Perimeter()
		{
			return new Size(30.0, 35.0);
		}

		public double OrderIndex => 10.0;

		/// <summary>
		/// Builds a new frozen pen, 0.5 thick, on every call.
		/// </summary>
		private Pen GetPen(bool isTurnedOn)
		{
			Pen pen = new Pen
			{
				Brush = new SolidColorBrush(isTurnedOn ? Colors.Blue : Colors.Red),
				Thickness = 0.5
			};
			pen.Freeze();
			return pen;
		}

		public StreamGeometry CreateTopBladeGeometry(double radius)
		{
			StreamGeometry streamGeometry = new StreamGeometry();
			using (StreamGeometryContext streamGeometryContext = streamGeometry.Open())
			{
				// Each blade is a half disc above the origin. The arc's chord runs from -1.35r to
				// -0.15r, a length of 1.2r, which equals the diameter of a 0.6r arc. For example,
				// r = 10 gives a half disc spanning y from -13.5 to -1.5.
				streamGeometryContext.BeginFigure(new Point(0.0, 0.0 - radius * 1.35), isFilled: true, isClosed: true);
				streamGeometryContext.ArcTo(new Point(0.0, 0.0 - radius * 0.15), new Size(radius * 0.6, radius * 0.6), 0.0, isLargeArc: true, SweepDirection.Counterclockwise, isStroked: true, isSmoothJoin: true);
			}
			streamGeometry.Freeze();
			return streamGeometry;
		}

		public StreamGeometry CreateCircleGeometry(double radius)
		{
			StreamGeometry streamGeometry = new StreamGeometry();
			using (StreamGeometryContext streamGeometryContext = streamGeometry.Open())
			{
				// Two large arcs of radius r, one from the bottom point to the top and one back
				// again, close into a full circle centred on the origin.
				streamGeometryContext.BeginFigure(new Point(0.0, radius), isFilled: true, isClosed: true);
				streamGeometryContext.ArcTo(new Point(0.0, 0.0 - radius), new Size(radius, radius), 0.0, isLargeArc: true, SweepDirection.Clockwise, isStroked: true, isSmoothJoin: true);
				streamGeometryContext.ArcTo(new Point(0.0, radius), new Size(radius, radius), 0.0, isLargeArc: true, SweepDirection.Clockwise, isStroked: true, isSmoothJoin: true);
			}
			streamGeometry.Freeze();
			return streamGeometry;
		}

		public bool IsApplied(IRibEndNode endNode)
		{
			if (!IoC.Scene.HasDisplayModeEnabled(DisplayConsumersMode.ModeId))
			{
				return false;
			}
			if (RibEndNodeProperties.NodeType(endNode) != NodeTypes.Consumer)
			{
				return false;
			}
			if (RibEndNodeProperties.ConsumerType(endNode) != ConsumerTypes.FireValve)
			{
				return false;
			}
			return true;
		}

		public void Render(IRibEndNode endNode, DrawingContext ctx)
		{
			if (endNode == null)
			{
				throw new ArgumentNullException("endNode");
			}
			if (ctx == null)
			{
				throw new ArgumentNullException("ctx");
			}
			if (endNode.Layer == null || !endNode.Layer.IsVisibleOnSchema || !IsApplied(endNode))
			{
				return;
			}
			Pen pen = GetPen(RibEndNodeProperties.IsTurnedOn(endNode));
			// The geometry radius is the node radius divided by 1.55. For example, Radius 15.5
			// gives r = 10, which the 1.512 scale draws at 15.12.
			StreamGeometry circleGeometry = CreateCircleGeometry(endNode.Radius / 1.55);
			StreamGeometry topBladeGeometry = CreateTopBladeGeometry(endNode.Radius / 1.55);
			TranslateTransform translateTransform = new TranslateTransform(endNode.Location.X, endNode.Location.Y);
			translateTransform.Freeze();
			ctx.PushTransform(translateTransform);
			ScaleTransform scaleTransform = new ScaleTransform(1.512, 1.512);
			scaleTransform.Freeze();
			ctx.PushTransform(scaleTransform);
			ctx.DrawGeometry(Brushes.White, pen, topBladeGeometry);
			// This rotation stacks on top of the scale, so the second blade is drawn at -120
			// degrees.
			RotateTransform rotateTransform = new RotateTransform(-120.0);
			rotateTransform.Freeze();
			ctx.PushTransform(rotateTransform);
			ctx.DrawGeometry(Brushes.White, pen, topBladeGeometry);
			// Pushed on top of the -120 rotation, so the combined turn is 120 degrees and the
			// third blade completes the set spaced 120 degrees apart.
			rotateTransform = new RotateTransform(240.0);
			rotateTransform.Freeze();
			ctx.PushTransform(rotateTransform);
			ctx.DrawGeometry(Brushes.White, pen, topBladeGeometry);
			// The white-filled circle is drawn last so that it covers the inner part of each
			// blade, leaving only the section from r to 1.35r visible. Rotation does not change a
			// circle centred on the origin.
			ctx.DrawGeometry(Brushes.White, pen, circleGeometry);
			// The four pops undo the translate, the scale and both rotations.
			ctx.Pop();
			ctx.Pop();
			ctx.Pop();
			ctx.Pop();
		}
	}
}
