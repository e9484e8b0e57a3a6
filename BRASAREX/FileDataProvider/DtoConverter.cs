/*
 * Converts a scene of layers, levels, ribs, end nodes, nodes, rib items and reference marks to and
 * from SchemaDto trees, and can also read a schema into plain lists without touching the scene.
 * Loading goes in passes through a shared Guid cache: layers and their objects are created and
 * cached, then ribs are linked to cached end nodes across all layers, and only then are node
 * reference marks resolved against rib segments. In merge mode, colliding ids are replaced first
 * and registered handlers are told of each replacement once loading ends. Saving walks the scene
 * in a fixed order, layers then view frames, options and name settings.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Annotations;
using BRASAREX.WelmeRen.Common.MessageService;
using BRASAREX.WelmeRen.Common.Shell.Services.MessageService.Messages;
using Ninject;
using Ninject.Parameters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace BRASAREX.FileDataProvider
{
    /// <summary>
    /// Holds per-instance state, the Guid cache, the data-only flag and the result lists, so each
    /// instance serves one load or conversion at a time.
    /// </summary>
    class DtoConverter
    {
        /// <summary>
        /// When true, loading runs in data-only mode: created objects go into the lists below,
        /// projection settings are stored instead of sent, rib items skip RefreshTemplate, and no
        /// placeholder layer is added.
        /// </summary>
        private bool _onlyDataReturn = false;
        private IEnumerable<ILayer> _layers;
        /// <summary>
        /// Filled only in data-only mode; nothing in this class clears these lists.
        /// </summary>
        private readonly List<string> _projectionSettings = new List<string>();
        private readonly List<IRibEndNode> _ribEndNodes = new List<IRibEndNode>();
        private readonly List<IRib> _ribs = new List<IRib>();
        private readonly List<INode> _nodes = new List<INode>();
        private readonly List<INodeRefMark> _nodeRefMarks = new List<INodeRefMark>();
        private readonly List<IRibInnerNode> _innerNodes = new List<IRibInnerNode>();
        private readonly List<IRibItem> _ribItems = new List<IRibItem>();

        /// <summary>
        /// Every object created during a load, keyed by its id, so that later passes can find ribs,
        /// end nodes, nodes and layers from ids stored in the DTOs, even across layers.
        /// </summary>
        private readonly Dictionary<Guid, object> _visualObjects = new Dictionary<Guid, object>();

        /// <summary>
        /// это опорные узлы, которые были загружены, но с которыми не была связана ни одна выработка
        /// таких опорных узлов не должно быть, поэтому по-возможности мы их добавляем к существующим выработкам
        /// если не получилось этого сделать, то просто их добавляем к плану
        /// для этого храним данные, чтобы иметь возможность найти выработку по ее идентификатору
        /// </summary>
        private readonly IDictionary<Guid, (Guid RibId, int SegmentIndex)> _nodeRefMarksWithoutRibs = new Dictionary<Guid, (Guid, int)>();

        /// <summary>
        /// кастомизировано для каждого источника данных:
        /// файловой системы,
        /// </summary>
        /// <param name="visualObject"></param>
        private void AddToCache(Guid key, object visualObject)
        {
            // The first object stored under an id wins; a later object with the same id is
            // ignored, so lookups always return the first one.
            if (!_visualObjects.ContainsKey(key))
                _visualObjects.Add(key, visualObject);
        }

        /// <summary>
        /// кастомизировано для каждого источника данных:
        /// файловой системы,
        /// </summary>
        /// <returns></returns>
        private object LoadedObject(Guid key)
        {
            // Throws KeyNotFoundException for an id that was never cached, so callers that may see
            // unknown ids check HasInCache first.
            return _visualObjects[key];
        }

        private bool HasInCache(Guid key)
        {
            return _visualObjects.ContainsKey(key);
        }

        /// <summary>
        /// объект загрузки данных, загружает все данные
        /// Тут вызывается все остальные методы
        /// </summary>
        /// <param name="schemaDto"></param>
        /// <param name="mergeOption"></param>
        /// <param name="importedLayers"></param>
        public void LoadSchema(SchemaDto schemaDto, bool mergeOption, IList<ImportedLayer> importedLayers = null)
        {
            // Everything below dereferences the schema, so a null one is rejected before any scene
            // state is changed.
            if (schemaDto == null)
            {
                throw new ArgumentNullException(nameof(schemaDto));
            }

            List<Tuple<Type, Guid, Guid>> updatedIds = null;

            // Runs before options are loaded so that the flag is false unless a loaded option sets
            // it again.
            CheckExistLayerElevationsDisplayOption(schemaDto);

            if (mergeOption)
            {
                // Must run before any object is created, because it rewrites ids and rib end
                // references inside the DTOs that the later passes read.
                updatedIds = UpdateObjectIds(schemaDto, importedLayers);   // if we are merging schema we need to update id first  
            }

            // save projection settings
            var ribProjectionType = IoC.Geolocation.ProjectionType;
            // Captured before any option is loaded, so the values sent in the final message are
            // the ones the scene had before this call.
            var ribGroundRotationAngle = IoC.Geolocation.GroundRotationAngle;
            var ribOYAngle = IoC.Geolocation.OYAngle;
            var ribOYDistortion = IoC.Geolocation.OYDistortion;
            var ribOverheadAngle = IoC.Geolocation.OverheadAngle;
            var ribOZDistortion = IoC.Geolocation.OZDistortion;

            // True when not merging, or when merging into a scene without unsaved changes; only
            // then do the file's name settings and options replace the current ones.
            var appleApplyScale = !mergeOption || !IoC.Scene.HasUnsavedChanges;
            if (appleApplyScale)
            {
                LoadNamesSettings(schemaDto);
                LoadOptions(schemaDto);
            }
            else
            {
                // A merge into a scene with unsaved changes keeps the current options and applies
                // only the geolocation values from the file.
                LoadAndApplyMergeOptions(schemaDto);
            }

            LoadProjectionSettingsOption(schemaDto);

            // ToList forces the whole load now; the layer query below must see the created layers
            // and the cache must be filled.
            var newLayers = LoadLayers(schemaDto).ToList();

            LoadViewFrames(schemaDto);

            // Adds only layers whose id is not already in the scene; a placeholder layer that
            // LoadLayers already added is skipped here.
            foreach (var layer in newLayers.Where(layer => !IoC.Scene.Layers.Any(l => l.Id == layer.Id)))
            {
                IoC.Scene.AddLayer(layer);
            }

            if (IoC.Scene.RibEndNodesForDeleting.Count > 0)
            {
                // Ids that no longer resolve to an end node in the scene give null and are
                // skipped.
                foreach (var node in IoC.Scene.RibEndNodesForDeleting
                    .Select(ribEndNodeId => IoC.Scene.RibEndNode(ribEndNodeId)).Where(node => node != null))
                {
                    IoC.Scene.RemoveVisualObject(node);
                }
            }

            if (updatedIds != null)
            {
                // Handlers run only after every object is in the scene, so the context built from
                // the scene holds the loaded objects under their new ids.
                InvokeObjectIdUpdateHandlers(updatedIds);
            }

            if (!appleApplyScale)
            {
                // Sends the projection values captured at the start of this call, after any
                // projection message sent while loading.
                IoC.MessageMediator.Send(new ApplyProjectionSettingsMessage(ribProjectionType, ribGroundRotationAngle, ribOYAngle, ribOYDistortion, ribOverheadAngle, ribOZDistortion));
            }
        }

        /// <summary>
        /// вызывает обработчики обновления идентификаторов для каждого замененного идентификатора
        /// </summary>
        /// <param name="updatedIds"></param>
        private void InvokeObjectIdUpdateHandlers(List<Tuple<Type, Guid, Guid>> updatedIds)
        {
            // The scene lists in the context are taken once, before the loop, and every handler
            // sees the same snapshot for every replacement.
            var updateHandlers = IoC.IdUpdateHandlers();
            var context = new VisualObjectIdUpdateContext
            {
                Ribs = IoC.Scene.Ribs().ToList(),
                EndNodes = IoC.Scene.RibEndNodes().ToList(),
                Nodes = IoC.Scene.AllNodes().ToList(),
                RibItems = IoC.Scene.RibItems().ToList(),
                NodeRefMarksWithoutRibs = _nodeRefMarksWithoutRibs
            };

            // One context object is reused: type, old id and new id are overwritten for each
            // entry, so a handler that keeps a reference to it sees the later values.
            for (var i = 0; i < updatedIds.Count; i++)
            {
                context.ObjectType = updatedIds[i].Item1;
                context.OldId = updatedIds[i].Item2;
                context.NewId = updatedIds[i].Item3;

                for (var j = 0; j < updateHandlers.Count; j++)
                    updateHandlers[j].Update(context);
            }
        }

        /// <summary>
        /// присваивает новые идентификаторы объектам схемы, которые совпадают с уже загруженными,
        /// и оставляет в схеме только импортируемые слои
        /// возвращает список замен идентификаторов (тип, старый, новый)
        /// </summary>
        /// <param name="schemaDto"></param>
        /// <param name="importedLayers"></param>
        /// <returns></returns>
        private List<Tuple<Type, Guid, Guid>> UpdateObjectIds(SchemaDto schemaDto, IList<ImportedLayer> importedLayers = null)
        {
            // Each entry is (object type, id from the file, new id); entries follow the order end
            // nodes, ribs, nodes, rib items.
            var updatedIds = new List<Tuple<Type, Guid, Guid>>();

            var endNodesDto = schemaDto.EndNodes();
            var ribEndNodes = IoC.Scene.RibEndNodes().ToLookup(n => n.Id);
            // Maps old end node ids to their new ones so that ribs in the file still point at the
            // renamed end nodes.
            var ribEndNodesMapping = new Dictionary<Guid, Guid>();
            foreach (var endNode in endNodesDto)
            {
                // Only ids already present in the scene are replaced; for example an end node with
                // an id found in the scene gets a fresh Guid, and a rib in the file whose
                // FromNodeId was that id is rewritten below to the fresh Guid.
                if (ribEndNodes.Contains(endNode.Id))
                {
                    var newId = Guid.NewGuid();
                    ribEndNodesMapping.Add(endNode.Id, newId);

                    var oldId = endNode.Id;
                    endNode.Id = newId;

                    updatedIds.Add(Tuple.Create<Type, Guid, Guid>(typeof(IRibEndNode), oldId, endNode.Id));
                }
            }

            var ribsDto = schemaDto.Ribs();
            var ribs = IoC.Scene.Ribs().ToLookup(n => n.Id);
            foreach (var rib in ribsDto)
            {
                if (ribs.Contains(rib.Id))
                {
                    var oldId = rib.Id;
                    rib.Id = Guid.NewGuid();

                    updatedIds.Add(Tuple.Create<Type, Guid, Guid>(typeof(IRib), oldId, rib.Id));
                }

                // Checked for every rib, renamed or not, because a rib with a unique id may still
                // end at a renamed end node.
                if (ribEndNodesMapping.ContainsKey(rib.FromNodeId))
                {
                    rib.FromNodeId = ribEndNodesMapping[rib.FromNodeId];
                }

                if (ribEndNodesMapping.ContainsKey(rib.ToNodeId))
                {
                    rib.ToNodeId = ribEndNodesMapping[rib.ToNodeId];
                }
            }

            var nodesDto = schemaDto.Nodes();
            var nodes = IoC.Scene.Nodes().ToLookup(n => n.Id);
            foreach (var node in nodesDto)
            {
                if (nodes.Contains(node.Id))
                {
                    var oldId = node.Id;
                    node.Id = Guid.NewGuid();

                    updatedIds.Add(Tuple.Create<Type, Guid, Guid>(typeof(INode), oldId, node.Id));
                }
            }

            var ribItemsDto = schemaDto.RibItems();
            var ribItems = IoC.Scene.RibItems().ToLookup(n => n.Id);
            foreach (var node in ribItemsDto)
            {
                if (ribItems.Contains(node.Id))
                {
                    var oldId = node.Id;
                    node.Id = Guid.NewGuid();

                    updatedIds.Add(Tuple.Create<Type, Guid, Guid>(typeof(IRibItem), oldId, node.Id));
                }
            }

            // With no imported layers the dictionary is empty and every layer is removed from the
            // schema; duplicate ImportedLayer ids make ToDictionary throw.
            var importedIds = (importedLayers ?? new List<ImportedLayer>()).ToDictionary(l => l.Id);
            // ToList takes a copy because RemoveLayer changes the collection being walked.
            foreach (var layer in schemaDto.Layers.ToList())
            {
                if (importedIds.ContainsKey(layer.Id))
                {
                    // Kept layers always get a new id, whether or not it collides with a scene
                    // layer.
                    layer.Id = Guid.NewGuid();
                }
                else
                {
                    schemaDto.RemoveLayer(layer);
                }
            }

            return updatedIds;
        }

        /// <summary>
        /// загрузка слоев схемы со всеми их объектами
        /// </summary>
        /// <param name="schemaDto"></param>
        /// <returns></returns>
        private IEnumerable<ILayer> LoadLayers(SchemaDto schemaDto)
        {
            // Layers come out ordered by OrderIndex; the placeholder layer, when added, is last.
            var result = new List<ILayer>();

            foreach (var layerDto in schemaDto.Layers.OrderBy(l => l.OrderIndex))
            {
                var layer = IoC.Default.Get<ILayer>();
                layer.Id = layerDto.Id;
                layer.DisplayName = layerDto.Name;
                layer.Color = layerDto.Color;
                layer.OrderIndex = layerDto.OrderIndex;
                layer.IsVisibleOnSchema = layerDto.IsVisible;
                layer.IsEditable = layerDto.IsEditable;
                layer.IsMovable = layerDto.IsMovable;
                layer.CustomFields = layerDto.CustomFields;

                // Creates the level objects: end nodes and ribs are only cached here, nodes are
                // cached and added to their level.
                LoadLayerLevels(layerDto, layer);

                result.Add(layer);

                AddToCache(layer.Id, layer);
            }

            // Second pass, run after every layer has been created, because a rib may end at an end
            // node cached by a layer handled later in the first pass.
            foreach (var layerDto in schemaDto.Layers)
            {
                var layer = (ILayer)LoadedObject(layerDto.Id);
                foreach (var layerLevelDto in layerDto.Levels)
                {
                    var layerLevel = layer.EnsureLevel(layerLevelDto.OrderIndex);
                    LoadRibEndNodes(layerLevelDto, layerLevel);
                }
            }

            // Reference marks come last since marks of position nodes look up ribs and their
            // segments, which exist only after the pass above.
            LoadRefMarks(schemaDto);

            // A schema with no layers still yields one layer, added straight to the scene, except
            // in data-only mode.
            if (!schemaDto.Layers.Any() && !_onlyDataReturn)
            {
                var tempLayer = IoC.Default.Get<ILayer>();
                IoC.Scene.AddLayer(tempLayer);
                result.Add(tempLayer);
            }

            return result;
        }

        private void LoadLayerLevels(LayerDto layerDto, ILayer layer)
        {
            foreach (var layerLevelDto in layerDto.Levels)
            {
                // EnsureLevel is keyed by the level's OrderIndex; the later passes call it with
                // the same index to reach the same level.
                var layerLevel = layer.EnsureLevel(layerLevelDto.OrderIndex);
                LoadLayerLevelRibEndNodes(layerLevelDto, layerLevel);

                LoadLayerLevelRibs(layerLevelDto);

                LoadLayerLevelNodes(layerLevelDto, layerLevel);
            }
        }

        private void LoadLayerLevelRibEndNodes(LayerLevelDto layerLevelDto, ILayerLevel layerLevel)
        {
            var ribEndNodeDtos = layerLevelDto.RibEndNodes.ToList();
            for (var i = 0; i < ribEndNodeDtos.Count; i++)
            {
                var ribEndNodeDto = ribEndNodeDtos[i];
                var ribEndNode = IoC.Default.Get<IRibEndNode>();
                ribEndNode.Id = ribEndNodeDto.Id;
                ribEndNode.Location = new Point(ribEndNodeDto.X, ribEndNodeDto.Y);
                ribEndNode.CustomFields = ribEndNodeDto.CustomFields;
                ribEndNode.Name = ribEndNodeDto.Name;
                ribEndNode.Number = ribEndNodeDto.Number;
                // The end node only learns its level here; it is added to the level in
                // LoadRibEndNodes once a rib refers to it.
                ribEndNode.SetLayerLevel(layerLevel);
                AddToCache(ribEndNode.Id, ribEndNode);
            }
        }

        private void LoadLayerLevelRibs(LayerLevelDto layerLevelDto)
        {
            var ribDtos = layerLevelDto.Ribs.ToList();
            for (var i = 0; i < ribDtos.Count; i++)
            {
                var ribDto = ribDtos[i];
                var rib = IoC.Default.Get<IRib>();
                rib.Id = ribDto.Id;
                rib.IsReversed = ribDto.IsReversed;
                rib.Thickness = ribDto.Thickness;
                rib.StartDate = ribDto.StartDate;
                rib.EndDate = ribDto.EndDate;
                // Ribs are cached without end nodes, inner nodes or items; all of those are
                // attached in LoadRibEndNodes.
                if (_onlyDataReturn)
                {
                    _ribs.Add(rib);
                }
                AddToCache(rib.Id, rib);
            }
        }

        private void LoadRibEndNodes(LayerLevelDto layerLevelDto, ILayerLevel layerLevel)
        {
            var ribDtos = layerLevelDto.Ribs.ToList();
            for (var i = 0; i < ribDtos.Count; i++)
            {
                var ribDto = ribDtos[i];
                var rib = (IRib)LoadedObject(ribDto.Id);
                // The from node is set as soon as it resolves, but the rib is placed on the level,
                // and its inner nodes and items loaded, only when the to node resolves as well.
                if (HasInCache(ribDto.FromNodeId) && LoadedObject(ribDto.FromNodeId) is IRibEndNode ribFromNode)
                {
                    rib.FromNode = ribFromNode;
                    ribFromNode.LayerLevel?.AddVisualObject(ribFromNode);
                    if (HasInCache(ribDto.ToNodeId) && LoadedObject(ribDto.ToNodeId) is IRibEndNode ribToNode)
                    {
                        rib.ToNode = ribToNode;
                        ribToNode.LayerLevel?.AddVisualObject(ribToNode);
                        // Called before the custom fields are copied to the rib, so a default
                        // added to the DTO is part of what the rib receives.
                        InitDefaultValuesForNewProperties(rib, ribDto);
                        rib.CustomFields = ribDto.CustomFields;
                        layerLevel.AddVisualObject(rib);
                        // Inner nodes are loaded before items because they create the segments
                        // that rib items refer to by index.
                        LoadRibInnerNodes(ribDto, rib);
                        LoadRibItems(ribDto, rib);
                    }
                }
            }
        }

        private void LoadRefMarks(SchemaDto schemaDto)
        {
            foreach (var layerDto in schemaDto.Layers)
            {
                var layer = (ILayer)LoadedObject(layerDto.Id);
                foreach (var layerLevelDto in layerDto.Levels)
                {
                    var layerLevel = layer.EnsureLevel(layerLevelDto.OrderIndex);
                    foreach (var nodeDto in layerLevelDto.Nodes.ToList())
                    {
                        // The cast assumes every node id in the file was cached by
                        // LoadLayerLevelNodes during the first layer pass.
                        var node = (INode)LoadedObject(nodeDto.Id);
                        LoadNodeRefMarks(nodeDto, node, layerLevel);
                    }
                }
            }
        }

        private void InitDefaultValuesForNewProperties([NotNull] IRib rib, [NotNull] RibDto ribDto)
        {
            if (rib is null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            if (ribDto is null)
            {
                throw new ArgumentNullException(nameof(ribDto));
            }

            // Adds HasContactOreBody with the value true to ribs whose file does not carry that
            // field.
            SetDefaultValueForCustomField(ribDto, nameof(BRASAREX.AirflowProperties.RibProperties.HasContactOreBody), true);
        }

        private void SetDefaultValueForCustomField<T>([NotNull] RibDto ribDto, [NotNull] string ribPropertyName, [NotNull] T value)
        {
            if (ribDto is null)
            {
                throw new ArgumentNullException(nameof(ribDto));
            }

            if (ribPropertyName is null)
            {
                throw new ArgumentNullException(nameof(ribPropertyName));
            }

            if (value is null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            // An existing value in the file always wins; only missing fields are registered.
            if (ribDto.CustomFields.HasField(ribPropertyName))
            {
                return;
            }

            ribDto.CustomFields.RegisterField(ribPropertyName);
            // Stored as text via ToString, so a bool true becomes "True".
            ribDto.CustomFields[ribPropertyName] = value.ToString();
        }

        private void LoadRibInnerNodes(RibDto ribDto, IRib rib)
        {
            // Sorted by OrderIndex so that appending after the last segment rebuilds the saved
            // order; SaveRibInnerNodes writes each node's position in the rib's list as that
            // index.
            var ribInnerNodeDtos = ribDto.InnerNodes.OrderBy(n => n.OrderIndex).ToList();
            for (var i = 0; i < ribInnerNodeDtos.Count; i++)
            {
                var ribInnerNodeDto = ribInnerNodeDtos[i];
                var ribInnerNode = IoC.Default.Get<IRibInnerNode>();
                ribInnerNode.Id = ribInnerNodeDto.Id;
                ribInnerNode.Location = new Point(ribInnerNodeDto.X, ribInnerNodeDto.Y);
                ribInnerNode.CustomFields = ribInnerNodeDto.CustomFields;
                if (_onlyDataReturn)
                {
                    _innerNodes.Add(ribInnerNode);
                }
                rib.AddInnerNodeAfterLastSegment(ribInnerNode);
            }
        }

        private void LoadRibItems(RibDto ribDto, IRib rib)
        {
            var ribItemsDtos = ribDto.RibItems.ToList();
            for (var i = 0; i < ribItemsDtos.Count; i++)
            {
                var ribItemDto = ribItemsDtos[i];
                var ribItem = IoC.Default.Get<IRibItem>();
                ribItem.Id = ribItemDto.Id;
                ribItem.ItemCode = ribItemDto.ItemCode;
                ribItem.Scale = ribItemDto.Scale;
                ribItem.IsReversed = ribItemDto.IsReversed;
                ribItem.Description = ribItemDto.Description;
                ribItem.RibSegmentOffset = ribItemDto.SegmentOffset;
                ribItem.CustomFields = ribItemDto.CustomFields;
                ribItem.VentModeFields = ribItemDto.VentModeFields;
                ribItem.StartDate = ribItemDto.StartDate;
                ribItem.EndDate = ribItemDto.EndDate;

                var ribItemSegmentIndex = ribItemDto.SegmentIndex;
                // A segment index outside 0 to Segments.Count minus 1 drops the item; with three
                // segments, index 3 or -1 loads nothing.
                if (ribItemSegmentIndex >= 0 && ribItemSegmentIndex < rib.Segments.Count)
                {
                    ribItem.RibSegment = rib.Segments[ribItemSegmentIndex];
                    if (_onlyDataReturn)
                    {
                        _ribItems.Add(ribItem);
                    }
                    else
                    {
                        // The template is refreshed only for scene loads, not in data-only mode.
                        ribItem.RefreshTemplate();
                    }
                    // Added to the rib's own level, the level the rib was placed on in
                    // LoadRibEndNodes.
                    rib.LayerLevel.AddVisualObject(ribItem);
                }
            }
        }

        private void LoadLayerLevelNodes(LayerLevelDto layerLevelDto, ILayerLevel layerLevel)
        {
            var nodeDtos = layerLevelDto.Nodes.ToList();
            for (var i = 0; i < nodeDtos.Count; i++)
            {
                var nodeDto = nodeDtos[i];
                // The item code is passed to the container as the constructor argument named
                // itemCode, so the node is built with its type from the start.
                var node = IoC.Default.Get<INode>(new ConstructorArgument("itemCode", nodeDto.ItemCode));
                node.Id = nodeDto.Id;
                node.RotationAngle = nodeDto.RotationAngle;
                node.DocumentId = nodeDto.DocumentInternalName;
                node.CustomFields = nodeDto.CustomFields;
                node.Elevation = nodeDto.Z;
                node.Location = new Point(nodeDto.X, nodeDto.Y);
                node.Precautions = nodeDto.Precautions;
                node.Routes = nodeDto.Routes;
                // For position nodes the elevation is marked as set and X and Y are taken from the
                // geolocation NorthEast result for the location and elevation.
                if (node.ItemCode == (int)ItemTypeCode.Position || node.ItemCode == (int)ItemTypeCode.PositionCopy)
                {
                    node.ElevationIsInitialize = true;
                    node.X = IoC.Geolocation.NorthEast(node.Location, node.Elevation).X;
                    node.Y = IoC.Geolocation.NorthEast(node.Location, node.Elevation).Y;
                }

                if (_onlyDataReturn)
                {
                    _nodes.Add(node);
                }
                AddToCache(node.Id, node);
                layerLevel.AddVisualObject(node);
            }
        }

        private void LoadNodeRefMarks(NodeDto nodeDto, INode node, ILayerLevel layerLevel)
        {
            // A scale of 0 is treated as 1; for an absolute mark location of (5, 8), scale 2 gives
            // (10, 16) and scale 0 leaves (5, 8).
            var scale = nodeDto.Scale != 0 ? nodeDto.Scale : 1;
            foreach (var refMarkDto in nodeDto.RefMarks)
            {
                // File coordinates are relative to the node; AbsoluteLocation turns them back, the
                // reverse of RelativeLocation in SaveNodeRefMarks.
                var refMarkLocation = node.AbsoluteLocation(new Point(refMarkDto.X, refMarkDto.Y));
                var refMark = node.AddRefMark(new Point(scale * refMarkLocation.X, scale * refMarkLocation.Y), refMarkDto.Elevation, false);
                refMark.IsElevationInitialized = true;
                refMark.RibSegmentOffset = refMarkDto.SegmentOffset;
                // Marks of non-position nodes always go onto the level; marks of position nodes
                // need both a rib id and a segment index.
                if (!node.IsPosition())
                {
                    if (_onlyDataReturn)
                    {
                        _nodeRefMarks.Add(refMark);
                    }
                    layerLevel.AddVisualObject(refMark);
                }
                else
                {
                    if (refMarkDto.RibId != null && refMarkDto.SegmentIndex != null )
                    {
                        if (HasInCache(refMarkDto.RibId.Value))
                        {
                            // The id is cached but is not a rib, or the segment index is out of
                            // range: the mark is not added to the level.
                            if (!(LoadedObject(refMarkDto.RibId.Value) is IRib rib && 
                                refMarkDto.SegmentIndex >= 0 && 
                                refMarkDto.SegmentIndex < rib.Segments.Count))
                            {
                                continue;
                            }

                            refMark.RibSegment = rib.Segments[refMarkDto.SegmentIndex.Value];
                        }
                        else if (!_nodeRefMarksWithoutRibs.ContainsKey(refMark.Id))
                        {
                            _nodeRefMarksWithoutRibs.Add(refMark.Id, (refMarkDto.RibId.Value, refMarkDto.SegmentIndex.Value));
                        }

                        if (_onlyDataReturn)
                        {
                            _nodeRefMarks.Add(refMark);
                        }
                        layerLevel.AddVisualObject(refMark);
                    }
                }
            }
        }

        private void LoadViewFrames(SchemaDto schemaDto)
        {
            foreach (var viewFrameDto in schemaDto.ViewFrames)
            {
                var viewFrame = IoC.Default.Get<IViewFrame>();
                viewFrame.Id = viewFrameDto.Id;
                viewFrame.Name = viewFrameDto.Name;
                viewFrame.TopLeftX = viewFrameDto.TopLeftX;
                viewFrame.TopLeftY = viewFrameDto.TopLeftY;
                viewFrame.Width = viewFrameDto.Width;
                viewFrame.Height = viewFrameDto.Height;
                viewFrame.ProjectionType = viewFrameDto.ProjectionType;
                viewFrame.GroundRotationAngle = viewFrameDto.GroundRotationAngle;
                viewFrame.OYAngle = viewFrameDto.OYAngle;
                viewFrame.OYDistortion = viewFrameDto.OYDistortion;
                viewFrame.OverheadAngle = viewFrameDto.OverheadAngle;
                viewFrame.OZDistortion = viewFrameDto.OZDistortion;
                IoC.Scene.AddViewFrame(viewFrame);
            }
        }

        private void LoadProjectionSettingsOption(SchemaDto schemaDto)
        {
            foreach (var option in schemaDto.Options)
            {
                // Only options named projectionSettings with a non-null value count; each such
                // option is sent or stored.
                if (option.Name == "projectionSettings")
                {
                    var projectionSettings = option.Value;
                    if (projectionSettings != null)
                    {
                        if (_onlyDataReturn)
                        {
                            _projectionSettings.Add(projectionSettings);
                        }
                        else
                        {
                            IoC.MessageMediator.Send(new LoadProjectionSettingsMessage(projectionSettings));
                        }
                    }
                }
            }
        }

        private void LoadOptions(SchemaDto schemaDto)
        {
            // Defaults are set first so that settings missing from the file do not keep values
            // from the previous scene.
            IoC.Scene.SetDefaultOptions();
            foreach (var option in schemaDto.Options)
            {
                // Every handler whose SettingName matches receives the value; options with no
                // matching handler are ignored.
                foreach (var schemaOption in IoC.Default.GetAll<ISettingsHandler>())
                {
                    if (schemaOption.SettingName == option.Name)
                    {
                        schemaOption.LoadSetting(option.Value);
                    }
                }
            }
        }

        private void LoadNamesSettings(SchemaDto schemaDto)
        {
            var ribItemDisplayNameService = IoC.Default.Get<IRibItemDisplayNameService>();
            // Cleared first so that name settings missing from the file do not carry over.
            ribItemDisplayNameService.ResetRibItems();

            foreach (var schemaNames in schemaDto.NamesSettings)
            {
                ribItemDisplayNameService.SetRibItemSettings(schemaNames.Code, schemaNames.Name, schemaNames.Disabling);
            }
        }

        private void LoadAndApplyMergeOptions(SchemaDto schemaDto)
        {
            // Starts from the current geolocation so that only options present in the file change
            // a value; a later option of the same name overrides an earlier one.
            var ribProjectionType = IoC.Geolocation.ProjectionType;
            var ribGroundRotationAngle = IoC.Geolocation.GroundRotationAngle;
            var ribOYAngle = IoC.Geolocation.OYAngle;
            var ribOYDistortion = IoC.Geolocation.OYDistortion;
            var ribOverheadAngle = IoC.Geolocation.OverheadAngle;
            var ribOZDistortion = IoC.Geolocation.OZDistortion;

            foreach (var option in schemaDto.Options)
            {
                switch (option.Name)
                {
                    case nameof(IGeolocationService.ProjectionType):
                        // Only "1" means oblique; any other value, including null, gives parallel.
                        ribProjectionType = option.Value == "1"
                            ? ProjectionTypes.Oblique
                            : ProjectionTypes.Parallel;
                        break;
                    // The ground rotation angle is read from an option with this name, not from
                    // the property name.
                    case "AngleBetweenNorthAndVertical":
                        // StringToDouble receives the current value along with the text of the
                        // option.
                        ribGroundRotationAngle = option.Value.StringToDouble(ribGroundRotationAngle);
                        break;
                    case nameof(IGeolocationService.OYAngle):
                        ribOYAngle = option.Value.StringToDouble(ribOYAngle);
                        break;
                    case nameof(IGeolocationService.OYDistortion):
                        ribOYDistortion = option.Value.StringToDouble(ribOYDistortion);
                        break;
                    case nameof(IGeolocationService.OverheadAngle):
                        ribOverheadAngle = option.Value.StringToDouble(ribOverheadAngle);
                        break;
                    case nameof(IGeolocationService.OZDistortion):
                        ribOZDistortion = option.Value.StringToDouble(ribOZDistortion);
                        break;
                    default:
                        break;
                }
            }

            // Sent with the merged values; LoadSchema later sends the values captured before
            // loading.
            IoC.MessageMediator.Send(new ApplyProjectionSettingsMessage(ribProjectionType, ribGroundRotationAngle, ribOYAngle, ribOYDistortion, ribOverheadAngle, ribOZDistortion));
        }

        private void CheckExistLayerElevationsDisplayOption(SchemaDto schemaDto)
        {
            // Сбрасываем флаг перед загрузкой опции
            IoC.Geolocation.LayerElevationsDisplay = false;
        }

        #region save объекты в память для дальнейшего сохранения


        /// <summary>
        /// Builds a new schema from the current scene; each Save method only appends to it.
        /// </summary>
        public SchemaDto SaveSchema()
        {
            var schemaDto = new SchemaDto();
            SaveLayers(schemaDto);
            SaveViewFrames(schemaDto);
            SaveOptions(schemaDto);
            SaveNamesSettings(schemaDto);
            return schemaDto;
        }

        private void SaveLayers(SchemaDto schemaDto)
        {
            foreach (var layer in IoC.Scene.Layers)
            {
                var layerDto = new LayerDto
                {
                    Id = layer.Id,
                    Color = layer.Color,
                    Name = layer.DisplayName,
                    OrderIndex = layer.OrderIndex,
                    IsVisible = layer.IsVisibleOnSchema,
                    IsEditable = layer.IsEditable,
                    IsMovable = layer.IsMovable,
                    CustomFields = layer.CustomFields,
                };
                schemaDto.AddLayer(layerDto);
                // The layer DTO is added to the schema before its levels are filled, so the schema
                // holds the same object the levels are added to.
                SaveLayerLevels(layerDto, layer);
            }
        }

        private void SaveViewFrames(SchemaDto schemaDto)
        {
            foreach (var viewFrame in IoC.Scene.ViewFrames)
            {
                schemaDto.AddViewFrame(new ViewFrameDto
                {
                    Id = viewFrame.Id,
                    Name = viewFrame.Name,
                    TopLeftX = viewFrame.TopLeftX,
                    TopLeftY = viewFrame.TopLeftY,
                    Width = viewFrame.Width,
                    Height = viewFrame.Height,
                    ProjectionType = viewFrame.ProjectionType,
                    GroundRotationAngle = viewFrame.GroundRotationAngle,
                    OYAngle = viewFrame.OYAngle,
                    OYDistortion = viewFrame.OYDistortion,
                    OverheadAngle = viewFrame.OverheadAngle,
                    OZDistortion = viewFrame.OZDistortion
                });
            }
        }

        private void SaveOptions(SchemaDto schemaDto)
        {
            foreach (var option in IoC.Default.GetAll<ISettingsHandler>())
            {
                schemaDto.AddOption(new SchemaOptionDto
                {
                    Name = option.SettingName,
                    Value = option.SettingValue()
                });
            }
        }

        private void SaveNamesSettings(SchemaDto schemaDto)
        {
            var namesSettings = IoC.Default.Get<IRibItemDisplayNameService>().GetRibItemTemplateSettings();
            foreach (var nameSettings in namesSettings)
            {
                schemaDto.AddNameSettings(new SchemaNameSettingsDto
                {
                    Code = nameSettings.Key,
                    Name = nameSettings.Value.Name,
                    Disabling = nameSettings.Value.Disabling.GetValueOrDefault()
                });
            }
        }

        private void SaveLayerLevels(LayerDto layerDto, ILayer layer)
        {
            foreach (var layerLevel in layer.Levels)
            {
                var layerLevelDto = new LayerLevelDto
                {
                    OrderIndex = layerLevel.OrderIndex
                };
                layerDto.AddLevel(layerLevelDto);
                SaveLayerLevelRibs(layerLevelDto, layerLevel);
                SaveLayerLevelRibEndNodes(layerLevelDto, layerLevel);
                SaveLayerLevelNodes(layerLevelDto, layerLevel);
            }
        }

        private void SaveLayerLevelRibs(LayerLevelDto layerLevelDto, ILayerLevel layerLevel)
        {
            foreach (var rib in layerLevel.Ribs)
            {
                var ribDto = new RibDto
                {
                    Id = rib.Id,
                    Thickness = rib.Thickness,
                    IsReversed = rib.IsReversed,
                    StartDate = rib.StartDate,
                    EndDate = rib.EndDate,
                    FromNodeId = rib.FromNode.Id,
                    ToNodeId = rib.ToNode.Id,
                    CustomFields = rib.CustomFields
                };
                layerLevelDto.AddRib(ribDto);
                SaveRibInnerNodes(ribDto, rib);
                SaveRibItems(ribDto, rib);
            }
        }

        private void SaveLayerLevelRibEndNodes(LayerLevelDto layerLevelDto, ILayerLevel layerLevel)
        {
            foreach (var ribEndNode in layerLevel.RibEndNodes)
            {
                layerLevelDto.AddRibEndNode(new RibEndNodeDto
                {
                    Id = ribEndNode.Id,
                    X = ribEndNode.Location.X,
                    Y = ribEndNode.Location.Y,
                    Name = ribEndNode.Name,
                    Number = ribEndNode.Number,
                    CustomFields = ribEndNode.CustomFields,
                });
            }
        }

        private void SaveLayerLevelNodes(LayerLevelDto layerLevelDto, ILayerLevel layerLevel)
        {
            foreach (var node in layerLevel.Nodes)
            {
                var nodeDto = new NodeDto
                {
                    Id = node.Id,
                    ItemCode = node.ItemCode,
                    RotationAngle = node.RotationAngle,
                    X = node.Location.X,
                    Y = node.Location.Y,
                    Z = node.Elevation,
                    DocumentInternalName = node.DocumentId,
                    Routes = node.GetRoutes(),
                    Precautions = node.GetPrecautions(),
                    CustomFields = node.CustomFields
                };
                layerLevelDto.AddNode(nodeDto);
                SaveNodeRefMarks(nodeDto, node); 
            }
        }

        private void SaveRibInnerNodes(RibDto ribDto, IRib rib)
        {
            foreach (var innerNode in rib.InnerNodes)
            {
                ribDto.AddInnerNode(new RibInnerNodeDto
                {
                    Id = innerNode.Id,
                    OrderIndex = innerNode.Rib.InnerNodes.IndexOf(innerNode),
                    X = innerNode.Location.X,
                    Y = innerNode.Location.Y,
                    CustomFields = innerNode.CustomFields
                });
            }
        }

        private void SaveRibItems(RibDto ribDto, IRib rib)
        {
            foreach (var ribItem in rib.Items)
            {
                // Called before any field is read, so the item's values are prepared before they
                // are copied into the DTO.
                ribItem.PrepareSave();
                ribDto.AddRibItem(new RibItemDto
                {
                    Id = ribItem.Id,
                    ItemCode = ribItem.ItemCode,
                    Description = ribItem.Description,
                    IsReversed = ribItem.IsReversed,
                    Scale = ribItem.Scale,
                    StartDate = ribItem.StartDate,
                    EndDate = ribItem.EndDate,
                    SegmentIndex = ribItem.RibSegment.Index,
                    SegmentOffset = ribItem.RibSegmentOffset,
                    CustomFields = ribItem.CustomFields,
                    VentModeFields = ribItem.VentModeFields
                });
            }
        }

        private void SaveNodeRefMarks(NodeDto nodeDto, INode node)
        {
            foreach (var refMark in node.RefMarks)
            {
                // Stored relative to the node, so reloading with AbsoluteLocation places marks
                // correctly wherever the node is.
                var refMarkLocation = node.RelativeLocation(refMark.Location);
                nodeDto.AddRefMark(new NodeRefMarkDto
                {
                    X = refMarkLocation.X,
                    Y = refMarkLocation.Y,
                    Elevation = refMark.Elevation,
                    RibId = refMark.Rib?.Id,
                    SegmentIndex = refMark.RibSegment?.Index,
                    SegmentOffset = refMark.RibSegmentOffset
                });
            }
        }

        #endregion

        #region Merge Files

        /// <summary>
        /// Reads a schema into plain lists without adding layers to the scene or sending any
        /// message; the projection settings go to the stored list instead.
        /// </summary>
        public (List<IRib> ribs, List<IRibItem> ribItems, List<INode> nodes) ConvertFromDtoToData(SchemaDto schemaDto)
        {
            // Cleared before and after so that objects from earlier loads cannot resolve ids of
            // this schema and the cache does not keep these objects.
            _visualObjects.Clear();
            _onlyDataReturn = true;
            LoadProjectionSettingsOption(schemaDto);    
            // The layers are kept in a field and are not added to the scene; the objects in them
            // are still added to their levels as in a normal load.
            _layers = LoadLayers(schemaDto);
            _onlyDataReturn = false;
            _visualObjects.Clear();

            // Returns the field lists themselves; nothing here clears them, so repeated calls on
            // one instance return lists that also hold items from earlier calls.
            return (_ribs, _ribItems, _nodes);
        }

        #endregion
    }
}
