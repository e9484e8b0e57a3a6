/*
 * Finds dead-end groups in the scene's rib network. A group starts at a pendant rib that has zero
 * airflow Q and touches an ore body, and it also holds the zero-flow, ore-contact ribs reachable
 * beyond that rib. GetAllSuitableDeadEndGroups keeps one end of any rib whose two ends are both
 * pendant, then walks from each pendant rib's far node with PassRibs. It merges groups that have
 * the same passed ribs or hang off the same single node, and it drops groups whose total length is
 * 10.0 or less. GetAllSuitableDeadEndRibs flattens the result into one rib array.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Annotations;

namespace BRASAREX.AirflowProperties
{
	/// <summary>
	/// Сервис поиска тупиковых ветвей.
	/// </summary>
	public sealed class DeadEndGroupsSearchService
	{
		#region Статические методы

		#region Поля

		private static DeadEndGroupsSearchService _instance;

		#endregion
		#region Свойства

		/// <summary> Сервис по умолчанию.</summary>
		public static DeadEndGroupsSearchService Default
		{
			get
			{
				return _instance ?? (_instance =new DeadEndGroupsSearchService());
			}
		}

		#endregion

		#endregion
		#region Нестатические методы

		#region Закрытые (private) методы

		private List<DeadEndRibGroup> GetGroupsWithEnoughTotalRibsLength(List<DeadEndRibGroup> deadEndRibGroups)
		{
			List<DeadEndRibGroup> groups=new List<DeadEndRibGroup>(deadEndRibGroups.Count/2);
			foreach(DeadEndRibGroup group in deadEndRibGroups)
			{
				// The test is strictly greater: a pendant rib of 4 plus passed ribs of 3 and 3
				// gives exactly 10.0, so that group is dropped.
				if(GetDeadEndRibGroupLength(group) > 10.0)
					groups.Add(group);
			}
			return groups;
		}
		private double GetDeadEndRibGroupLength(DeadEndRibGroup deadEndRibGroup)
		{
			double deadEndRibGroupLength=0.0;
			// Each pendant node adds the length of its single rib, so a merged group counts every
			// pendant rib it holds.
			foreach(IRibEndNode node in deadEndRibGroup.PendantEndNodes)
			{
				IRib pendantNodeRib=node.AdjacentRibs.First();
				deadEndRibGroupLength+=pendantNodeRib.RealLength();
			}
			foreach(IRib rib in deadEndRibGroup.PassedRibs)
			{
				deadEndRibGroupLength+=rib.RealLength();
			}
			return deadEndRibGroupLength;
		}

		#endregion
		#region Открытые (public) методы

		/// <summary>
		/// For each group, pendant ribs come first and its passed ribs follow.
		/// </summary>
		public IRib[] GetAllSuitableDeadEndRibs()
		{
			List<DeadEndRibGroup> deadEndRibGroups=GetAllSuitableDeadEndGroups();
			return GetAllRibsFromGroups(deadEndRibGroups);
		}
		public List<DeadEndRibGroup> GetAllSuitableDeadEndGroups()
		{
			// Pendant means exactly one adjacent rib and no atmosphere; ToArray takes a snapshot
			// of the scene nodes before filtering.
			List<IRibEndNode> pendantEndNodes=IoC.Scene.RibEndNodes().ToArray().Where(RibEndNodeIsPendant).ToList();
			// Drops one end of each rib whose two ends are both pendant, so such a rib yields one
			// group rather than two.
			IRibEndNode[] pendantNodesToProceed=GetEndNodesOneForRib(pendantEndNodes);
			List<IRib> ignorePendantRibs=new List<IRib>();
			// Walks never enter a pendant rib of a kept node; each such rib starts its own group
			// instead.
			ignorePendantRibs.AddRange(pendantNodesToProceed.Select(delegate(IRibEndNode pendantEndNode)
			{
				return pendantEndNode.AdjacentRibs.First();
			}));
			List<DeadEndRibGroup> allDeadEndRibGroups=new List<DeadEndRibGroup>(64);
			foreach(IRibEndNode pendantEndNode in pendantNodesToProceed)
			{
				IRib pendantRib=pendantEndNode.AdjacentRibs.First();
				if(pendantRib.Q != 0 || !RibProperties.HasContactOreBody(pendantRib))
					continue;
				IRibEndNode nextEndNode=pendantRib.ToNode == pendantEndNode ? pendantRib.FromNode : pendantRib.ToNode;
				List<IRib> passedRibs=new List<IRib>(nextEndNode.AdjacentRibs.Count<<4);
				// The walk starts at the far end and leaves out the pendant rib itself. passedRibs
				// stays empty when nothing beyond it qualifies.
				PassRibs(passedRibs,ignorePendantRibs,nextEndNode,pendantRib);
				DeadEndRibGroup deadEndRibGroup=new DeadEndRibGroup{PendantEndNodes=new List<IRibEndNode>{pendantEndNode},PassedRibs=passedRibs};
				allDeadEndRibGroups.Add(deadEndRibGroup);
			}
			// Later groups that match group k are folded into it and removed, so Count shrinks
			// during the loop and k's pendant node list grows.
			for(int k=0;k<allDeadEndRibGroups.Count;k++)
			{
				HashSet<IRib> passedRibsSet=new HashSet<IRib>(allDeadEndRibGroups[k].PassedRibs);
				List<DeadEndRibGroup> groupsToRemove=new List<DeadEndRibGroup>(allDeadEndRibGroups.Count>>2);
				for(int j=k+1;j<allDeadEndRibGroups.Count;j++)
				{
					// When both groups have passed ribs, they merge only if those rib sets are
					// equal.
					if(passedRibsSet.Count > 0 && allDeadEndRibGroups[j].PassedRibs.Count > 0)
					{
						if(passedRibsSet.SetEquals(allDeadEndRibGroups[j].PassedRibs))
						{
							groupsToRemove.Add(allDeadEndRibGroups[j]);
						}
					}
					else
					{
						// If either group has no passed ribs, the far nodes of their pendant ribs
						// are compared instead. Two pendant ribs that meet at node N with nothing
						// qualifying beyond it each have the single far node N, so the second
						// group joins the first.
						IRibEndNode[] firstMergeNodesPendEnd=allDeadEndRibGroups[k].PendantEndNodes.Select(delegate(IRibEndNode pendNode)
						{
							return pendNode.AdjacentRibs.First().ToNode == pendNode ? pendNode.AdjacentRibs.First().FromNode : pendNode.AdjacentRibs.First().ToNode;
						}).Distinct().ToArray();
						bool pendantEndLink1=(firstMergeNodesPendEnd.Length == 1);
						IRibEndNode firstPendEnd=firstMergeNodesPendEnd.First();
						IRibEndNode[] secondMergeNodesPendEnd= allDeadEndRibGroups[j].PendantEndNodes.Select(delegate(IRibEndNode pendNode)
						{
							return pendNode.AdjacentRibs.First().ToNode==pendNode ? pendNode.AdjacentRibs.First().FromNode : pendNode.AdjacentRibs.First().ToNode;
						}).Distinct().ToArray();
						bool pendantEndLink2=(secondMergeNodesPendEnd.Length == 1);
						IRibEndNode secondPendEnd=secondMergeNodesPendEnd.First();
						if(pendantEndLink1 && pendantEndLink2 && firstPendEnd.Equals(secondPendEnd))
						{
							groupsToRemove.Add(allDeadEndRibGroups[j]);
						}
					}
				}
				foreach(DeadEndRibGroup group in groupsToRemove)
				{
					// Pendant nodes are moved into group k before the merged groups are taken out
					// of the list.
					allDeadEndRibGroups[k].PendantEndNodes.AddRange(group.PendantEndNodes);
				}
				foreach(DeadEndRibGroup group in groupsToRemove)
				{
					allDeadEndRibGroups.Remove(group);
				}
			}
			return GetGroupsWithEnoughTotalRibsLength(allDeadEndRibGroups);
		}

		#endregion
		#region Закрытые (private) методы

		private IRibEndNode[] GetEndNodesOneForRib(List<IRibEndNode> pendantEndNodes)
		{
			IRib[] pendantEndNodeRibs=pendantEndNodes.Select(delegate(IRibEndNode pendEndNode)
			{
				return pendEndNode.AdjacentRibs.First();
			}).ToArray();
			List<IRibEndNode> endNodesToRemove=new List<IRibEndNode>(128);
			List<IRib> tempListRibs=new List<IRib>(256);
			foreach(IRibEndNode pendantEndNode in pendantEndNodes)
			{
				IRib pendantNodeRib=pendantEndNode.AdjacentRibs.First();
				if(!tempListRibs.Contains(pendantNodeRib))
				{
					tempListRibs.Add(pendantNodeRib);
					// A count of 2 means both ends of this rib are pendant. The first end met is
					// removed and the second is kept.
					if(pendantEndNodeRibs.Count(delegate(IRib pendantEndNodeRib)
					{
						return pendantEndNodeRib == pendantNodeRib;
					}) == 2) 
						endNodesToRemove.Add(pendantEndNode);
				}
			}
			foreach(IRibEndNode endNode in endNodesToRemove)
			{
				// Changes the caller's list as well as returning it as an array.
				pendantEndNodes.Remove(endNode);
			}
			return pendantEndNodes.ToArray();
		}

		private IRib[] GetAllRibsFromGroups([NotNull] IEnumerable<DeadEndRibGroup> deadEndRibGroups)
		{
			if(deadEndRibGroups == null)
				throw new ArgumentNullException("deadEndRibGroups");
			int fullSize=0;
			// An array is used as it is; any other sequence is copied once so it is enumerated
			// only once.
			DeadEndRibGroup[] groupsToProceed=deadEndRibGroups as DeadEndRibGroup[] ?? deadEndRibGroups.ToArray();
			foreach(DeadEndRibGroup group in groupsToProceed)
			{
				fullSize+=group.PassedRibs.Count;
				fullSize+=group.PendantEndNodes.Count;
			}
			List<IRib> allRibs=new List<IRib>(fullSize);
			foreach(DeadEndRibGroup group in groupsToProceed)
			{
				IEnumerable<IRib> pendantRibs=group.PendantEndNodes.Select(delegate(IRibEndNode endNode)
				{
					return endNode.AdjacentRibs.First();
				});
				allRibs.AddRange(pendantRibs);
				allRibs.AddRange(group.PassedRibs);
			}
			return allRibs.ToArray();
		}

		/// <summary>
		/// Depth-first walk that appends every reachable rib with zero airflow and ore contact. Ribs
		/// already passed are skipped, so a cycle of such ribs is walked only once.
		/// </summary>
		private void PassRibs(List<IRib> passedRibs,List<IRib> ignorePendantRibs,IRibEndNode startEndNode,IRib previousRib)
		{
			List<IRib> nodesToPass=new List<IRib>(startEndNode.AdjacentRibs.Count);
			nodesToPass.AddRange(startEndNode.AdjacentRibs);
			// Removes the rib just walked so the walk does not turn straight back along it.
			nodesToPass.Remove(previousRib);
			foreach(IRib rib in nodesToPass)
			{
				if(rib.Q != 0 || !RibProperties.HasContactOreBody(rib) || ignorePendantRibs.Contains(rib) || passedRibs.Contains(rib))
					continue;
				passedRibs.Add(rib);
				IRibEndNode nextEndNode=rib.ToNode == startEndNode ? rib.FromNode : rib.ToNode;
				PassRibs(passedRibs,ignorePendantRibs,nextEndNode,rib);
			}
		}
		private bool RibEndNodeIsPendant(IRibEndNode node)
		{
			if (node == null)
				throw new ArgumentNullException("node");
			return node.AdjacentRibs.Count==1 && !node.HasAtmosphere;
		}

		#endregion

		#endregion
	}
}
