/*
 * While the water-shortage display mode is on, marks turned-on consumer nodes that get less water
 * than they demand by drawing a red disc under the node. HasWaterShortage is static and holds the
 * rule by itself, so callers can test a node without the mode check that IsApplied adds.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;

namespace BRASAREX.PipeCalculation
{
	internal class WaterShortageTemplate : RibEndNodePreRenderTemplateBase
	{
		public override double OrderIndex => 10.0;

		public override Size Perimeter()
		{
			return new Size(30.0, 30.0);
		}

		public override bool IsApplied(IRibEndNode endNode)
		{
			if (!base.Scene.HasDisplayModeEnabled(DisplayWaterShortageMode.ModeId))
			{
				return false;
			}
			return HasWaterShortage(endNode);
		}

		public static bool HasWaterShortage(IRibEndNode node)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}
			if (RibEndNodeProperties.NodeType(node) != NodeTypes.Consumer)
			{
				return false;
			}
			if (!RibEndNodeProperties.IsTurnedOn(node))
			{
				return false;
			}
			double waterBalance = RibEndNodeProperties.CalculateWaterBalance(node);
			double flowDemand = RibEndNodeProperties.FlowDemand(node);
			// The comparison is strict: a balance of 0.8 against a demand of 1.0 is a shortage,
			// while equal values are not.
			return waterBalance < flowDemand;
		}

		public override void Render(IRibEndNode ribEndNode, DrawingContext ctx)
		{
			if (ribEndNode == null)
			{
				throw new ArgumentNullException("ribEndNode");
			}
			if (ctx == null)
			{
				throw new ArgumentNullException("ctx");
			}
			if (IsApplied(ribEndNode))
			{
				// A radius of 15 fills the 30 by 30 perimeter; the brush is red and comes from the
				// render cache with a 0.3 argument.
				ctx.DrawEllipse(base.RenderCache.SolidColorBrush(Colors.Red, 0.3), null, ribEndNode.Location, 15.0, 15.0);
			}
		}
	}
}
