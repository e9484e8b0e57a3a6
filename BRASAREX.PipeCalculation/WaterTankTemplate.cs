/*
 * Draws a tank icon at rib end nodes of the tank type while the tanks display mode is on. The
 * drawing is loaded once per template instance. Render skips nodes with no layer or on a hidden
 * layer, then pushes a translate and a 1.8 scale, draws, and pops both so the context is left as
 * it was.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;

namespace BRASAREX.PipeCalculation
{
	internal class WaterTankTemplate : IRibEndNodePostRenderTemplate
	{
		public const double IconScale = 1.8;

		private DrawingImage _tankImage = UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/tank.xaml");

		public double OrderIndex => 10.0;

		public Size Perimeter()
		{
			return new Size(20.0, 15.0);
		}

		public bool IsApplied(IRibEndNode endNode)
		{
			if (!IoC.Scene.HasDisplayModeEnabled(DisplayTanksMode.ModeId))
			{
				return false;
			}
			if (RibEndNodeProperties.NodeType(endNode) != NodeTypes.Tank)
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
			// The origin moves 13.5 left and 10 up before scaling, so a node at (100, 50) places
			// the icon origin at (86.5, 40).
			TranslateTransform translateTransform = new TranslateTransform(endNode.Location.X - 13.5, endNode.Location.Y - 10.0);
			translateTransform.Freeze();
			ctx.PushTransform(translateTransform);
			ScaleTransform scaleTransform = new ScaleTransform(1.8, 1.8);
			scaleTransform.Freeze();
			ctx.PushTransform(scaleTransform);
			ctx.DrawDrawing(_tankImage.Drawing);
			ctx.Pop();
			ctx.Pop();
		}
	}
}
