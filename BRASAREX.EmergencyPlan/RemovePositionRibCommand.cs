/*
 * Undoable command that removes one rib link from a main position. When the last link goes, the
 * position is switched to apply to all ribs and observers are notified. Undo re-adds the rib with
 * its saved position-color setting and restores the earlier all-ribs value. The highlight changes
 * only while a rib selection for the same position is running.
 */
using System;
using System.Linq;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
	internal class RemovePositionRibCommand : SceneCommandBase
	{
		private readonly INode _position;
		private readonly Guid _ribId;
		private PositionRib _link;
		private bool _initialIsForAllRibs;

		public RemovePositionRibCommand(INode position, Guid ribId)
		{
			if (position is null)
				throw new ArgumentNullException("position");

			_position = PositionProperties.MainPosition(position);
			_ribId = ribId;
		}

		public override string DisplayName
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
					return "Удаление места действия позиции";
				else
					return "Removing the hazard's location";
			}
		}

		protected override bool ExecuteInternal()
		{
			_link = PositionProperties.Rib(_position, _ribId);
			if (_link == null)
				return false;
			// Saved before removal, because emptying the list forces the value to true and Undo
			// must put the original back.
			_initialIsForAllRibs = PositionProperties.IsForAllRibs(_position);
			PositionProperties.RemoveRib(_position, _ribId);
			if (!PositionProperties.Ribs(_position).Any())
			{
				PositionProperties.SetIsForAllRibs(_position, true);
				IoC.Scene.RaiseVisualObjectChanged(_position);
			}
			var rib = IoC.Scene.Rib(_ribId);
			// A rib missing from the scene is skipped here, but the link removal above still
			// stands.
			if (rib != null && AlgorithmIsRunning)
				rib.IsHighlighted = false;
			rib?.Render();

			return true;
		}

		private bool AlgorithmIsRunning
		{
			get
			{
				var algorithm = IoC.Algorithm.Current as SelectPositionRibsAlgorithm;
				return algorithm is not null &&
					!algorithm.IsFinishedOrCancelled &&
					algorithm.Position == _position;
			}
		}

		protected override void UndoInternal()
		{
			// Null when Execute found no link, so there is nothing to restore.
			if (_link is null)
				return;

			var rib = IoC.Scene.Rib(_ribId);

			if (rib is null)
				return;

			// The saved HasPositionColor from the removed link is reapplied.
			PositionProperties.AddRib(_position, rib, _link.HasPositionColor);
			if (AlgorithmIsRunning)
				rib.IsHighlighted = true;
			PositionProperties.SetIsForAllRibs(_position, _initialIsForAllRibs);
			IoC.Scene.RaiseVisualObjectChanged(_position);
			rib.Render();
		}
	}
}
