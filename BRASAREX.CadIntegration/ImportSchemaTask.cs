/*
 * Loads a CadSchema from a provider and recreates its ribs and end nodes in the scene. It does
 * this inside a postponed scene refresh, calling UIHelpers.UpdateUI between stages. CAD
 * coordinates pass through the optional unit of length and then the scale factor. A LayerSelector
 * picks each object's layer from its elevation and falls back to the current layer. End nodes are
 * created lazily as ribs reference them, and are cached by CAD id so that ribs sharing a CAD node
 * share one scene node. That cache is never cleared, so it carries over into later imports on the
 * same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Ninject;

namespace BRASAREX.CadIntegration
{
	using BRASAREX.WelmeRen.Common;
	using BRASAREX.AirflowProperties;

	internal class ImportSchemaTask
	{
		public LayerSelector LayerSelector
		{
			get { return _layerSelector; }
			// Null is ignored, so there is always a selector to consult.
			set
			{
				if (value == null) return;
				_layerSelector = value;
			}
		}

		public double ScaleFactor
		{
			get { return _scaleFactor; }
			// Zero and negative factors are ignored, keeping the previous value (1.0 by default).
			set
			{
				if (value <= 0) return;
				_scaleFactor = value;
			}
		}

		public IPhysicalQuantityUnit UnitOfLength
		{
			get { return _unitOfLength; }
			set { _unitOfLength = value; }
		}

		public void Import(ICadSchemaProvider provider)
		{
			if (provider == null) throw new ArgumentNullException("provider");
			IoC.Scene.PostponeRefresh(() =>
			{
				// All existing objects are selected before loading and the selection is inverted
				// at the end, which brackets the objects added in between.
				new SelectAllCommand().Execute().Register();
				UIHelpers.UpdateUI();

				var schema = provider.Load();
				UIHelpers.UpdateUI();

				ImportCadRibs(schema);
				UIHelpers.UpdateUI();

				var navigator = IoC.Navigator;
				if (navigator != null)
				{
					navigator.Viewport = IoC.Scene.ContentArea(true, false);
				}

				UIHelpers.UpdateUI();

				new InvertSelectionCommand().Execute().Register();
			});
		}

		private void UpdateDictionaries(CadSchema schema)
		{
			// The scene's layers are re-read on every import so that ObjectLayer can resolve the
			// ids the selector returns. Duplicate layer ids, or duplicate end-node or rib ids in
			// the schema, make Add or ToDictionary throw.
			_layers.Clear();

			foreach (var layer in IoC.Scene.Layers)
			{
				_layers.Add(layer.Id, layer);
			}

			_importedRibEndNodes = schema.EndNodes.ToDictionary(n => n.Id);
			_importedRibs = schema.Ribs.ToDictionary(n => n.Id);
		}

		private void ConfigureCoordinates()
		{

		}

		private void ImportCadRibs(CadSchema schema)
		{
			// Nothing is imported without a current layer, because ObjectLayer uses it as the
			// fallback.
			if (IoC.Scene.CurrentLayer == null)
			{
				return;
			}

			UpdateDictionaries(schema);
			ConfigureCoordinates();

			var cadRibs = _importedRibs.Values.ToList();

			var resistanceXmlAdapter = new AirResistanceNS2M8Unit();

			for (var index = 0; index < cadRibs.Count; index++)
			{
				var cadRib = cadRibs[index];
				var rib = ImportRib(cadRib);
				if (rib != null)
				{
					// The CAD id becomes the rib's number as a string, for example 17 becomes
					// "17".
					rib.Number = cadRib.Id.ToString();
					if (!string.IsNullOrEmpty(cadRib.Name))
					{
						rib.Name = cadRib.Name;
					}

					if (cadRib.Length.HasValue)
					{
						rib.UserDefinedLength = cadRib.Length.Value;
						rib.LengthIsUserDefined = true;
					}

					// Cross section area
					if (cadRib.CrossSectionArea.HasValue)
					{
						RibProperties.SetCrossSectionArea(rib, cadRib.CrossSectionArea.Value);
					}

					// Perimeter
					if (cadRib.Perimeter.HasValue)
					{
						RibProperties.SetUserDefinedPerimeter(rib, cadRib.Perimeter.Value);
					}

					if (cadRib.Resistance.HasValue)
					{
						// The file holds resistance as a display value. It is converted back to an
						// internal value, and the rib is switched to a user-defined R so that the
						// value is used.
						RibProperties.SetUserDefinedR(rib, resistanceXmlAdapter.InternalValue(cadRib.Resistance.Value));
						RibProperties.SetRType(rib, AirRCalculationTypes.UserDefined);
					}

					// This check only runs for ribs that were created, so the UI refreshes at
					// indexes 0, 200, 400 and so on when those ribs import.
					if (index % 200 == 0)
					{
						UIHelpers.UpdateUI();
					}
				}
			}

			UIHelpers.UpdateUI();
		}

		private IRib ImportRib(CadRib importedRib)
		{
			// A rib is created only if both endpoints exist in the schema and differ. Otherwise it
			// returns null and the caller skips the rib.
			if (_importedRibEndNodes.ContainsKey(importedRib.FromNodeId) &&
				_importedRibEndNodes.ContainsKey(importedRib.ToNodeId) & 
                importedRib.FromNodeId != importedRib.ToNodeId)
			{
				var rib = IoC.Default.Get<IRib>();
                // Endpoints are attached first because the rib's layer is computed from their
                // elevations.
                ImportRibEndNode(importedRib.FromNodeId, (endNode) => { rib.FromNode = endNode; });
                ImportRibEndNode(importedRib.ToNodeId, (endNode) => { rib.ToNode = endNode; });

				ImportRibInnerNodes(rib, importedRib);

				// Set rib layer
				var riLayer = ObjectLayer(rib.FromNode.Elevation / 2 + rib.ToNode.Elevation / 2);
				riLayer.BottomLevel.AddVisualObject(rib);

				return rib;
			}

			return null;
		}

		private void ImportRibInnerNodes(IRib rib, CadRib cadRib)
		{
			// Clears rib inner nodes
			while (rib.InnerNodes.Any())
			{
				rib.RemoveInnerNode(rib.InnerNodes.Last());
			}

			var innerNodes = cadRib.InnerNodes.ToList();
			for (var j = 0; j < innerNodes.Count; j++)
			{
				var innerNode = innerNodes[j];

				var ribInnerNode = IoC.Default.Get<IRibInnerNode>();
				ribInnerNode.Location = IoC.Geolocation.ScreenXY(EastNorth(innerNode.X, innerNode.Y),
					Elevation(innerNode.Z));
				ribInnerNode.Elevation = Elevation(innerNode.Z);
				rib.AddInnerNodeAfterLastSegment(ribInnerNode);
			}
		}

		private ILayer ObjectLayer(double objectElevation)
		{
			// A null id, or an id that is not among the scene's layers, falls back to the current
			// layer.
			var layerId = _layerSelector.Layer(objectElevation);
			if (layerId.HasValue && _layers.ContainsKey(layerId.Value))
			{
				return _layers[layerId.Value];
			}
			return IoC.Scene.CurrentLayer;
		}

		private void ImportRibEndNode(int importedEndNodeId, Action<IRibEndNode> configureRib)
		{
			if (_importedRibEndNodes.ContainsKey(importedEndNodeId))
			{
				var importedNode = _importedRibEndNodes[importedEndNodeId];
				// The first reference creates the node, places it on a layer and caches it.
				if (!_addedEndNodes.ContainsKey(importedEndNodeId))
				{
					var ribEndNode = IoC.Default.Get<IRibEndNode>();
					ribEndNode.Location = IoC.Geolocation.ScreenXY(EastNorth(importedNode.X, importedNode.Y),
						Elevation(importedNode.Z));
					ribEndNode.Elevation = Elevation(importedNode.Z);
					ribEndNode.HasAtmosphere = importedNode.HasAtmosphere;

					if(configureRib != null) configureRib(ribEndNode);

					ObjectLayer(ribEndNode.Elevation).BottomLevel.AddVisualObject(ribEndNode);
					_addedEndNodes.Add(importedEndNodeId, ribEndNode);
				}
				else
				{
					// Later references reuse the cached node and attach it to this rib. Its
					// elevation and atmosphere flag are reapplied, and it moves to another layer
					// if the elevation now maps to one.
					var renNode = _addedEndNodes[importedEndNodeId];
					if(configureRib != null) configureRib(renNode);

					renNode.Elevation = Elevation(importedNode.Z);
					renNode.HasAtmosphere = importedNode.HasAtmosphere;

					var layer = ObjectLayer(renNode.Elevation);
					if (!ReferenceEquals(layer, renNode.Layer))
					{
						renNode.LayerLevel.RemoveVisualObject(renNode);
						layer.BottomLevel.AddVisualObject(renNode);
					}

					renNode.Location = IoC.Geolocation.ScreenXY(EastNorth(importedNode.X, importedNode.Y),
						Elevation(importedNode.Z));
				}
			}
		}

		private Point EastNorth(double cadX, double cadY)
		{
			// With no unit of length set, CAD values are taken as internal units before scaling.
			if (_unitOfLength != null)
			{
				cadX = _unitOfLength.InternalValue(cadX);
				cadY = _unitOfLength.InternalValue(cadY);
			}

			// The unit conversion comes before scaling. For example, with no unit and a factor of
			// 0.5, a CAD X of 100 becomes 50.
			return new Point(cadX * _scaleFactor, cadY * _scaleFactor);
		}

		private double Elevation(double cadZ)
		{
			if (_unitOfLength != null)
			{
				cadZ = _unitOfLength.InternalValue(cadZ);
			}

			// Elevations use the same conversion and factor as X and Y, so the vertical scale
			// matches the horizontal.
			return cadZ * _scaleFactor;
		}

		private double _scaleFactor = 1.0;
		private IPhysicalQuantityUnit _unitOfLength;

		private Dictionary<int, IRibEndNode> _addedEndNodes = new Dictionary<int, IRibEndNode>();
		private Dictionary<Guid, ILayer> _layers = new Dictionary<Guid, ILayer>();

		private Dictionary<int, CadRibEndNode> _importedRibEndNodes = new Dictionary<int, CadRibEndNode>();
		private Dictionary<int, CadRib> _importedRibs = new Dictionary<int, CadRib>();

		private LayerSelector _layerSelector = new LayerSelector();
	}
}
