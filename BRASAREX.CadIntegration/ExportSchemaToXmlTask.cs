/*
 * Builds a CadSchema from the visible ribs in the scene and their end nodes, then passes it to the
 * provider to save. Id assigns integers to Guids the first time it sees each one, starting at 1.
 * Ribs and nodes share that one numbering, and the same Guid always gets the same number. Ribs
 * must be processed before end nodes: the rib pass registers the ids of each rib's endpoints, and
 * the end-node pass writes only nodes that already have an id. The id map is never reset, so a
 * second Export on the same instance keeps numbering where the first stopped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace BRASAREX.CadIntegration
{
	using System.Xml.Serialization;
	using BRASAREX.WelmeRen.Common;
	using BRASAREX.AirflowProperties;

	internal class ExportSchemaToXmlTask
	{
		public void Export(ICadSchemaProvider provider)
		{
			if (provider == null) throw new ArgumentNullException("provider");

			var cadSchema = new CadSchema();
			PopulateRibs(cadSchema);
			PopulateRibEndNodes(cadSchema);

			provider.Save(cadSchema);
		}

		private bool HasId(Guid id)
		{
			return _generatedIds.ContainsKey(id);
		}

		/// <summary>
		/// Example: the first rib gets 1, its from node 2 and its to node 3. A second rib gets 4,
		/// and if it also ends at that to node, the node keeps 3.
		/// </summary>
		private int Id(Guid id)
		{
			if (_generatedIds.ContainsKey(id))
			{
				return _generatedIds[id];
			}

			_generatedIds.Add(id, _currentId);
			return _currentId++;
		}

		private void PopulateRibs(CadSchema cadSchema)
		{
			// Resistance is written as that unit's display value rather than the internal value.
			var ventsimUnit = new AirResistanceNS2M8Unit();
			var ribs = IoC.Scene.VisibleRibs().ToList();
			for (var index = 0; index < ribs.Count; index++)
			{
				var rib = ribs[index];
				var cadRib = new CadRib
				{
					Id = Id(rib.Id),
					FromNodeId = Id(rib.FromNode.Id),
					ToNodeId = Id(rib.ToNode.Id),
					Name = rib.Name,
					CrossSectionArea = RibProperties.CrossSectionArea(rib),
					Perimeter = RibProperties.CalculatePerimeter(rib),
					Resistance = ventsimUnit.DisplayValue(RibProperties.CalculateR(rib))
				};
				// Length is exported only when the user set it. Otherwise the CadRib keeps its
				// default length.
				if (rib.LengthIsUserDefined)
				{
					cadRib.Length = rib.UserDefinedLength;
				}

				if (rib.InnerNodes.Any())
				{
					PopulateRibInnerNodes(rib, cadRib);
				}

				cadSchema.AddRib(cadRib);
			}
		}

		private void PopulateRibInnerNodes(IRib rib, CadRib cadRib)
		{
			var innerNodes = rib.InnerNodes;
			for (var j = 0; j < innerNodes.Count; j++)
			{
				var innerNode = innerNodes[j];
				// X and Y come from the geolocation service's north-east conversion. Z is written
				// as the raw elevation.
				var node = _geolocation.NorthEast(innerNode.Location, innerNode.Elevation);
				cadRib.AddInnerNode(new CadRibInnerNode
				{
					X = node.X,
					Y = node.Y,
					Z = innerNode.Elevation
				});
			}
		}

		private void PopulateRibEndNodes(CadSchema cadSchema)
		{
			var endNodes = IoC.Scene.RibEndNodes().ToList();
			for (var index = 0; index < endNodes.Count; index++)
			{
				var endNode = endNodes[index];
				// End nodes not touched by any visible rib have no id yet and are skipped, so only
				// nodes used by exported ribs are saved.
				if (!HasId(endNode.Id))
				{
					continue;
				}

				var n = _geolocation.NorthEast(endNode.Location, endNode.Elevation);

				cadSchema.AddEndNode(new CadRibEndNode
				{
					Id = Id(endNode.Id),
					X = n.X,
					Y = n.Y,
					Z = endNode.Elevation,
					HasAtmosphere = endNode.HasAtmosphere
				});
			}
		}

		private readonly IGeolocationService _geolocation = IoC.Geolocation;

		private readonly Dictionary<Guid, int> _generatedIds = new Dictionary<Guid, int>();
		private int _currentId = 1;
	}
}
