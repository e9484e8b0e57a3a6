/*
 * Undoable command that removes one rescue party's route through one rib for a main position,
 * matched on both rib id and party id. Execute and Undo re-render the rib, and change its
 * highlight only while a route selection for the same position and party is running. Both then ask
 * the ribbon view model, when one exists, to repopulate its modes.
 */
using System;
using System.Linq;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
	internal class RemoveRescueRouteCommand : SceneCommandBase
	{
		private readonly INode _position;
		private readonly Guid _ribId;
		private readonly string _rescuePartyId;

		public RemoveRescueRouteCommand(INode position, Guid ribId, string rescuePartyId)
		{
			if (position is null)
				throw new ArgumentNullException("position");
			if (rescuePartyId == null)
				throw new ArgumentNullException("rescuePartyId");

			_position = PositionProperties.MainPosition(position);
			_ribId = ribId;
			_rescuePartyId = rescuePartyId;
		}

		public override string DisplayName
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
					return "Удаление пути подхода отряда горноспасателей";
				else
					return "Removing the rescue party's route";
			}
		}

		protected override bool ExecuteInternal()
		{
			// Matching on both keys lets other parties' routes through the same rib survive. A
			// missing route returns false without any change.
			var rescueRoute = PositionProperties.RescueRoutes(_position).
				FirstOrDefault(l => l.RibId == _ribId && l.RescuePartyId == _rescuePartyId);
			if (rescueRoute == null)
				return false;

			PositionProperties.RemoveRescueRoute(_position, _ribId, _rescuePartyId);

			var rib = IoC.Scene.Rib(_ribId);
			if (rib != null && AlgorithmIsRunning)
				rib.IsHighlighted = false;
			rib?.Render();

			RibbonBrasarexTabVM.Default?.PopulateModes();
			return true;
		}

		private bool AlgorithmIsRunning
		{
			get
			{
				var selectRoutesAlgorithm = IoC.Algorithm.Current as SelectRescueRoutesAlgorithm;
				// All four conditions must hold; a run for another party on the same position
				// leaves the highlight untouched.
				return selectRoutesAlgorithm is not null &&
					!selectRoutesAlgorithm.IsFinishedOrCancelled &&
					selectRoutesAlgorithm.Position == _position &&
					selectRoutesAlgorithm.RescuePartyId == _rescuePartyId;
			}
		}

		protected override void UndoInternal()
		{
			var rib = IoC.Scene.Rib(_ribId);
			// If the rib has left the scene, the route is not re-added, but the ribbon is still
			// refreshed.
			if (rib != null)
			{
				PositionProperties.AddRescueRoute(_position, rib, _rescuePartyId);
				if (AlgorithmIsRunning)
					rib.IsHighlighted = true;
				rib.Render();
			}

			RibbonBrasarexTabVM.Default?.PopulateModes();
		}
	}
}
