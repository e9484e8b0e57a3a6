/*
 * Builds candidate ErPath routes from an incident position across the scene's rib graph and
 * collects them in a list that Paths exposes read-only. Each public Find method first reloads the
 * position's ribs into a shared set. FindPaths and FindRescueRoutesPaths also load a target rib
 * set, pair end nodes next to the position with dead-end nodes of the target network, and run
 * PathSearchTask between them over target ribs only. The escape-way methods instead take the
 * position's escapeway links and enumerate every branch leading away from the position by
 * depth-first recursion, skipping rib sets already collected. Results accumulate across calls,
 * since no method clears the path list.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.EmergencyPlan
{
	internal partial class ErPathSelectionTask
	{
		/// <summary>
		/// Both arguments are required; a null for either throws ArgumentNullException before any
		/// state is set.
		/// </summary>
		public ErPathSelectionTask(INode position, ErPath pathType)
		{
			Position = position ?? throw new ArgumentNullException("position");
			PathType = pathType ?? throw new ArgumentNullException("pathType");
		}
		#region Свойства

		/// <summary>
		/// Filled by every Find method and never cleared, so repeated calls append to the results
		/// of earlier ones.
		/// </summary>
		private readonly List<ErPath> _paths = new List<ErPath>();

		/// <summary>
		/// Гор. выработки, на которых обнаружен очаг ЧС
		/// </summary>
		private HashSet<IRib> _positionRibs = new HashSet<IRib>();

		/// <summary>
		/// Гор. выработки по которым заложены основные пути ВШ для очага, которым прадлежит проверяемый маршрут
		/// </summary>
		private HashSet<IRib> _positionMainPathsRibs = new HashSet<IRib>();

		/// <summary>
		/// Гор. выработки по которым заложены запасные пути ВШ для очага, которым прадлежит проверяемый маршрут
		/// </summary>
		private HashSet<IRib> _positionSidePathsRibs = new HashSet<IRib>();

		/// <summary>
		/// Выработки, соответствующие типу путей
		/// </summary>
		private HashSet<IRib> _targetRibs = new HashSet<IRib>();

		/// <summary>
		/// Узел с сущностью загрузки (из которой идет поиск ВШ)
		/// </summary>
		public INode Position { get; private set; }

		/// <summary>
		/// Template for results: FindPaths and FindRescueRoutesPaths clone it per found route, and
		/// the escape-way methods cast it to EscapewayPath, so those two need that concrete type or
		/// the cast throws.
		/// </summary>
		public ErPath PathType { get; private set; }

		/// <summary>
		/// Возможные пути от точки аварии с заданным ErPath
		/// </summary>
		public IList<ErPath> Paths { get { return _paths.AsReadOnly(); } }
		#endregion

		#region Публичные методы

		public void FindRescueRoutesPaths()
		{
			PopulatePositionRibs();

			// Each tuple is one rescue route; Item1 becomes the result's PartyName and Item3 is
			// the rib set the search is confined to.
			List<Tuple<string, string, HashSet<IRib>>> rescueRoutes = PathType.TargetRescueRibs(Position);

			for (int i = 0; i < rescueRoutes.Count; i++)
			{
				// The search predicate below reads this field, not a captured copy, so each
				// route's search is limited to that route's own ribs.
				_targetRibs = rescueRoutes[i].Item3;

				// Here the end nodes come from the route's ribs rather than the position's;
				// PositionRib below then keeps only nodes that also touch a position rib.
				var positionEndPoints = PositionEndPoints(_targetRibs.ToArray());
				var distantEndPoints = DistantEndPoints();

				for (int p = 0; p < positionEndPoints.Count; p++)
				{
					for (int d = 0; d < distantEndPoints.Count; d++)
					{
						var positionEndPoint = positionEndPoints[p];
						var distantEndPoint = distantEndPoints[d];

						// выработка, в которой находимся
						var startRib = PositionRib(positionEndPoint);

						if (startRib == null)
						{
							continue;
						}

						// выработка аварийного пути
						var targetRib = TargetRib(distantEndPoint);

						if (targetRib == null)
						{
							continue;
						}

						var path = PathType.Clone();

						if (PathSearchTask.SearchPath(startRib, targetRib, positionEndPoint,
								(endNode, rib) => _targetRibs.Contains(rib), null))
						{
							// The starting rib is dropped so that the result holds only ribs of
							// the target network.
							var ribs = PathSearchTask
								.Path(startRib, targetRib)
								.Where(r => r != startRib)
								.ToList();

							// FromPosition appends ribs in walk order; otherwise each is
							// prepended, so the list reads from the far end toward the position.
							if (PathType.Direction == ErPathDirections.FromPosition)
							{
								ribs.ForEach(r => path.AddRibAfter(r));
							}
							else
							{
								ribs.ForEach(r => path.AddRibBefore(r));
							}

							path.PartyName = rescueRoutes[i].Item1;

							_paths.Add(path);
						}
					}
				}
			}
		}

		/// <summary>
		/// Tries every pair of position end node and distant end node: with 3 and 4 of them that is
		/// up to 12 searches, each success adding one cloned path.
		/// </summary>
		public void FindPaths()
		{
			PopulatePositionRibs();
			PopulateTargetRibs();

			var positionEndPoints = PositionEndPoints();
			var distantEndPoints = DistantEndPoints();

			for (int p = 0; p < positionEndPoints.Count; p++)
			{
				for (int d = 0; d < distantEndPoints.Count; d++)
				{
					var positionEndPoint = positionEndPoints[p];
					var distantEndPoint = distantEndPoints[d];

					// выработка, в которой находимся
					var startRib = PositionRib(positionEndPoint);

					if (startRib == null)
					{
						continue;
					}

					// выработка аварийного пути
					var targetRib = TargetRib(distantEndPoint);

					if (targetRib == null)
					{
						continue;
					}

					var path = PathType.Clone();

					if (PathSearchTask.SearchPath(startRib, targetRib, positionEndPoint,
							(endNode, rib) => _targetRibs.Contains(rib), null))
					{
						var ribs = PathSearchTask
							.Path(startRib, targetRib)
							.Where(r => r != startRib)
							.ToList();

						if (PathType.Direction == ErPathDirections.FromPosition)
						{
							ribs.ForEach(r => path.AddRibAfter(r));
						}
						else
						{
							ribs.ForEach(r => path.AddRibBefore(r));
						}

						_paths.Add(path);
					}
				}
			}
		}

		public void FindPathsEscapeWays()
		{
			PopulateEscapeWaysPath(false);
		}

		/// <summary>
		/// Passes the same argument as FindPathsEscapeWays; main or reserve is chosen inside by
		/// PathType's IsReserve flag.
		/// </summary>
		public void FindPathsReserveEscapeWays()
		{
			PopulateEscapeWaysPath(false);
		}
		#endregion

		#region Внутренние методы

		/// <summary>
		/// Returns only the first position rib at the node, so a node joining several position ribs
		/// starts from one of them; null skips the pair.
		/// </summary>
		private IRib PositionRib(IRibEndNode endNode)
		{
			return endNode.AdjacentRibs.FirstOrDefault(r => _positionRibs.Contains(r));
		}

		/// <summary>
		/// Position ribs are excluded so the target rib found is never one of the incident's own
		/// ribs, even when it belongs to both sets.
		/// </summary>
		private IRib TargetRib(IRibEndNode endNode)
		{
			return endNode.AdjacentRibs
				.FirstOrDefault(r => _targetRibs.Contains(r) && !_positionRibs.Contains(r));
		}

		private IRib TargetRib(IRibEndNode endNode, List<IRib> targetRibs)
		{
			return endNode.AdjacentRibs
				.FirstOrDefault(r => targetRibs.Contains(r) && !_positionRibs.Contains(r));
		}

		private void PopulatePositionRibs()
		{
			_positionRibs.Clear();
			// Links whose RibId the scene no longer resolves are dropped rather than kept as
			// nulls.
			PositionProperties.Ribs(Position).Select(r => IoC.Scene.Rib(r.RibId)).Where(r => r != null).ToList()
				.ForEach(r => _positionRibs.Add(r));
		}

		private List<RescueRoutePositionRelationVM> PopulateRescueRoutes(INode position)
		{
			// пути спас.частей
			var positionRescueRoutes = from l in PositionProperties.RescueRoutes(position)
									   let rib = IoC.Scene.Rib(l.RibId)
									   where rib != null
									   orderby rib.FromNode.Location.DistanceTo(position.Location),
									   l.RescuePartyId
									   select new { Link = l, Rib = rib };

			List<IRib> routeRibs = positionRescueRoutes
				.Select(s => s.Rib)
				.ToList();

			List<RescueRoutePositionRelationVM> items = new List<RescueRoutePositionRelationVM>();

			foreach (var x in positionRescueRoutes)
			{
				RescueRoutePositionRelationVM item =
					new RescueRoutePositionRelationVM(RibPositionRelationVM.Modes.Ribs, x.Rib, position, x.Link);
				// Every item gets the same list instance holding all the route ribs, not just its
				// own rib.
				item.PositionRibs = routeRibs;

				items.Add(item);
			}

			return items;
		}

		private void PopulateTargetRibs()
		{
			_targetRibs.Clear();
			// Clears and refills the same set, so anything keeping a reference to it sees the new
			// content.
			PathType.TargetRibs(Position).ToList()
				.ForEach(r => _targetRibs.Add(r));
		}

		private void PopulateMainPaths(IRib[] ribs)
		{
			_positionMainPathsRibs.Clear();

			foreach (var rib in ribs)
			{
				_positionMainPathsRibs.Add(rib);
			}
		}

		private void PopulateSidePaths(IRib[] ribs)
		{
			_positionSidePathsRibs.Clear();

			foreach (var rib in ribs)
			{
				_positionSidePathsRibs.Add(rib);
			}
		}

		private void PopulateEscapeWaysPath(bool reverse = false)
		{
			PopulatePositionRibs();
			var escapeWaysLocal = PositionProperties.Escapeways(Position)
							 .Select(l => new { Link = l, Rib = IoC.Scene.Rib(l.RibId) })
							 .Where(l => l.Rib != null)
							 .OrderBy(l => l.Rib.FromNode.Location.DistanceTo(Position.Location));

			var escapeWays = escapeWaysLocal.ToArray();

			// A reserve PathType keeps Reserve and Both links, otherwise Main and Both, so a Both
			// link appears in either kind of result.
			escapeWays = ((EscapewayPath)PathType).IsReserve ? escapeWays.Where(item => item.Link.Type == EscapewayTypes.Reserve || item.Link.Type == EscapewayTypes.Both).ToArray() :
				escapeWays.Where(item => item.Link.Type == EscapewayTypes.Main || item.Link.Type == EscapewayTypes.Both).ToArray();


			if (!((EscapewayPath)PathType).IsReserve)
			{
				PopulateMainPaths(escapeWays
							 .Select(s => s.Rib)
							 .ToArray());
			}
			else
			{
				PopulateSidePaths(escapeWays
							 .Select(s => s.Rib)
							 .ToArray());
			}

			var escapeWayRibs = escapeWays.Select(s => s.Rib)
							 .ToArray();

			// Keeps escapeway ribs with exactly one end touching a position rib; ribs touching the
			// position at both ends or at neither are not used as starting ribs.
			var ribsNotInPositionWithoutDirection = escapeWayRibs.Where(item => item.ToNode.AdjacentRibs.Any(itemAdj => _positionRibs.Contains(itemAdj)) && item.FromNode.AdjacentRibs.All(itemAdj => !_positionRibs.Contains(itemAdj))).Union(
				escapeWayRibs.Where(item => item.FromNode.AdjacentRibs.Any(itemAdj => _positionRibs.Contains(itemAdj)) && item.ToNode.AdjacentRibs.All(itemAdj => !_positionRibs.Contains(itemAdj))))
				.Distinct().ToArray();

			foreach (var rib in ribsNotInPositionWithoutDirection)
			{
				// Each start rib gets a fresh empty path list; all position ribs are passed so
				// that the walk never re-enters the incident area.
				var paths = GetNextPathRibWithoutDirection(rib, escapeWayRibs, _positionRibs.ToArray(), new List<IRib>());
				foreach (var path in paths)
				{
					this.AddNewPath(this._paths, new EscapewayPath(path.ToArray()));
				}
			}
		}

		/// <summary>
		/// Returns true on the first rib of the first array found in the second; an empty first
		/// array gives false.
		/// </summary>
		private bool CollectionContainCollection(IRib[] firstCollection, IRib[] secondCollection)
		{
			foreach (var ribF in firstCollection)
			{
				if (secondCollection.Contains(ribF))
				{
					return true;
				}
			}

			return false;
		}

		private void AddNewPath(List<ErPath> ways, EscapewayPath path)
		{
			if (path == null || ways == null)
			{
				return;
			}

			// The first path is added without comparison.
			if (ways.Count == 0)
			{
				ways.Add(path);
				return;
			}

			bool isNew = true;
			foreach (var item in ways)
			{
				// Treated as a duplicate when some stored path has the same rib count and all of
				// its ribs are in the new one, order ignored: stored {A,B} and new {B,A} match, so
				// the new path is dropped.
				if (path.Ribs.Count == item.Ribs.Count)
				{
					foreach (var rib in item.Ribs)
					{
						if (!path.Ribs.Contains(rib))
						{
							isNew = true;
							break;
						}
						else
						{
							isNew = false;
						}
					}

					if (!isNew)
					{
						break;
					}
				}
			}

			if (isNew)
			{
				ways.Add(path);
			}
		}

		/// <summary>
		/// Depth-first walk that leaves each rib by ToNode, or by FromNode when reverse is set,
		/// through ribs of list not yet on the path.
		/// </summary>
		private List<List<IRib>> GetNextPathRib(IRib prevRib, IRib[] list, List<IRib> currentPath, bool reverse = false)
		{
			var result = new List<List<IRib>>();

			currentPath.Add(prevRib);

			var nextRibs = reverse ? prevRib.FromNode.AdjacentRibs.Where(item => list.Contains(item) && prevRib != item && !currentPath.Contains(item)).ToArray() :
				prevRib.ToNode.AdjacentRibs.Where(item => list.Contains(item) && prevRib != item && !currentPath.Contains(item)).ToArray();

			if (nextRibs.Length > 0)
			{
				var newPath = new IRib[currentPath.Count];
				// Every branch gets its own copy of the path so far, so sibling branches never
				// share ribs added further down.
				Array.Copy(currentPath.ToArray(), newPath, currentPath.Count);
				foreach (var rib in nextRibs)
				{
					var path = this.GetNextPathRib(rib, list, newPath.ToList(), reverse);
					result.AddRange(path);
				}
			}
			else
			{
				// A rib with no way onward ends a branch; the accumulated path is emitted as one
				// complete result.
				result.Add(currentPath);
			}

			return result;
		}

		/// <summary>
		/// As GetNextPathRib, but each rib is walked away from the end it was entered by, whatever
		/// its direction; the first rib is entered by its end at the position's ribs, and the walk
		/// does not go back into them.
		/// </summary>
		private List<List<IRib>> GetNextPathRibWithoutDirection(IRib prevRib, IRib[] list, IRib[] positionRibs, List<IRib> currentPath)
		{
			var result = new List<List<IRib>>();
			var lastRib = currentPath.LastOrDefault();

			currentPath.Add(prevRib);

			// The end shared with the previous rib is the entry end; with no previous rib the
			// entry end is the one at the position's ribs.
			var enteredByToNode = lastRib != null
				? prevRib.ToNode.AdjacentRibs.Contains(lastRib)
				: prevRib.ToNode.AdjacentRibs.Any(item => positionRibs.Contains(item));
			var exitNode = enteredByToNode ? prevRib.FromNode : prevRib.ToNode;
			var nextRibs = exitNode.AdjacentRibs.Where(item => list.Contains(item) && prevRib != item && !currentPath.Contains(item) && !positionRibs.Contains(item)).ToArray();

			if (nextRibs.Length == 0)
			{
				result.Add(currentPath);
				return result;
			}

			foreach (var rib in nextRibs)
			{
				// Passing a copy keeps branches apart: from A splitting into B and C, the results
				// are [A, B, ...] and [A, C, ...].
				result.AddRange(GetNextPathRibWithoutDirection(rib, list, positionRibs, currentPath.ToList()));
			}

			return result;
		}

		/// <summary>
		/// Конечные точки выработок-очагов ЧС чей параметр "Потенциальная опасность" характерен для данного пути
		/// </summary>
		private IList<IRibEndNode> PositionEndPoints()
		{
			var endPoints = new HashSet<IRibEndNode>();

			foreach (var rib in _positionRibs.ToList())
			{
				AddPositionEndPoint(rib.FromNode, endPoints);
				AddPositionEndPoint(rib.ToNode, endPoints);
			}

			return endPoints.ToList();
		}

		private IList<IRibEndNode> PositionEndPoints(IRib[] positionRibs)
		{
			var endPoints = new HashSet<IRibEndNode>();

			foreach (var rib in positionRibs)
			{
				AddPositionEndPoint(rib.FromNode, endPoints);
				AddPositionEndPoint(rib.ToNode, endPoints);
			}

			return endPoints.ToList();
		}

		private void AddPositionEndPoint(IRibEndNode endNode, HashSet<IRibEndNode> endPoints)
		{
			if (endPoints.Contains(endNode))
			{
				return;
			}

			// Only nodes that also touch a target rib outside the position qualify, so each can
			// lead directly into the target network.
			if (endNode.AdjacentRibs.Any(r => _targetRibs.Contains(r) && !_positionRibs.Contains(r)))
			{
				endPoints.Add(endNode);
			}
		}

		/// <summary>
		/// Collects the dead ends of the target network: a chain T1–T2 yields its two outer nodes,
		/// since the shared node has two target ribs.
		/// </summary>
		private IList<IRibEndNode> DistantEndPoints()
		{
			var endPoints = new HashSet<IRibEndNode>();

			var targetRibs = _targetRibs.ToList();
			for (var i = 0; i < targetRibs.Count; i++)
			{
				var rib = targetRibs[i];
				AddDistantEndPoint(rib.FromNode, endPoints);
				AddDistantEndPoint(rib.ToNode, endPoints);
			}

			return endPoints.ToList();
		}

		private void AddDistantEndPoint(IRibEndNode endNode, HashSet<IRibEndNode> endPoints)
		{
			if (endPoints.Contains(endNode))
			{
				return;
			}

			// Nodes touching the position are skipped so a search never ends back at the incident.
			if (endNode.AdjacentRibs.Any(r => _positionRibs.Contains(r)))
			{
				return;
			}

			if (endNode.AdjacentRibs.Count(r => _targetRibs.Contains(r)) >= 2)
			{
				return;
			}

			endPoints.Add(endNode);
		}
		#endregion
	}
}
