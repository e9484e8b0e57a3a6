/*
 * Loads a .aero_net XML file into the current scene and refuses to save in that format. Load
 * records the file name and parses the file into a NetDataSetDto. It then rebuilds the scene in a
 * fixed order: layers, layer levels, ribs with their end nodes, intermediate points, then bulkhead
 * items. Three dictionaries map the file's ids to the scene objects already created, so later
 * stages can attach to them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml;

using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

using Math = System.Math;

namespace BRASAREX.AeroNetDataProvider
{
    public class DataProvider : FileDataProviderBase
    {
        /// <summary>
        /// Maps a level id from the file to the scene level it resolved to; ribs and nodes whose
        /// level id is absent here are skipped.
        /// </summary>
        private readonly Dictionary<Guid, ILayerLevel> _layerLevels = new Dictionary<Guid, ILayerLevel>();
        /// <summary>
        /// Maps a file node id to the end node built for it, so every rib naming the same node id
        /// connects to one shared node object.
        /// </summary>
        private readonly Dictionary<int, IRibEndNode> _ribNodes = new Dictionary<int, IRibEndNode>();
        /// <summary>
        /// Maps a file rib id to its rib, so intermediate points and bulkhead items can find it;
        /// for a duplicate id only the first rib is kept.
        /// </summary>
        private readonly Dictionary<int, IRib> _ribs = new Dictionary<int, IRib>();

        public override string FileExtension
        {
            get { return ".aero_net"; }
        }

        public override bool Load(string fileName, bool mergeOption = false)
        {
            if (fileName == null)
                throw new ArgumentNullException(nameof(fileName));
            // FileName is set before loading because LoadSchemaFromFile reads it. The previous
            // name is restored when the file action reports failure, so a failed load does not
            // leave the provider pointing at the unreadable file.
            var oldFileName = FileName;
            FileName = fileName;
            var result = ErrorHandler.TryExecuteFileAction(() =>
            {
                var data = LoadSchemaFromFile();
                LoadScene(data);
                TriggerLoadHandlers(mergeOption);
            });
            if(result == false)
                FileName = oldFileName;
            return result;
        }

        private NetDataSetDto LoadSchemaFromFile()
        {
            var data = new NetDataSetDto();
            using(var stream = File.OpenRead(FileName))
            using(var reader = new XmlTextReader(stream))
            {
                reader.XmlResolver = null;
                data.ReadXml(reader);
            }
            return data;
        }

        private void LoadScene(NetDataSetDto data)
        {
            // Change events are suspended while the scene is rebuilt and resumed in the finally
            // block, so they come back on even when loading throws part way.
            IoC.Scene.SuspendVisualObjectChangedEvent();
            try
            {
                IoC.Scene.Clear(false, false);
                _layerLevels.Clear();
                _ribNodes.Clear();
                _ribs.Clear();

                // Order matters here: levels look up layers already in the scene, ribs need the
                // level map, and intermediate points and items need the rib map.
                LoadLayers(data);
                LoadLayerLevels(data);
                LoadRibs(data);
                LoadRibInnerNodes(data);
                LoadRibItems(data);
            }
            finally
            {
                IoC.Scene.ResumeVisualObjectEvents();
            }
        }

        private void LoadLayers(NetDataSetDto data)
        {
            foreach(var layerDto in data.Layers)
            {
                var layer = IoC.Default.Get<ILayer>();
                layer.Id = layerDto.Id;
                layer.DisplayName = layerDto.Name;
                // The file's layer number is negated, so number 3 gives order index -3 and a
                // higher number gives a smaller index.
                layer.OrderIndex = -layerDto.Index;
                layer.Color = layerDto.Color;
                IoC.Scene.AddLayer(layer);
            }
        }

        private void LoadLayerLevels(NetDataSetDto data)
        {
            foreach(var layerLevelDto in data.LayerLevels)
            {
                // A level whose layer id matches no loaded layer is skipped. For a duplicate level
                // id, only the first level found is kept.
                var layer = IoC.Scene.Layers.FirstOrDefault(l => l.Id == layerLevelDto.LayerId);
                if(layer == null) { continue; }
                var layerLevel = layer.EnsureLevel(layerLevelDto.Index);
                if(_layerLevels.ContainsKey(layerLevelDto.Id) == false)
                    _layerLevels.Add(layerLevelDto.Id, layerLevel);
            }
        }

        /// <summary>
        /// File coordinates are scaled by 5 and Y is negated: a point (10, 3) in the file becomes
        /// (50, -15) in the scene.
        /// </summary>
        private double TransformXCoordinate(double value) => value * 5;
        private double TransformYCoordinate(double value) => -value * 5;

        /// <summary>
        /// Example: a roughness of 1 gives 0.04903325 / 1.7725 ≈ 0.02766.
        /// </summary>
        private double CalculateAlpha(double roughness) => 0.04903325 / Math.Sqrt(Math.PI) * roughness;

        /// <summary>
        /// Only the first matching entry in each list is used, and a match clears the surface type.
        /// A rib with no entry, or whose excavation type id is not found, keeps its defaults.
        /// </summary>
        private void SetRibRoughness(IRib rib, RibDto ribDto, NetDataSetDto data)
        {
            // pick up from the DDERoughness, if not found pick up from BETRoughness, doesn't belong to list just skip
            var userRibRoughness = data.UserRibRoughnesses.FirstOrDefault(r=>r.RibId == ribDto.Id);
            if(userRibRoughness != null)
            {
                RibProperties.SetSurfaceTypeId(rib, null);
                RibProperties.SetUserDefinedAlpha(rib, CalculateAlpha(userRibRoughness.Roughness));
            }
            else
            {
                var ribRoughness = data.RibRoughnesses.FirstOrDefault(r=>r.RibId == ribDto.Id);
                if(ribRoughness != null)
                {
                    var excavationType = data.ExcavationTypes.FirstOrDefault(t=>t.Id == ribRoughness.ExcavationTypeId);
                    if(excavationType != null)
                    {
                        RibProperties.SetSurfaceTypeId(rib, null);
                        RibProperties.SetUserDefinedAlpha(rib, CalculateAlpha(excavationType.Roughness));
                    }
                }
            }

        }

        private void LoadRibs(NetDataSetDto data)
        {
            foreach(var ribDto in data.Ribs)
            {
                if(_layerLevels.ContainsKey(ribDto.LayerLevelId) == false) { continue; }
                var layerLevel = _layerLevels[ribDto.LayerLevelId];
                IRibEndNode from, to;
                // An end node is created the first time its file id appears and reused afterwards.
                // If the node record is missing or lies on an unknown level, the whole rib is
                // skipped. A node goes on its own level, which may differ from the rib's.
                if(_ribNodes.ContainsKey(ribDto.FromNodeId) == false)
                {
                    var nodeDto = data.Nodes.FirstOrDefault(n=>n.Id == ribDto.FromNodeId);
                    if(nodeDto == null || _layerLevels.ContainsKey(nodeDto.LayerLevelId) == false) { continue; }
                    var nodeLevel = _layerLevels[nodeDto.LayerLevelId];
                    from = IoC.Default.Get<IRibEndNode>();
                    from.Location = new Point(TransformXCoordinate(nodeDto.X), TransformYCoordinate(nodeDto.Y));
                    RibEndNodeProperties.SetReducedAirPressure(from, Conversions.FromPascalToMmWaterColumn(nodeDto.ReducedPressure));
                    nodeLevel.AddVisualObject(from);
                    _ribNodes.Add(ribDto.FromNodeId, from);
                }
                else
                {
                    from = _ribNodes[ribDto.FromNodeId];
                }
                // Same lookup-or-create step for the other end, with the same skip when its record
                // or level is missing.
                if(_ribNodes.ContainsKey(ribDto.ToNodeId) == false)
                {
                    var nodeDto = data.Nodes.FirstOrDefault(n => n.Id == ribDto.ToNodeId);
                    if(nodeDto == null || _layerLevels.ContainsKey(nodeDto.LayerLevelId) == false) { continue; }
                    var nodeLevel = _layerLevels[nodeDto.LayerLevelId];
                    to = IoC.Default.Get<IRibEndNode>();
                    to.Location = new Point(TransformXCoordinate(nodeDto.X), TransformYCoordinate(nodeDto.Y));
                    RibEndNodeProperties.SetReducedAirPressure(to, Conversions.FromPascalToMmWaterColumn(nodeDto.ReducedPressure));
                    nodeLevel.AddVisualObject(to);
                    _ribNodes.Add(ribDto.ToNodeId, to);
                }
                else
                {
                    to = _ribNodes[ribDto.ToNodeId];
                }
                var rib = IoC.Default.Get<IRib>();
                rib.FromNode = from;
                rib.ToNode = to;
                rib.Name = ribDto.Name;
                RibProperties.SetRibLengthIsUserDefined(rib, true);
                RibProperties.SetUserDefinedLength(rib, ribDto.Length);
                RibProperties.SetCrossSectionTypeId(rib, null);
                RibProperties.SetCrossSectionArea(rib, ribDto.CrossSectionArea);
                // The perimeter is that of a circle with the given area, 2·√(π·A): an area of 4
                // gives about 7.09.
                RibProperties.SetUserDefinedPerimeter(rib, 2 * Math.Sqrt(Math.PI * ribDto.CrossSectionArea));
                // Method indices 0 and 2 map to UserDefined, and 1 and 3 map to BySurvey; any
                // other index leaves the R type untouched.
                switch(ribDto.ResistanceCalculationMethodIndex)
                {
                    case 0:
                        BRASAREX.AirflowProperties.RibProperties.SetRType(rib, AirRCalculationTypes.UserDefined);
                        break;
                    case 1:
                    case 3:
                        BRASAREX.AirflowProperties.RibProperties.SetRType(rib, AirRCalculationTypes.BySurvey);
                        break;
                    case 2:
                        BRASAREX.AirflowProperties.RibProperties.SetRType(rib, AirRCalculationTypes.UserDefined);
                        break;
                }
                // A NaN resistance is not written, so the rib keeps its existing value.
                if(double.IsNaN(ribDto.UserDefinedResistance) == false)
                {
                    RibProperties.SetUserDefinedResistance(rib, ribDto.UserDefinedResistance);
                }
                // Only method index 1 flags the depression delta as user-defined, yet the
                // converted delta from the file is stored for every rib.
                RibProperties.SetDepressionDeltaIsUserDefined(rib, ribDto.ResistanceCalculationMethodIndex == 1);
                RibProperties.SetUserDefinedDepressionDelta(rib, Conversions.FromPascalToMmWaterColumn(ribDto.UserDefinedDeltaP));
                // Measured Q is divided by 60 before storing: 120 in the file becomes 2.
                RibProperties.SetVentSurveyQ(rib, ribDto.MeasuredQ / 60);
                SetRibRoughness(rib, ribDto, data);
                layerLevel.AddVisualObject(rib);
                if(_ribs.ContainsKey(ribDto.Id) == false)
                    _ribs.Add(ribDto.Id, rib);
            }
        }

        private void LoadRibInnerNodes(NetDataSetDto data)
        {
            // Points are appended after the last segment in the order they appear in the file, so
            // that order sets the rib's shape; points for unknown ribs are dropped.
            foreach(var innerNodeDto in data.RibInnerNodes)
            {
                if(_ribs.ContainsKey(innerNodeDto.RibId) == false) { continue; }
                var rib = _ribs[innerNodeDto.RibId];
                var innerNode = IoC.Default.Get<IRibInnerNode>();
                innerNode.Location = new Point(TransformXCoordinate(innerNodeDto.X), TransformYCoordinate(innerNodeDto.Y));
                rib.AddInnerNodeAfterLastSegment(innerNode);
            }
        }

        /// <summary>
        /// Example: an air factor of 0.5 gives 0.25 × 14.06 × 10 = 35.15.
        /// </summary>
        private double CalculateAirPermeability(double airFactor) => airFactor * airFactor * 14.06 * 10;

        private void LoadRibItems(NetDataSetDto data)
        {
            // This runs after intermediate points are added, so the first segment and its length
            // reflect the final rib shape. Only ribs flagged with a bulkhead and present in the
            // rib map get an item.
            foreach(var ribDto in data.Ribs)
            {
                if(ribDto.HasBulkhead == false ||_ribs.ContainsKey(ribDto.Id) == false) { continue; }
                var rib = _ribs[ribDto.Id];
                // First throws on an empty sequence, so this relies on each loaded rib having a
                // segment. The item sits at half the first segment's length, e.g. 6 for a segment
                // of length 12.
                var segment = rib.Segments.First();
                var offset = segment.Length / 2;
                var item = IoC.Default.Get<IRibItem>();
                item.RibSegmentOffset = offset;
                // Bulkhead index 0 creates item code 30 with a vent window area, and index 1
                // creates item code 8 with a user-defined seal permeability. For any other index,
                // the item is created but never attached to a segment or level.
                if(ribDto.BulkheadTypeIndex == 0)
                {
                    item.ItemCode = 30;
                    RibItemProperties.SetVentWindowArea(item, ribDto.VentWindowCrossSectionArea);
                    item.RibSegment = segment;
                    rib.LayerLevel.AddVisualObject(item);
                }
                else if(ribDto.BulkheadTypeIndex == 1)
                {
                    item.ItemCode = 8;
                    RibItemProperties.SetSealPermeabilityIsUserDefined(item, true);
                    RibItemProperties.SetSealUserDefinedPermeability(item, CalculateAirPermeability(ribDto.SealAirFactor));
                    item.RibSegment = segment;
                    rib.LayerLevel.AddVisualObject(item);
                }
                item.RefreshTemplate();
            }
        }

        /// <summary>
        /// Saving in this format is refused: the user is told to use the newer format, and false is
        /// returned without writing anything.
        /// </summary>
        public override bool SaveAs()
        {
            MessageBox.Show("Данный формат файла (*.aero_net) считается устаревшим. Попробуйте сохранить файл в новом формате (*.brasarex)", "Внимание", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            return false;
        }
    }
}
