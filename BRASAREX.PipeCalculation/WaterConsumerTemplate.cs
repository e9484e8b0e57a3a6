/*
 * Draws a consumer icon over rib end nodes whose consumer type is the conventional sign, picking
 * the on or off drawing from the node's turned-on state. Both drawings are loaded into fields once
 * per template instance. Render checks layer visibility and IsApplied, pushes a translate and a
 * scale transform, draws, and then pops both.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;

namespace BRASAREX.PipeCalculation
{
	internal class WaterConsumerTemplate : IRibEndNodePostRenderTemplate
	{
		public const double IconScale = 1.8;

		private DrawingImage _consumerOnImage = UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/consumer_on.xaml");

		private DrawingImage _consumerOffImage = UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/consumer_off.xaml");

		public double OrderIndex => 10.0;

		public Size Perimeter()
		{
			return new Size(30.0, 35.0);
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
			if (RibEndNodeProperties.ConsumerType(endNode) != ConsumerTypes.ConventionalSign)
			{
				return false;
			}
			return true;
		}

		public void Render(IRibEndNode endNode, DrawingContext ctx)
		{
			try
			{
				if (endNode == null)
				{
					throw new ArgumentNullException("endNode");
				}
				if (ctx == null)
				{
					throw new ArgumentNullException("ctx");
				}
				// A node with no layer, or on a hidden layer, is skipped before IsApplied runs.
				if (endNode.Layer == null || !endNode.Layer.IsVisibleOnSchema || !IsApplied(endNode))
				{
					return;
				}
				// The origin moves 7.5 left and 7.5 up before scaling, so a node at (100, 50)
				// starts the icon at (92.5, 42.5). The 1.8 scale that follows affects only the
				// drawing.
				TranslateTransform translateTransform = new TranslateTransform(endNode.Location.X - 7.5, endNode.Location.Y - 7.5);
				translateTransform.Freeze();
				ctx.PushTransform(translateTransform);
				ScaleTransform scaleTransform = new ScaleTransform(1.8, 1.8);
				scaleTransform.Freeze();
				ctx.PushTransform(scaleTransform);
				if (RibEndNodeProperties.IsTurnedOn(endNode))
				{
					ctx.DrawDrawing(_consumerOnImage.Drawing);
				}
				else
				{
					ctx.DrawDrawing(_consumerOffImage.Drawing);
				}
				// The two pops match the two pushes; without them the transforms would carry over
				// into later drawing on the same context.
				ctx.Pop();
				ctx.Pop();
			}
			catch (Exception ex)
			{
				// Writes the exception to the console and then rethrows it unchanged.
				Console.WriteLine(ex);
				throw;
			}
		}
	}
}
