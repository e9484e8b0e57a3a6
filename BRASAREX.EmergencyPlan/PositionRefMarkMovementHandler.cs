/*
 * Handles moving a position node's reference mark along the ribs. At each step the mark snaps to
 * the nearest visible rib segment when the point is within half that rib's thickness plus a fixed
 * margin, and it stores the segment and the distance from the segment's start node. Move must come
 * first: it captures the mark and its initial segment and offset, and MoveNext, Stop and Restore
 * do nothing until then. Restore returns the mark to the captured place; Stop only re-renders the
 * node.
 */
using System.Linq;
using System.Windows;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
	internal class PositionRefMarkMovementHandler : IVisualObjectMovementHandler
	{
		/// <summary>
		/// A margin added to half the rib thickness. For a rib 10 thick, snapping happens within 5
		/// + 15 = 20 of the point.
		/// </summary>
		private const double MinFloatingDistance = 15.0;

		private INodeRefMark _refMark;
		private IRibSegment _ribSegment;
		private IRibSegment _initialSegment;
		private double _initialOffset;

		public double Priority => 7.0;

		public bool IsApplicable(IVisualObject visualObject, Point currentPosition)
		{
			if (visualObject is not INodeRefMark refMark)
				return false;

			if (!refMark.Node.IsPosition())
				return false;

			// Applies only when this mark is both the last selected object and the sole selection.
			return IoC.Scene.LastSelected == visualObject && IoC.Scene.SelectedObjects.Count() == 1;
		}

		public bool Move(IVisualObject visualObject, Vector vector, Point newLocation)
		{
			_refMark = (visualObject as INodeRefMark) ??
				throw new System.ArgumentNullException("visualObject");
			if (_refMark is null)
				return false;

			// Resetting per gesture keeps a segment from a previous drag from leaking into this
			// one.
			_ribSegment = null;
			_initialSegment = _refMark.RibSegment;
			_initialOffset = _refMark.RibSegmentOffset;

			MoveNext(vector, newLocation);

			return true;
		}

		public void MoveNext(Vector vector, Point newLocation)
		{
			if (_refMark is null)
				return;

			// While the mark's layer is hidden on the schema, moves are ignored and the mark stays
			// where it is.
			if (!_refMark.Layer.IsVisibleOnSchema)
				return;

			var (closestRibSegment, minDistance) = FindClosestRibSegment(newLocation);
			// Beyond the threshold nothing is changed, so the mark keeps its last snapped segment
			// and offset.
			if (closestRibSegment is not null && minDistance < closestRibSegment.Rib.Thickness / 2 + MinFloatingDistance)
			{
				// Re-queried to get the projected point on the chosen rib. The offset is that
				// point's distance from the segment's FromNode.
				_ribSegment = closestRibSegment.Rib.ClosestSegment(newLocation, out Point floatingPoint);
				_refMark.RibSegment = _ribSegment;
				_refMark.RibSegmentOffset = floatingPoint.DistanceTo(_ribSegment.FromNode.Location);

				_ribSegment.AddNodeRefMark(_refMark);
			}
		}

		private static (IRibSegment closestSegment, double distance) FindClosestRibSegment(Point newLocation)
		{
			// Only ribs intersecting a 20 by 20 box centred on the point are examined. If no
			// visible rib is found, the result is null with distance double.MaxValue.
			var nearRect = new Rect(
								new Point(newLocation.X - 10, newLocation.Y - 10),
								new Point(newLocation.X + 10, newLocation.Y + 10));

			IRibSegment closestSegment = null;
			double closestDistance = double.MaxValue;

			var ribs = IoC.Scene.Ribs().Where(r => r.IsInside(nearRect, false)).ToList();
			foreach (var rib in ribs)
			{
				if (!rib.IsVisible)
					continue;

				var segment = rib.ClosestSegment(newLocation, out Point floatingPoint);
				if (floatingPoint.DistanceIsLessThan(newLocation, closestDistance))
				{
					closestDistance = floatingPoint.DistanceTo(newLocation);
					closestSegment = segment;
				}
			}

			return (closestSegment, closestDistance);
		}

		public void Stop()
		{
			_refMark?.Node.Render();
		}

		public void Restore()
		{
			if (_refMark is null)
				return;

			_refMark.RibSegment = _initialSegment;
			_refMark.RibSegmentOffset = _initialOffset;
			_refMark.RecalculateLocation();
		}

		public IVisualObjectMovementHandler CreateNew()
		{
			// Each gesture gets a fresh instance, so the captured initial state is not shared
			// between drags.
			return new PositionRefMarkMovementHandler();
		}
	}
}
