/*
 * Imports a network of nodes and ribs from two delimited text files into the scene. Import clears
 * the scene, then ReadNodes parses the node file into NodeDto records keyed by id, and ReadRibs
 * parses the rib file into RibDto records that point at those records, so nodes must be read
 * first. When their flags are set, rib types and layers are created once per distinct name and
 * attached to the ribs. ImportRibs then builds scene ribs, creating each end node on first use and
 * caching it on its NodeDto so ribs that share a node id share one scene node. Column indexes,
 * units, the separator and the Has* flags are set through properties before Import is called.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX.CadIntegration
{
    internal class ImportFromCsvTask
    {
        /// <summary>
        /// Parsed nodes keyed by the id cell; when an id repeats, the first row is kept and later
        /// rows are skipped.
        /// </summary>
        private Dictionary<string, NodeDto> _nodes;
        /// <summary>
        /// Ribs in file order; ImportRibTypes, ImportLayers and ImportRibs all walk this list by
        /// index and update its entries in place.
        /// </summary>
        private List<RibDto> _ribs;
        /// <summary>
        /// One RibType per distinct type name, so every rib with the same name gets the same
        /// instance that was registered with RibTypeService.
        /// </summary>
        private Dictionary<string, RibType> _ribTypes;
        /// <summary>
        /// One layer per distinct layer name, created on first sight and reused for every later rib
        /// with that name.
        /// </summary>
        private Dictionary<string, ILayer> _layers;

        /// <summary>
        /// Zero-based indexes into each split row; every column setter ignores negative values, so
        /// a stored index is never below zero.
        /// </summary>
        private int _nodeIdColumn;
        private int _nodeXColumn;
        private int _nodeYColumn;
        private int _nodeZColumn;
        /// <summary>
        /// Unit the file's coordinate values are written in; InternalValue converts each parsed
        /// number before it is stored on the node.
        /// </summary>
        private IPhysicalQuantityUnit _coordinatesUnit;
        private int _nodeAtmosphereColumn;
        private int _ribIdColumn;
        private int _ribFromNodeIdColumn;
        private int _ribToNodeIdColumn;
        private int _ribNameColumn;
        private int _ribCrossAreaColumn;
        private IPhysicalQuantityUnit _ribCrossAreaUnit;
        private int _ribLengthColumn;
        private IPhysicalQuantityUnit _ribLengthUnit;
        private int _ribLayerColumn;
        private int _ribPerimeterColumn;
        private IPhysicalQuantityUnit _ribPerimeterUnit;
        private int _ribQColumn;
        private IPhysicalQuantityUnit _ribQUnit;
        private int _ribResistanceColumn;
        private IPhysicalQuantityUnit _ribResistanceUnit;
        private int _ribTypeColumn;

        /// <summary>
        /// Null arguments throw before the scene is touched. Types and layers must be resolved
        /// before ImportRibs, because it reads RibDto.RibType and RibDto.Layer, which only those
        /// steps fill in.
        /// </summary>
        public void Import(
            string nodesFile,
            string ribsFile)
        {
            if (nodesFile == null)
            {
                throw new ArgumentNullException("nodesFile");
            }

            if (ribsFile == null)
            {
                throw new ArgumentNullException("ribsFile");
            }

            // The scene is emptied before any file is read, with the first argument depending on
            // whether layers come from the file, so a read error leaves an empty scene.
            IoC.Scene.Clear(!HasRibLayer, true);
            ReadNodes(nodesFile);
            ReadRibs(ribsFile);

            // Skipped when the flag is off, leaving every RibDto.RibType null; ImportRibs then
            // does not use types at all.
            if (HasRibType)
                ImportRibTypes();

            if (HasRibLayer)
                ImportLayers();

            ImportRibs();
            IoC.Scene.RefreshAfterLoading(false, false);
        }

        /// <summary>
        /// Yields null instead of throwing for an unknown id; ReadRibs uses the null to drop ribs
        /// whose end node is not in the node file.
        /// </summary>
        private NodeDto Node(string nodeId)
        {
            return _nodes.ContainsKey(nodeId) ? _nodes[nodeId] : null;
        }

        /// <summary>
        /// A null value is ignored and the previous unit stays in effect; each other unit property
        /// below follows the same rule.
        /// </summary>
        public IPhysicalQuantityUnit CoordinatesUnit
        {
            get
            {
                return _coordinatesUnit;
            }

            set
            {
                if (value == null)
                    return;
                
                _coordinatesUnit = value;
            }
        }

        public IPhysicalQuantityUnit RibCrossAreaUnit
        {
            get
            {
                return _ribCrossAreaUnit;
            }

            set
            {
                if (value == null)
                    return;
                
                _ribCrossAreaUnit = value;
            }
        }

        public IPhysicalQuantityUnit RibLengthUnit
        {
            get
            {
                return _ribLengthUnit;
            }

            set
            {
                if (value == null)
                    return;
                
                _ribLengthUnit = value;
            }
        }

        public IPhysicalQuantityUnit RibPerimeterUnit
        {
            get
            {
                return _ribPerimeterUnit;
            }

            set
            {
                if (value == null)
                    return;
                
                _ribPerimeterUnit = value;
            }
        }

        public IPhysicalQuantityUnit RibQUnit
        {
            get
            {
                return _ribQUnit;
            }

            set
            {
                if (value == null)
                    return;
                
                _ribQUnit = value;
            }
        }

        public IPhysicalQuantityUnit RibResistanceUnit
        {
            get
            {
                return _ribResistanceUnit;
            }

            set
            {
                if (value == null)
                    return;
                
                _ribResistanceUnit = value;
            }
        }

        /// <summary>
        /// Negative indexes are ignored and the previous column is kept; each other column property
        /// in this class follows the same rule.
        /// </summary>
        public int NodeIdColumn
        {
            get
            {
                return _nodeIdColumn;
            }

            set
            {
                if (value < 0)
                    return;
                
                _nodeIdColumn = value;
            }
        }

        public int NodeXColumn
        {
            get
            {
                return _nodeXColumn;
            }

            set
            {
                if (value < 0)
                    return;
                
                _nodeXColumn = value;
            }
        }

        public int NodeYColumn
        {
            get
            {
                return _nodeYColumn;
            }

            set
            {
                if (value < 0)
                   return;
                
                _nodeYColumn = value;
            }
        }

        public int NodeZColumn
        {
            get
            {
                return _nodeZColumn;
            }

            set
            {
                if (value < 0)
                    return;
                
                _nodeZColumn = value;
            }
        }

        public int NodeAtmosphereColumn
        {
            get
            {
                return _nodeAtmosphereColumn;
            }

            set
            {
                if (value < 0)
                    return;
                
                _nodeAtmosphereColumn = value;
            }
        }

        /// <summary>
        /// A node is marked only when its atmosphere cell equals this text exactly, using
        /// case-sensitive ordinal comparison.
        /// </summary>
        public string NodeAtmosphereValue { get; set; }

        public bool HasAtmosphere { get; set; }

        /// <summary>
        /// Passed to ReadCsvTask for both the node file and the rib file.
        /// </summary>
        public char Separator { get; set; }

        /// <summary>
        /// Commas become dots and the text is parsed with the invariant culture, so "12,5" and
        /// "12.5" both give 12.5. "1,234.5" becomes "1.234.5", and double.Parse throws
        /// FormatException, which propagates out of Import.
        /// </summary>
        private double ReadDouble(string str)
        {
            str = str.Replace(',', '.');
            return double.Parse(str, CultureInfo.InvariantCulture);
        }

        private void ReadNodes(string fileName)
        {
            // Emptied so that a second Import call does not keep nodes from an earlier file.
            _nodes.Clear();
            var task = new ReadCsvTask
            {
                Separator = Separator
            };
            task.Read(fileName);
            for (int i = 0; i < task.Rows.Count; i++)
            {
                // ReSharper disable once InconsistentNaming
                var sa = task.Rows[i];
                var l = sa.Length;
                // Rows too short to hold the id and all three coordinates are skipped silently;
                // the optional atmosphere column is checked separately below.
                if ((NodeIdColumn >= l) || (NodeXColumn >= l) || (NodeYColumn >= l) || (NodeZColumn >= l))
                    continue;
                var id = sa[NodeIdColumn];
                // The first row with a given id wins, and ribs later bind to that node.
                if (_nodes.ContainsKey(id)) 
                    continue;
                
                // Each coordinate is parsed and converted from CoordinatesUnit to internal units;
                // a non-numeric cell throws and ends the whole import.
                var x = CoordinatesUnit.InternalValue(ReadDouble(sa[NodeXColumn]));
                var y = CoordinatesUnit.InternalValue(ReadDouble(sa[NodeYColumn]));
                var z = CoordinatesUnit.InternalValue(ReadDouble(sa[NodeZColumn]));
                var node = new NodeDto
                {
                    Id = id,
                    Z = z,
                    X = x,
                    Y = y
                };
                
                // Without the flag, or in a row too short for the column, node.HasAtmosphere keeps
                // its default of false.
                if (HasAtmosphere && (NodeAtmosphereColumn < l))
                    node.HasAtmosphere = sa[NodeAtmosphereColumn] == NodeAtmosphereValue;
                
                _nodes.Add(id, node);
            }
        }

        public int RibIdColumn
        {
            get
            {
                return _ribIdColumn;
            }

            set
            {
                if (value < 0)
                    return;
                
                _ribIdColumn = value;
            }
        }

        public int RibFromNodeIdColumn
        {
            get
            {
                return _ribFromNodeIdColumn;
            }

            set
            {
                if (value < 0)
                    return;
                
                _ribFromNodeIdColumn = value;
            }
        }

        public int RibToNodeIdColumn
        {
            get
            {
                return _ribToNodeIdColumn;
            }

            set
            {
                if (value < 0)
                    return;
                
                _ribToNodeIdColumn = value;
            }
        }

        public bool HasRibName { get; set; }

        public int RibNameColumn
        {
            get
            {
                return _ribNameColumn;
            }

            set
            {
                if (value < 0)
                    return;
                
                _ribNameColumn = value;
            }
        }

        public bool HasRibCrossArea { get; set; }

        public int RibCrossAreaColumn
        {
            get
            {
                return _ribCrossAreaColumn;
            }

            set
            {
                if (value < 0)
                    return;
                
                _ribCrossAreaColumn = value;
            }
        }

        public bool HasRibLength { get; set; }

        public int RibLengthColumn
        {
            get
            {
                return _ribLengthColumn;
            }

            set
            {
                if (value < 0)
                    return;
                
                _ribLengthColumn = value;
            }
        }

        public bool HasRibLayer { get; set; }

        public int RibLayerColumn
        {
            get
            {
                return _ribLayerColumn;
            }

            set
            {
                if (value < 0)
                    return;
                
                _ribLayerColumn = value;
            }
        }

        public bool HasRibPerimeter { get; set; }

        public int RibPerimeterColumn
        {
            get
            {
                return _ribPerimeterColumn;
            }

            set
            {
                if (value < 0)
                    return;
                
                _ribPerimeterColumn = value;
            }
        }

        public bool HasRibQ { get; set; }

        public int RibQColumn
        {
            get
            {
                return _ribQColumn;
            }

            set
            {
                if (value < 0)
                    return;
                
                _ribQColumn = value;
            }
        }

        public bool HasRibResistance { get; set; }

        public int RibResistanceColumn
        {
            get
            {
                return _ribResistanceColumn;
            }

            set
            {
                if (value < 0)
                    return;
                
                _ribResistanceColumn = value;
            }
        }
        
        public bool HasRibType { get; set; }

        public int RibTypeColumn
        {
            get
            {
                return _ribTypeColumn;
            }

            set
            {
                if (value < 0)
                    return;
                
                _ribTypeColumn = value;
            }
        }

        /// <summary>
        /// Needs _nodes already filled by ReadNodes, because each rib resolves its end ids against
        /// that dictionary.
        /// </summary>
        private void ReadRibs(string fileName)
        {
            _ribs.Clear();
            var task = new ReadCsvTask
            {
                Separator = Separator
            };
            task.Read(fileName);
            for (int i = 0; i < task.Rows.Count; i++)
            {
                // ReSharper disable once InconsistentNaming
                var sa = task.Rows[i];
                // ReSharper disable once InconsistentNaming
                var l = sa.Length;
                // Rows missing any of the three required columns are skipped silently.
                if ((RibIdColumn >= l) || (RibFromNodeIdColumn >= l) || (RibToNodeIdColumn >= l))
                    continue;
                // An empty cell anywhere drops the whole row, even in a column that is not mapped,
                // so optional fields can't be left blank.
                if (sa.Any(v => string.IsNullOrEmpty(v)))
                    continue;
                var id = sa[RibIdColumn];
                var fromId = sa[RibFromNodeIdColumn];
                // Ribs whose from or to id has no node are dropped without error.
                var fromNode = Node(fromId);
                if (fromNode == null)
                    continue;
                
                var toNodeId = sa[RibToNodeIdColumn];
                var toNode = Node(toNodeId);
                if (toNode == null)
                    continue;
                
                var rib = new RibDto
                {
                    Id = id, 
                    FromNode = fromNode, 
                    ToNode = toNode
                };

                // Each optional field is read only when its flag is set and the row is long
                // enough; otherwise the DTO keeps its default of null or 0. Numeric fields go
                // through ReadDouble and their unit.
                if (HasRibName && RibNameColumn < l)
                {
                    var name = sa[RibNameColumn];
                    rib.Name = name;
                }

                if (HasRibCrossArea && RibCrossAreaColumn < l)
                {
                    var crossArea = RibCrossAreaUnit.InternalValue(ReadDouble(sa[RibCrossAreaColumn]));
                    rib.CrossArea = crossArea;
                }

                if (HasRibLength && RibLengthColumn < l)
                {
                    var length = RibLengthUnit.InternalValue(ReadDouble(sa[RibLengthColumn]));
                    rib.Length = length;
                }

                if (HasRibLayer && RibLayerColumn < l)
                {
                    var layerName = sa[RibLayerColumn];
                    rib.LayerName = layerName;
                }

                if (HasRibPerimeter && RibPerimeterColumn < l)
                {
                    var perimeter = RibPerimeterUnit.InternalValue(ReadDouble(sa[RibPerimeterColumn]));
                    rib.Perimeter = perimeter;
                }

                if (HasRibQ && RibQColumn < l)
                {
                    var q = RibQUnit.InternalValue(ReadDouble(sa[RibQColumn]));
                    rib.Q = q;
                }

                if (HasRibResistance && RibResistanceColumn < l)
                {
                    var resistance = RibResistanceUnit.InternalValue(ReadDouble(sa[RibResistanceColumn]));
                    rib.Resistance = resistance;
                }

                if (HasRibType && RibTypeColumn < l)
                {
                    var typeName = sa[RibTypeColumn];
                    rib.RibTypeName = typeName;
                }
                
                _ribs.Add(rib);
            }
        }

        /// <summary>
        /// Example: ribs typed "A", "B", "A" create two RibType objects, and the first and third
        /// ribs share one. CrossSectionArea comes from the first rib with that name, and later
        /// ribs' areas do not change it.
        /// </summary>
        private void ImportRibTypes()
        {
            _ribTypes.Clear();
            for (int i = 0; i < _ribs.Count; i++)
            {
                var rib = _ribs[i];
                var ribTypeName = rib.RibTypeName;
                // Ribs with no type name keep RibType null and are not counted as a type.
                if (string.IsNullOrEmpty(ribTypeName))
                    continue;

                if (!_ribTypes.ContainsKey(ribTypeName))
                {
                    var ribType = new RibType
                    {
                        Name = ribTypeName, 
                        CrossSectionArea = rib.CrossArea
                    };
                    // Registered with the service once per name, before caching, so later ribs
                    // with that name do not register it again.
                    RibTypeService.Default.AddRibType(ribType);
                    _ribTypes.Add(ribTypeName, ribType);
                }

                rib.RibType = _ribTypes[ribTypeName];
            }
        }

        /// <summary>
        /// Works like ImportRibTypes: one layer per distinct name, shared by all ribs that carry
        /// that name; ribs without a layer name keep Layer null.
        /// </summary>
        private void ImportLayers()
        {
            _layers.Clear();
            for (int i = 0; i < _ribs.Count; i++)
            {
                var rib = _ribs[i];
                var layerName = rib.LayerName;
                if (string.IsNullOrEmpty(layerName))
                    continue;
                
                if (!_layers.ContainsKey(layerName))
                {
                    var layer = IoC.Default.Get<ILayer>();
                    layer.DisplayName = layerName;
                    // The new layer gets level 0 before it joins the scene, so objects added to it
                    // have a level to go on.
                    layer.EnsureLevel(0);
                    IoC.Scene.AddLayer(layer);
                    
                    _layers.Add(layerName, layer);
                }

                rib.Layer = _layers[layerName];
            }
        }

        /// <summary>
        /// For each DTO, creates a rib from the container, resolves both end nodes, and copies each
        /// optional field only when its flag is set. Values from rows that lacked a column arrive
        /// as 0 or null.
        /// </summary>
        private void ImportRibs()
        {
            for (int i = 0; i < _ribs.Count; i++)
            {
                var ribDto = _ribs[i];
                var rib = IoC.Default.Get<IRib>();
                // With file layers, end nodes go on the rib's layer; otherwise they take the layer
                // the fresh rib already reports.
                rib.FromNode = ImportNode(ribDto.FromNode, HasRibLayer ? ribDto.Layer : rib.Layer);
                rib.ToNode = ImportNode(ribDto.ToNode, HasRibLayer ? ribDto.Layer : rib.Layer);
                if (HasRibName)
                    rib.Name = ribDto.Name;
                
                // Number takes the id text from the file unchanged.
                rib.Number = ribDto.Id;
                
                if (HasRibLength)
                {
                    // Marked as user defined so the given length is used in place of one computed
                    // from node positions.
                    rib.LengthIsUserDefined = true;
                    rib.UserDefinedLength = ribDto.Length;
                }
                
                if (HasRibCrossArea)
                {
                    rib.SetCrossSectionArea(ribDto.CrossArea);
                    rib.SetCrossSectionAreaIsUserDefined(true);
                }

                if (HasRibPerimeter)
                    rib.SetUserDefinedPerimeter(ribDto.Perimeter);

                if (HasRibQ)
                {
                    // Q is both assigned and recorded as the survey value.
                    rib.Q = ribDto.Q;
                    rib.SetVentSurveyQ(ribDto.Q);
                }

                if (HasRibResistance)
                {
                    rib.SetUserDefinedR(ribDto.Resistance);
                    // The resistance type is switched to UserDefined so the supplied value is the
                    // one used.
                    rib.SetRType(AirRCalculationTypes.UserDefined);
                }

                // RibType is null when the rib had no type name, and the null-conditional then
                // passes a null id.
                if (HasRibType)
                    rib.SetRibTypeId(ribDto.RibType?.Id);
                
                // ImportNode changes CurrentLayer for each new node, so the rib's layer is set
                // again right before the rib is added.
                if (HasRibLayer)
                    IoC.Scene.CurrentLayer = ribDto.Layer;
                
                IoC.Scene.AddVisualObject(rib);
                
                // Both ends are checked once the rib is in the scene, so its layer can be compared
                // with each node's layer.
                MoveEndNodeUp(rib, rib.FromNode);
                MoveEndNodeUp(rib, rib.ToNode);
            }
        }

        /// <summary>
        /// When the rib's layer is above the node's layer, the node moves from its own layer level
        /// to the rib's level. A node shared by ribs on different layers can therefore only move
        /// upward, never back down.
        /// </summary>
        private void MoveEndNodeUp(IRib rib, IRibEndNode endNode)
        {
            if (rib.Layer.IsAbove(endNode.Layer))
            {
                endNode.LayerLevel.RemoveVisualObject(endNode);
                rib.LayerLevel.AddVisualObject(endNode);
            }
        }

        /// <summary>
        /// Only the first call for a NodeDto creates a scene node; later calls return the cached
        /// EndNode, so the layer passed on that first call decides where the node is first placed.
        /// </summary>
        private IRibEndNode ImportNode(NodeDto nodeDto, ILayer layer)
        {
            if (nodeDto.EndNode != null)
                return nodeDto.EndNode;
            
            var node = IoC.Default.Get<IRibEndNode>();
            // X and Y go through Geolocation.ScreenXY together with Z to get the screen location,
            // while Elevation keeps Z in internal units.
            node.Location = IoC.Geolocation.ScreenXY(new Point(nodeDto.X, nodeDto.Y), nodeDto.Z);
            node.Elevation = nodeDto.Z;
            if (HasAtmosphere)
                node.HasAtmosphere = nodeDto.HasAtmosphere;
            
            nodeDto.EndNode = node;
            
            IoC.Scene.CurrentLayer = layer;
            // Added on the layer just made current, which is the first rib's layer when file
            // layers are used.
            IoC.Scene.AddVisualObject(node);
            
            return node;
        }
        
        /// <summary>
        /// Intermediate node record; EndNode stays null until ImportNode first builds the scene
        /// node for it.
        /// </summary>
        private class NodeDto
        {
            public string Id { get; set; }

            public double X { get; set; }

            public double Y { get; set; }

            public double Z { get; set; }

            public  bool HasAtmosphere { get; set; }
            
            public IRibEndNode EndNode { get; set; }

        }
        
        /// <summary>
        /// Intermediate rib record; LayerName and RibTypeName come from the file, while Layer and
        /// RibType are filled later by ImportLayers and ImportRibTypes.
        /// </summary>
        private class RibDto
        {
            public string Id { get; set; }
            
            public NodeDto FromNode { get; set; }

            public NodeDto ToNode { get; set; }

            public string Name { get; set; }

            public double Length { get; set; }

            public double CrossArea { get; set; }
            
            public double Perimeter { get; set; }

            public double Q { get; set; }

            public double Resistance { get; set; }

            public string LayerName { get; set; }
            
            public ILayer Layer { get; set; }

            public string RibTypeName { get; set; }
            
            public RibType RibType { get; set; }
        }
    }
}
