/*
 * Finds ribs that lead from a position to the end rib and records them as the position's
 * escapeways. Select resolves the position's ribs and can spread smoke over them first. It then
 * searches from both ends of each rib, with RibIsPassable and the bypass flags pruning the search.
 * Removals of old escapeways and additions of new ones run at once and are registered together as
 * one container command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
	internal class AutomaticEscapeRibSelectionTask
	{
		private bool _bypassNotPassableRibs;
		private bool _bypassRibsWithSmoke;

		public INode Position { get; private set; }
		public IRib EndRib { get; private set; }

		public AutomaticEscapeRibSelectionTask(INode position, IRib endRib)
		{
			if (position == null)
			{
				throw new ArgumentNullException("position");
			}
			if (endRib == null)
			{
				throw new ArgumentNullException("endRib");
			}

			Position = position;
			EndRib = endRib;
			// Existing escapeways are replaced unless a caller clears this flag.
			DeletePrevious = true;
		}

		public bool DeletePrevious { get; set; }

		public bool BypassNotPassableRibs
		{
			get { return _bypassNotPassableRibs; }
			set { _bypassNotPassableRibs = value; }
		}

		public bool BypassRibsWithSmoke
		{
			get { return _bypassRibsWithSmoke; }
			set { _bypassRibsWithSmoke = value; }
		}

		public bool ReserveEscapeways { get; set; }

		public VentMode SelectedVentMode { get; set; }

		/// <summary>
		/// Listed ids whose rib no longer exists in the scene are skipped.
		/// </summary>
		private IEnumerable<IRib> PositionRibs()
		{
			IScene scene = IoC.Scene;
			foreach (PositionRib positionRib in PositionProperties.Ribs(Position))
			{
				IRib rib = scene.Rib(positionRib.RibId);
				if (rib != null)
				{
					yield return rib;
				}
			}
		}

		private void RemoveOldEscapeRibs(ContainerCommand containerCommand)
		{
			IScene scene = IoC.Scene;
			foreach (PositionEscapeWay escapeway in PositionProperties.Escapeways(Position))
			{
				// Escapeways whose rib has left the scene are not touched. The escapeway type
				// passed follows the current ReserveEscapeways flag.
				if (scene.Rib(escapeway.RibId) != null)
				{
					ISceneCommand command = new RemoveEscapewayCommand(escapeway.Position, escapeway.RibId, ReserveEscapeways ? EscapewayTypes.Reserve : EscapewayTypes.Main).Execute();
					containerCommand.Add(command);
				}
			}
		}

		private bool RibIsPassable(IRib rib)
		{
			if (_bypassNotPassableRibs)
			{
				if (RibProperties.IsNotPassable(rib))
				{
					return false;
				}

				// An item blocks the rib only when its template enables the not-passable property
				// and the item itself is flagged.
				if (rib.Items.Any(i => i.Template.HasPropertyEnabled(RibItemTemplateBase.IsNotPassableProperty) && RibItemProperties.IsNotPassable(i)))
				{
					return false;
				}
			}

			if (_bypassRibsWithSmoke && RibProperties.HasSmoke(rib))
			{
				return false;
			}

			return true;
		}

		private IEnumerable<IRib> EscapePath(IRib startRib, IRibEndNode startEndNode, IEnumerable<IRib> positionRibs)
		{
			Dictionary<Guid, IRib> positionRibIds = positionRibs.ToDictionary(r => r.Id);
			// The search may enter only ribs that are outside the position and that pass
			// RibIsPassable, so a route never runs back through the position's own ribs.
			PathSearchTask.SearchPath(startRib, EndRib, startEndNode, (endNode, rib) => !positionRibIds.ContainsKey(rib.Id) && RibIsPassable(rib), null);
			return PathSearchTask.Path(startRib, EndRib);
		}

		public bool Select()
		{
			List<IRib> positionRibs = PositionRibs().ToList();
			// A position with no resolvable ribs counts as success and changes nothing.
			if (!positionRibs.Any())
			{
				return true;
			}

			if (_bypassRibsWithSmoke)
			{
				// Smoke is distributed before any search, so the smoke test in RibIsPassable runs
				// after this step.
				new EscapewaySmokeDistributionTask().Initialize(SelectedVentMode).Run(PositionProperties.Ribs(Position).Select(l => IoC.Scene.Rib(l.RibId)).Where(r => r != null).ToArray());
			}

			Dictionary<Guid, IRib> escapeRibs = new Dictionary<Guid, IRib>();
			// Both ends of each rib are tried. A rib found by several paths is kept once, by Id.
			positionRibs.ForEach(positionRib =>
			{
				foreach (IRib rib in EscapePath(positionRib, positionRib.FromNode, positionRibs).Where(r => !escapeRibs.ContainsKey(r.Id)))
				{
					escapeRibs.Add(rib.Id, rib);
				}
				foreach (IRib rib in EscapePath(positionRib, positionRib.ToNode, positionRibs).Where(r => !escapeRibs.ContainsKey(r.Id)))
				{
					escapeRibs.Add(rib.Id, rib);
				}
			});
			ContainerCommand containerCommand = new ContainerCommand((string)null);
			if (DeletePrevious)
			{
				RemoveOldEscapeRibs(containerCommand);
			}
			foreach (IRib rib in escapeRibs.Values)
			{
				AddEscapewayCommand command = new AddEscapewayCommand(Position, rib)
				{
					ReserveEscapeway = ReserveEscapeways
				};
				command.Execute();
				containerCommand.Add(command);
			}
			containerCommand.Register();

			// Returns false when no route was found, even if old escapeways were already removed.
			return escapeRibs.Count > 0;
		}
	}
}
