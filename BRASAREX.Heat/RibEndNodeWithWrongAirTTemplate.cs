/*
 * Marks rib end nodes whose stored air temperature disagrees with the value from
 * CalculateMixedAirT. While the matching display mode is on, it draws a translucent red disc, 1.5
 * times the node radius, over each such node.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.Heat
{
	internal class RibEndNodeWithWrongAirTTemplate : RibEndNodePreRenderTemplateBase
	{
		public static readonly double Epsilon = 0.1;

		public override double OrderIndex => 1.0;

		public override Size Perimeter()
		{
			return new Size(30.0, 30.0);
		}

		public override bool IsApplied(IRibEndNode endNode)
		{
			if (base.Scene.HasDisplayModeEnabled(DisplayRibEndNodesWithWrongAirTMode.ModeId))
			{
				return AirTIsWrong(endNode);
			}
			return false;
		}

		public static bool AirTIsWrong(IRibEndNode endNode)
		{
			if (endNode == null)
			{
				throw new ArgumentNullException("endNode");
			}
			double airT = endNode.AirT();
			double mixedAirT = endNode.CalculateMixedAirT();
			// Values within 0.1 of each other count as equal. For example, 20.05 against 20.0
			// differs by 0.05 and gets no mark, while 20.2 against 20.0 differs by 0.2 and is
			// marked. A NaN in either value makes this test false, so that node is marked.
			if (Math.Abs(airT - mixedAirT) < Epsilon)
			{
				return false;
			}
			return true;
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
			// Render re-checks IsApplied itself, so it draws only when the mode is on and the
			// temperatures differ, whatever node it is given.
			if (!IsApplied(ribEndNode))
			{
				return;
			}
			ctx.DrawEllipse(base.RenderCache.SolidColorBrush(StandardColors.DesignerRed, 0.6), null, ribEndNode.Location, ribEndNode.Radius * 1.5, ribEndNode.Radius * 1.5);
        }
    }
}
