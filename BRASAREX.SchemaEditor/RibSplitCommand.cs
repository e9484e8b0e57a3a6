/*
 * Splits a scene rib (an airway) in two at a point the user picks, as an undoable scene command.
 * ExecuteInternal picks or inserts the inner node to split at and saves the rib's indicator
 * placement. SplitRib then moves everything past that node onto a new rib, which starts at the old
 * rib's moved end node. The removed segments' equipment and ventilation labels go along, as does a
 * proportional share of the user-defined length. UndoInternal uses the fields saved during Execute
 * to append the new rib's nodes, items and labels back onto the original rib, then deletes the new
 * rib.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal class RibSplitCommand : SceneCommandBase
	{
		private readonly IRib _rib;
		/// <summary>
		/// Indicator placement saved before the split and cleared on the rib, then put back by
		/// RestoreIndicators on undo.
		/// </summary>
		private double? _ribIndicatorsX;
		private double? _ribIndicatorsY;
		private double? _ribRefMarkX;
		private double? _ribRefMarkY;
		private int _segmentIndex;
		private readonly Point _insertPoint;
		/// <summary>
		/// The node the rib is cut at, either an existing inner node or one inserted by
		/// ExecuteInternal, as _splitNodeWasInserted records.
		/// </summary>
		private IRibInnerNode _splitNode;
		private bool _splitNodeWasInserted;
		/// <summary>
		/// Custom fields of the split node, which is removed from the old rib; undo gives them to
		/// the inner node it recreates when the node was not inserted.
		/// </summary>
		private FieldCollection _deletedInnerNodeFields;
		private double _initialUserDefinedLength;

		public IRib CreatedRib { get; private set; }

		public RibSplitCommand(IRib rib, Point insertPoint)
		{
			if (rib == null) throw new ArgumentNullException(nameof(rib));
			_rib = rib;
			_insertPoint = insertPoint;
		}

		/// <summary>
		/// Returns the new rib, or the unchanged rib if the node index falls outside the inner node
		/// list. The steps depend on their order: items and labels must be detached before their
		/// segments are removed, and adjacent ribs are re-pointed before the old end node moves.
		/// </summary>
		private IRib SplitRib(IRib rib, IRibInnerNode splitNode)
		{
			if (splitNode == null) throw new ArgumentNullException(nameof(splitNode));
			// Equality, not reference identity, is used to check that the node belongs to this
			// rib.
			if (splitNode.Rib == null || !splitNode.Rib.Equals(rib) || !rib.InnerNodes.Contains(splitNode)) throw new ArgumentException(nameof(splitNode));

			// Snapshot taken before nodes are removed, so AddRibItemsToNewRib can still reach the
			// nodes that move to the new rib.
			var ribInnerNodes = rib.InnerNodes.ToList();
			var splitNodeIndex = ribInnerNodes.IndexOf(splitNode);
			if (splitNodeIndex < 0 || splitNodeIndex >= ribInnerNodes.Count)
			{
				return rib; //переполнение структуры
			}
			var splittedRib = CreateNewRib(rib);

			ResetUserDefinedLength(rib, splittedRib, splitNode);
			_deletedInnerNodeFields = splitNode.CustomFields;

			var deletedRibItems = DeleteRibItemsFromOldRib(rib, splitNodeIndex);
			var deletedNodeRefMarks = DeleteNodeRefMarksFromOldRib(rib, splitNodeIndex);

			ResetAdjacentRibsConnections(rib, splittedRib);
			ConnectTwoRibs(rib, splitNode, splittedRib);
			AddRibItemsToNewRib(splittedRib, ribInnerNodes, splitNodeIndex, deletedRibItems, deletedNodeRefMarks);

			foreach (var item in IoC.RibSplitHandlers())
			{
				item.Split(rib, splittedRib);
			}

			SetNewRibLayerLevel(rib, splittedRib);
			SetNewRibMineSections(rib, splittedRib);

			IoC.Scene.AddVisualObject(splittedRib);
			IoC.Scene.AddVisualObject(splittedRib.ToNode);
			// The new rib's start node is the old end node that now sits at the split point, so it
			// is no longer an atmospheric opening and its measurements are dropped.
			splittedRib.FromNode.HasAtmosphere = false;

			foreach (var m in IoC.Measurements.MeasurementsByObject(splittedRib.FromNode.Id).ToList())
			{
				IoC.Measurements.RemoveMeasurement(m.Id);
			}

			rib.Render(false);
			splittedRib.Render(false);
			splittedRib.ToNode.Render(false);

			return splittedRib;
		}

		/// <summary>
		/// Moves the old end node to the split point and shares it as the new rib's start node, so
		/// both ribs meet at one node.
		/// </summary>
		private static void ConnectTwoRibs(IRib rib, IRibInnerNode splitNode, IRib newRib)
		{
			rib.ToNode.Location = splitNode.Location;
			rib.ToNode.Elevation = splitNode.Elevation;
			newRib.FromNode = rib.ToNode;
		}

		private static IRib CreateNewRib(IRib rib)
		{
			var splittedRib = IoC.Default.Get<IRib>();
			splittedRib.StartDate = rib.StartDate;
			splittedRib.Thickness = rib.Thickness;
			splittedRib.CustomFields = rib.CustomFields.Copy();
			// The new rib gets a copy of the old end node. ResetAdjacentRibsConnections hands it
			// the ribs that were connected there.
			splittedRib.ToNode = (IRibEndNode) rib.ToNode.Copy(false, false, false);
			splittedRib.Number = "";
			return splittedRib;
		}

		/// <summary>
		/// Splits a positive user-defined length in proportion to schema length. For example, with
		/// 100 defined, a schema length of 50 and 20 up to the split node, the old rib gets 40 and
		/// the new rib 60. The original value is kept for undo.
		/// </summary>
		private void ResetUserDefinedLength(IRib rib, IRib newRib, IRibInnerNode splitNode)
        {
			_initialUserDefinedLength = rib.UserDefinedLength;
			newRib.UserDefinedLength = 0;
			if (rib.UserDefinedLength <= 0) return;
			
			// Sum of the segments before the one that ends at the split node; the next statement
			// adds that segment, giving the length from the start to the split.
			var endRibLength = rib
				.Segments
				.TakeWhile(s => s.ToNode != splitNode)
				.Sum(s => s.SchemaLength());

			endRibLength += rib
				.Segments
				.First(s => s.ToNode == splitNode)
				.SchemaLength();

			var initialRibLength = rib.SchemaLength();

			if (initialRibLength > 0)
			{
				var oldUserDefinedLength = rib.UserDefinedLength;
				rib.UserDefinedLength = oldUserDefinedLength * endRibLength / initialRibLength;

				newRib.UserDefinedLength = 
					oldUserDefinedLength * (initialRibLength - endRibLength) / initialRibLength;
			}
				
		}

		/// <summary>
		/// Ribs joined at the old end node are moved to the new rib's end node, because the old end
		/// node is about to move to the split point.
		/// </summary>
		private static void ResetAdjacentRibsConnections(IRib rib, IRib newRib)
		{
			foreach (var adjacentRib in rib.ToNode.AdjacentRibs.Where(r => r != rib).ToList())
			{
				if (adjacentRib.FromNode == rib.ToNode)
				{
					adjacentRib.FromNode = newRib.ToNode;
				}
				else if (adjacentRib.ToNode == rib.ToNode)
				{
					adjacentRib.ToNode = newRib.ToNode;
				}
			}
		}

		private static void SetNewRibLayerLevel(IRib rib, IRib newRib)
        {
			newRib.SetLayerLevel(rib.LayerLevel);
			newRib.ToNode.SetLayerLevel(rib.ToNode.LayerLevel);
			// The old end node becomes the junction inside the old rib's level, so it moves into
			// that level when the levels differ.
			if (rib.ToNode.LayerLevel != rib.LayerLevel)
			{
				rib.ToNode.LayerLevel.RemoveVisualObject(rib.ToNode);
				rib.LayerLevel.AddVisualObject(rib.ToNode);
				rib.ToNode.Render(false);
			}
		}

		/// <summary>
		/// The new rib joins every mine section that contains the old rib.
		/// </summary>
		private static void SetNewRibMineSections(IRib rib, IRib newRib)
		{
			var sections = IoC.MineSections.Sections.ToList();
			for (var sectionIndex = 0; sectionIndex < sections.Count; sectionIndex++)
			{
				var section = sections[sectionIndex];
				if (!section.ContainsRib(rib)) continue;
				section.AddRib(newRib);
			}
		}

		/// <summary>
		/// Lists are consumed from the end because the Delete methods built them from the last
		/// segment backwards. Each pass uses one list, so there must be nodes.Count -
		/// splitNodeIndex of them. On the first pass no node is added and the items go to the new
		/// rib's only segment.
		/// </summary>
		private static void AddRibItemsToNewRib(IRib newRib, List<IRibInnerNode> nodes, int splitNodeIndex, List<List<IRibItem>> deletedRibItems, List<List<INodeRefMark>> deletedNodeRefMarks)
		{
			for (var i = splitNodeIndex; i < nodes.Count; i++)
			{
				//Добавляем секции выработки
				if (i > splitNodeIndex)
				{
					newRib.AddInnerNodeAfterLastSegment(nodes[i]);
				}
				//Добавляем оборудование (начиная с последней секции)
				foreach (var ribItem in deletedRibItems.Last())
				{
					// Floating locations were made absolute on removal and become relative to the
					// new rib's start here.
					if (ribItem.FloatingLocation != null) ribItem.FloatingLocation = ribItem.FloatingLocation - (Vector)newRib.FromNode.Location;
					ribItem.RibSegment = newRib.Segments.LastOrDefault();
				}
				//Добавляем вентиляцонные этикетки (начиная с последней секции)
				foreach (var nodeRefMark in deletedNodeRefMarks.Last())
				{
					nodeRefMark.RibSegment = newRib.Segments.LastOrDefault();
				}

				//Сдвигаем обратно на 1 элемент
				deletedRibItems.RemoveAt(deletedRibItems.Count - 1);
				deletedNodeRefMarks.RemoveAt(deletedNodeRefMarks.Count - 1);
			}
		}

		/// <summary>
		/// Walks segments from the last one down to the one after the split index. For example,
		/// with 4 segments and split index 1, it collects segments 3 and 2. Floating locations
		/// become absolute by adding the old start location.
		/// </summary>
		private static List<List<IRibItem>> DeleteRibItemsFromOldRib(IRib rib, int splitNodeIndex)
		{
			var ribSegments = rib.Segments.ToList();
			var deletedRibItems = new List<List<IRibItem>>();
			for (int i = ribSegments.Count - 2; i >= splitNodeIndex; i--)
			{
				var ribItems = ribSegments[i + 1].Items.ToList();
				foreach (var ribItem in ribItems)
				{
					if (ribItem.FloatingLocation != null) ribItem.FloatingLocation = ribItem.FloatingLocation + (Vector)rib.FromNode.Location;
					ribItem.RibSegment = null;
				}
				deletedRibItems.Add(ribItems);
			}
			return deletedRibItems;
		}

		/// <summary>
		/// Also removes one inner node per collected segment, which includes the split node itself.
		/// For this reason it must run after DeleteRibItemsFromOldRib, which reads the same segment
		/// list.
		/// </summary>
		private static List<List<INodeRefMark>> DeleteNodeRefMarksFromOldRib(IRib rib, int splitNodeIndex)
		{
			var deletedNodeRefMarks = new List<List<INodeRefMark>>();

			var ribSegments = rib.Segments.ToList();
			for (int i = ribSegments.Count - 2; i >= splitNodeIndex; i--)
			{
				var nodeRefMarks = ribSegments[i + 1].NodeRefMarks.ToList();
				foreach (var nodeRefMark in nodeRefMarks)
				{
					nodeRefMark.RibSegment = null;
				}
				deletedNodeRefMarks.Add(nodeRefMarks);
				rib.RemoveLastInnerNode();
			}
			return deletedNodeRefMarks;
		}

		public override string DisplayName => IoC.LanguageIsEnglish ? "Splitting an airway" : "Разделение выработки";

		protected override bool ExecuteInternal()
		{
			// A rib with fewer than two nodes cannot be split, and the command reports failure.
			if (_rib.AllNodes.Count() < 2) return false;

			IRibNode splittingNode = _rib.ClosestNode(_insertPoint, out var distance);

			// An end node cannot be a split point, so a new inner node is inserted at the picked
			// point instead.
			if (splittingNode is IRibEndNode)
			{
				_splitNode = _rib.AddInnerNode(_insertPoint);
				_splitNode.AlignElevation();
				_splitNodeWasInserted = true;
			}

			else if (distance > (splittingNode as IRibInnerNode).Radius)
			{
				// точка приема над выработкой
				_splitNode = _rib.AddInnerNode(_insertPoint);
				_splitNode.AlignElevation();
				_splitNodeWasInserted = true;
			}
			else
                {
				// точка приема предсуществующая
				_splitNode = (IRibInnerNode)splittingNode;
			}

			// Indicators are cleared during the split and restored only by undo.
			_ribIndicatorsX = ObjectWithIndicators.IndicatorsX(_rib);
			_ribIndicatorsY = ObjectWithIndicators.IndicatorsY(_rib);
			_ribRefMarkX = ObjectWithIndicators.IndicatorsRefMarkX(_rib);
			_ribRefMarkY = ObjectWithIndicators.IndicatorsRefMarkY(_rib);
			_segmentIndex = ObjectWithIndicators.IndicatorsSegmentIndex(_rib);

			ObjectWithIndicators.SetIndicatorsX(_rib, null);
			ObjectWithIndicators.SetIndicatorsY(_rib, null);
			ObjectWithIndicators.SetIndicatorsRefMarkX(_rib, null);
			ObjectWithIndicators.SetIndicatorsRefMarkY(_rib, null);
			ObjectWithIndicators.SetIndicatorsSegmentIndex(_rib, -1);

			CreatedRib = SplitRib(_rib, _splitNode);
			CreatedRib.RefreshAll();
			IoC.Scene.RaiseVisualObjectChanged(_rib);
			return true;
		}

		/// <summary>
		/// Does nothing if Execute never created a rib.
		/// </summary>
		protected override void UndoInternal()
		{
			if (CreatedRib == null) return;

			// Captured before RestoreSplitSegment, which may add a segment, because the index
			// mapping is based on this count.
			var oldSegmentsCount = _rib.Segments.Count;

			RestoreSplitSegment();

			_rib.ToNode = CreatedRib.ToNode;

			RestoreRibItems(oldSegmentsCount);
			RestoreNodeRefMarks(oldSegmentsCount);

			DeleteCommand.DeleteVisualObject(CreatedRib);

			_rib.UserDefinedLength = _initialUserDefinedLength;
			RestoreIndicators();

			_rib.Render(false);
			IoC.Scene.RaiseVisualObjectChanged(_rib);
		}

		/// <summary>
		/// If the split node was inserted, the old last segment and the new first segment merge
		/// into one. Offsets on the new first segment grow by the old segment's length. Otherwise a
		/// node with the saved fields is recreated at the junction.
		/// </summary>
		private void RestoreSplitSegment()
		{
			var splittedRibFirstSegment = CreatedRib.FirstSegment;
			var oldRibLastSegment = _rib.LastSegment;
			if (splittedRibFirstSegment == null || oldRibLastSegment == null) return;

			if (_splitNodeWasInserted)
			{
				var segmentLength = oldRibLastSegment.Length;
				foreach (var ribItem in splittedRibFirstSegment.Items)
				{
					ribItem.RibSegmentOffset += segmentLength;
				}
				foreach (var nodeMark in splittedRibFirstSegment.NodeRefMarks)
				{
					nodeMark.RibSegmentOffset += segmentLength;
				}
			}
			else
			{
				var node = IoC.Default.Get<IRibInnerNode>();
				node.Location = _rib.ToNode.Location;
				node.CustomFields = _deletedInnerNodeFields;
				_rib.AddInnerNodeAfterLastSegment(node);
			}
		}

		private void RestoreIndicators()
		{
			ObjectWithIndicators.SetIndicatorsX(_rib, _ribIndicatorsX);
			ObjectWithIndicators.SetIndicatorsY(_rib, _ribIndicatorsY);

			ObjectWithIndicators.SetIndicatorsRefMarkX(_rib, _ribRefMarkX);
			ObjectWithIndicators.SetIndicatorsRefMarkY(_rib, _ribRefMarkY);

			ObjectWithIndicators.SetIndicatorsSegmentIndex(_rib,_segmentIndex);
		}

		private void RestoreRibItems(int oldRibSegmentCount)
		{
			// Grouping is done before the nodes move, while the item segments still carry the new
			// rib's indices.
			var newRibSegmentsByIndex = CreatedRib.Items.GroupBy(i => i.RibSegment.Index).ToList();

			foreach (var node in CreatedRib.InnerNodes)
			{
				_rib.AddInnerNodeAfterLastSegment(node);
			}

			foreach (var newRibItemsForSegment in newRibSegmentsByIndex)
			{
				// Maps the new rib's segment index to the restored rib. With 2 old segments, new
				// segment 0 maps to 1 when the node was inserted (merged segment) and to 2
				// otherwise (after the recreated node). Items with no matching segment are
				// skipped.
				int ribSegmentIndex = (newRibItemsForSegment.Key + oldRibSegmentCount - (_splitNodeWasInserted ? 1 : 0));
				var oldRibSegment = _rib.Segments.FirstOrDefault(s => s.Index == ribSegmentIndex);
				if (oldRibSegment == null) continue;

				foreach (var ribItem in newRibItemsForSegment)
				{
					// Converts the location to absolute using the new rib's start, then to
					// relative using the original rib's start.
					if (ribItem.FloatingLocation != null) ribItem.FloatingLocation = ribItem.FloatingLocation + (Vector)CreatedRib.FromNode.Location;
					ribItem.RibSegment = oldRibSegment;
					if (ribItem.FloatingLocation != null) ribItem.FloatingLocation = ribItem.FloatingLocation - (Vector)_rib.FromNode.Location;
				}
			}
		}

		private void RestoreNodeRefMarks(int oldRibSegmentCount)
		{
			var newRibSegmentsByIndex = CreatedRib.NodeRefMarks.GroupBy(i => i.RibSegment.Index).ToList();

			foreach (var newRibItemsForSegment in newRibSegmentsByIndex)
			{
				// Same index mapping as RestoreRibItems. Labels then recompute their position on
				// the restored segment.
				int ribSegmentIndex = (newRibItemsForSegment.Key + oldRibSegmentCount - (_splitNodeWasInserted ? 1 : 0));
				var oldRibSegment = _rib.Segments.FirstOrDefault(s => s.Index == ribSegmentIndex);
				if (oldRibSegment == null) continue;

				foreach (var nodeRefMark in newRibItemsForSegment)
				{
					nodeRefMark.RibSegment = oldRibSegment;
					nodeRefMark.RecalculateLocation();
				}
			}
		}
	}
}
