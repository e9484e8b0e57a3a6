/*
 * Undoable command that clears one or more escapeway type flags from the escapeway linking a main
 * position to a rib, deleting the link when no flags remain. Execute saves the former type for
 * Undo and clears the rib's always-shown reserve flag when no position still has a reserve
 * escapeway on that rib. It also drops the highlight if an escapeway selection run for this
 * position no longer sees a main flag. Undo re-adds or resets the link, and restores the highlight
 * and reserve flag only during such a run.
 */
using System;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
	internal class RemoveEscapewayCommand : SceneCommandBase
	{
		private readonly INode _position;
		private readonly Guid _ribId;
		private bool _initialEmergencyEscapeIsShown;

		public RemoveEscapewayCommand(PositionEscapeWay escapeway)
			: this (escapeway.Position, escapeway.RibId, escapeway.Type)
		{ }

		public RemoveEscapewayCommand(INode position, Guid ribId, EscapewayTypes type)
		{
			if (position is null)
				throw new ArgumentNullException("position");

			// The node is replaced by its main position, and that is the node compared with the
			// running algorithm's Position.
			_position = PositionProperties.MainPosition(position);
			_ribId = ribId;
			TypeToRemove = type;
		}

		public override string DisplayName
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
					return "Удаление эвакуационного выхода";
				else
					return "Removing the escapeway";
			}
		}

		public EscapewayTypes TypeToRemove { get; private set; }

		public EscapewayTypes TypeToRestore { get; private set; }

		protected override bool ExecuteInternal()
		{
			var escapeway = PositionProperties.Escapeway(_position, _ribId);
			if (escapeway == null)
				return false;

			// Saved before the mask is applied, so Undo reinstates the full original flags.
			TypeToRestore = escapeway.Type;

			var rib = IoC.Scene.Rib(_ribId);

			if (rib is null)
				return false;

			// If TypeToRemove shares no flag with the link, the command fails and nothing changes.
			// If the link holds only Main and Main is removed, newTypes is None and the link is
			// deleted.
			if ((TypeToRemove & escapeway.Type) == EscapewayTypes.None)
				return false;

			var newTypes = escapeway.Type & ~TypeToRemove;
			if (newTypes == EscapewayTypes.None)
				PositionProperties.RemoveEscapeway(_position, _ribId);
			else
				PositionProperties.SetEscapewayType(_position, rib, newTypes);

			// Saved so that Undo can switch the reserve flag back on during a running selection.
			_initialEmergencyEscapeIsShown = RibProperties.ReserveEscapewayAlwaysShown(rib);
			// Checks every position node, including this one after its update, for a link on this
			// rib that still reports IsReserve.
			var anotherReserveEscapewayExists = IoC.Scene.Nodes(Position.CodeValue).
				Select(p => PositionProperties.Escapeway(p, _ribId)).
				Where(l => l != null && l.IsReserve).
				Any();
			if (!anotherReserveEscapewayExists)
				RibProperties.SetReserveEscapewayAlwaysShown(rib, false);

			// While the selection runs, only main escapeways stay highlighted.
			if (AlgorithmIsRunning && (newTypes & EscapewayTypes.Main) == EscapewayTypes.None)
				rib.IsHighlighted = false;

			rib.Render();

			return true;
		}

		private bool AlgorithmIsRunning
		{
			get
			{
				var algorithm = IoC.Algorithm.Current as SelectEscapewaysAlgorithm;
				return algorithm is not null &&
					!algorithm.IsFinishedOrCancelled &&
					algorithm.Position == _position;
			}
		}

		/// <summary>
		/// Uses TypeToRestore, so a link that was deleted is re-created and a trimmed link gets its
		/// old flags back.
		/// </summary>
		protected override void UndoInternal()
		{
			var rib = IoC.Scene.Rib(_ribId);

			if (rib is null)
				return;

			var escapeway = PositionProperties.Escapeway(_position, _ribId);
			if (escapeway == null)
				PositionProperties.AddEscapeway(_position, rib, TypeToRestore);
			else
				PositionProperties.SetEscapewayType(_position, rib, TypeToRestore);

			if (AlgorithmIsRunning)
			{
				if (_initialEmergencyEscapeIsShown)
					RibProperties.SetReserveEscapewayAlwaysShown(rib, true);

				rib.IsHighlighted = true;
			}

			rib.Render();
		}
	}
}
