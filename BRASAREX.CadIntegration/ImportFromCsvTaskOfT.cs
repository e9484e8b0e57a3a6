/*
 * Base class for importing a ventilation network from delimited text. ProcessAsync clears the ribs
 * and lets the subclass fill Nodes and Ribs from Data. On success it adds everything to the scene
 * inside one postponed refresh: rib types first, then layers, then ribs with their end nodes,
 * bulkheads and fans. Ribs refer to NodeDto objects shared through Nodes, and each NodeDto caches
 * the scene node made for it, so ribs that share a vertex share a node.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Annotations;
using Ninject;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// Импорт сети из строкового файла: наследник читает вершины и выработки (FillUpNodesAndRibsAsync),
    /// затем они добавляются на схему с типами, слоями, перемычками и источниками тяги.
    /// </summary>
    public abstract class ImportFromCsvTask<T> : IImportCsvTask where T : ImportStringDataBase
    {
        private const int VentBulkheadCode = 30;
        private const int SealBulkheadCode = 8;
        private const int SimpleFanCode = 16;

        protected ImportFromCsvTask([NotNull] T data)
        {
            Data = data ?? throw new ArgumentNullException(nameof(data));
        }

        protected T Data { get; }

        /// <summary>
        /// Vertices read by the subclass, keyed by their id; RibDto objects point at these same
        /// instances.
        /// </summary>
        protected internal Dictionary<string, NodeDto> Nodes { get; } = new Dictionary<string, NodeDto>();

        protected internal List<RibDto> Ribs { get; } = new List<RibDto>();

        protected abstract Task FillUpNodesAndRibsAsync(T data, CancellationToken token = default);

        /// <summary>
        /// Узел схемы, с которым совпадает новая вершина, или null (тогда создаётся новый узел).
        /// </summary>
        protected virtual IRibEndNode CombineNodes(NodeDto newNodeDto, (NodeDto nodeDto, IRibEndNode endNode)[] addedNodes)
        {
            // By default no vertex is merged, so each NodeDto gets its own scene node. An override
            // receives a snapshot of every vertex placed so far in this import, each paired with
            // its node.
            return null;
        }

        protected NodeDto Node(string nodeId)
        {
            return Nodes.TryGetValue(nodeId, out var node) ? node : null;
        }

        /// <summary>
        /// Принимает и запятую, и точку как десятичный разделитель; пустая ячейка - FormatException.
        /// </summary>
        protected static double ReadDouble(string str)
        {
            // Commas become dots before parsing, so "1,5" and "1.5" both give 1.5, while "1,234.5"
            // becomes "1.234.5" and throws FormatException.
            return double.Parse(str.Replace(',', '.'), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Числовой идентификатор выработки как Guid (одинаковый для файлов выработок и перемычек).
        /// </summary>
        protected static Guid ToGuid(int id)
        {
            // The int fills the first Guid field and the rest is zero. For example, id 5 gives
            // 00000005-0000-0000-0000-000000000000, and equal ids always map to equal Guids.
            return new Guid(id, 0, 0, new byte[8]);
        }

        /// <summary>
        /// Перемычки и источники тяги из столбцов строки выработки: "Да"/"Yes" в столбце наличия,
        /// смещение, тип и суммарные сопротивление/напор. Сопротивление перемычек вычитается из
        /// сопротивления выработки, в которое оно включено.
        /// </summary>
        protected void ReadJumpersAndTargetSources(RibDto rib, string[] row)
        {
            var length = row.Length;
            // A jumper is read only if its three value columns exist in the row. The flag column
            // needs no length check because IsYes treats a missing column as no.
            if (Data.HasRibJumpers
                && Data.RibJumpersResistanceColumn < length
                && Data.RibJumpersOffsetColumn < length
                && Data.RibJumpersTypeColumn < length
                && IsYes(row, Data.RibUseJumpersRibIdColumn))
            {
                // The type is vent only for the exact text "vent"; any other text makes a seal
                // bulkhead.
                var bulkhead = new BulkheadDto
                {
                    Offset = ReadDouble(row[Data.RibJumpersOffsetColumn]),
                    Type = row[Data.RibJumpersTypeColumn] == "vent" ? CsvImportBulkheadType.Vent : CsvImportBulkheadType.Seal,
                    Resistance = Data.RibResistanceUnit.InternalValue(ReadDouble(row[Data.RibJumpersResistanceColumn]))
                };
                // A row holds at most one jumper, and it replaces any bulkheads already on the
                // rib.
                rib.Bulkheads = new[] { bulkhead };
                // Example: a rib resistance of 0.5 and a jumper resistance of 0.2 leave 0.3 on the
                // rib and 0.2 on the bulkhead. A rib with no resistance stays without one, because
                // the nullable subtraction gives null.
                rib.Resistance -= bulkhead.Resistance;
            }

            if (Data.HasTractionSource
                && Data.RibTractionSourceOffsetColumn < length
                && Data.RibTractionSourcePressureColumn < length
                && IsYes(row, Data.RibUseTractionSourcesRibIdColumn))
            {
                // A traction source is always a simple one, with its pressure converted from the
                // file's fan pressure unit.
                rib.TractionSources = new[]
                {
                    new TractionSourceDto
                    {
                        Offset = ReadDouble(row[Data.RibTractionSourceOffsetColumn]),
                        Type = CsvImportTractionSourceType.Simple,
                        Pressure = Data.FanPressureUnit.InternalValue(ReadDouble(row[Data.RibTractionSourcePressureColumn]))
                    }
                };
            }
        }

        private static bool IsYes(string[] row, int column)
        {
            // Matching is exact and case-sensitive: only "Yes" or "Да" count, and a column past
            // the end of the row counts as no.
            return column < row.Length && (row[column] == "Yes" || row[column] == "Да");
        }

        /// <summary>
        /// Читает файлы и добавляет сеть на схему; ошибка чтения показывается пользователю.
        /// </summary>
        public async Task ProcessAsync(CancellationToken token)
        {
            // Only the rib list is reset here; clearing Nodes is left to FillUpNodesAndRibsAsync.
            Ribs.Clear();
            try
            {
                await FillUpNodesAndRibsAsync(Data, token);
            }
            catch (Exception ex) when (!(ex is OperationCanceledException))
            {
                // Any read error other than cancellation is shown, if a message box is available,
                // and ends the import with nothing added to the scene. Cancellation propagates to
                // the caller.
                IoC.MessageBox?.ShowError(ex.Message);
                return;
            }

            IoC.Scene.PostponeRefresh(() =>
            {
                // Types and layers must exist before ImportRibs runs, because it reads the RibType
                // and Layer that the first two steps set on each RibDto.
                ImportRibTypes();
                ImportLayers();
                ImportRibs();
            });
        }

        /// <summary>
        /// Один тип выработки на имя; сечение типа - от первой выработки с этим именем.
        /// </summary>
        private void ImportRibTypes()
        {
            var ribTypes = new Dictionary<string, RibType>();
            foreach (var rib in Ribs.Where(r => !string.IsNullOrEmpty(r.RibTypeName)))
            {
                if (!ribTypes.ContainsKey(rib.RibTypeName))
                {
                    // The type takes the cross area of the first rib with that name, or 0 if that
                    // rib has none. Later ribs with the same name only get the type assigned.
                    var ribType = new RibType { Name = rib.RibTypeName, CrossSectionArea = rib.CrossArea ?? 0 };
                    RibTypeService.Default.AddRibType(ribType);
                    ribTypes.Add(rib.RibTypeName, ribType);
                }

                rib.RibType = ribTypes[rib.RibTypeName];
            }
        }

        /// <summary>
        /// Один слой схемы на имя слоя.
        /// </summary>
        private void ImportLayers()
        {
            var layers = new Dictionary<string, ILayer>();
            foreach (var rib in Ribs.Where(r => !string.IsNullOrEmpty(r.LayerName)))
            {
                if (!layers.ContainsKey(rib.LayerName))
                {
                    // A new scene layer is created for each distinct name on every import. Ribs
                    // without a layer name keep a null Layer and later go to the current layer.
                    var layer = IoC.Default.Get<ILayer>();
                    layer.DisplayName = rib.LayerName;
                    layer.EnsureLevel(0);
                    IoC.Scene.AddLayer(layer);
                    layers.Add(rib.LayerName, layer);
                }

                rib.Layer = layers[rib.LayerName];
            }
        }

        private void ImportRibs()
        {
            var addedNodes = new List<(NodeDto, IRibEndNode)>();
            // The user's current layer is remembered because adding objects switches it, and it is
            // restored after the loop.
            var currentLayer = IoC.Scene.CurrentLayer;
            foreach (var ribDto in Ribs)
            {
                var layer = ribDto.Layer ?? currentLayer;
                var rib = IoC.Default.Get<IRib>();
                // A node is placed on the layer of the first rib that reaches it; MoveEndNodeUp
                // may lift it later.
                rib.FromNode = ImportNode(ribDto.FromNode, layer, addedNodes);
                rib.ToNode = ImportNode(ribDto.ToNode, layer, addedNodes);
                if (ribDto.Name != null)
                    rib.Name = ribDto.Name;

                rib.Number = ribDto.Id;
                if (ribDto.Length.HasValue)
                {
                    rib.LengthIsUserDefined = true;
                    rib.UserDefinedLength = ribDto.Length.Value;
                }

                if (ribDto.CrossArea.HasValue)
                {
                    rib.SetCrossSectionArea(ribDto.CrossArea.Value);
                    rib.SetCrossSectionAreaIsUserDefined(true);
                }

                if (ribDto.Perimeter.HasValue)
                    rib.SetUserDefinedPerimeter(ribDto.Perimeter.Value);

                if (ribDto.Q.HasValue)
                {
                    rib.Q = ribDto.Q.Value;
                    rib.SetVentSurveyQ(ribDto.Q.Value);
                }

                if (ribDto.Alpha.HasValue)
                    rib.SetUserDefinedAlpha(ribDto.Alpha.Value);

                if (ribDto.Resistance.HasValue)
                {
                    rib.SetUserDefinedR(ribDto.Resistance.Value);
                    rib.SetRType(AirRCalculationTypes.UserDefined);
                }

                if (ribDto.RibType != null)
                    rib.SetRibTypeId(ribDto.RibType.Id);

                // CurrentLayer is set to the rib's layer right before the rib is added, as
                // ImportNode also does for nodes.
                IoC.Scene.CurrentLayer = layer;
                IoC.Scene.AddVisualObject(rib);
                // Runs after the rib is on the scene, so rib.Layer is set. Both ends are checked
                // because either one may sit on a lower layer.
                MoveEndNodeUp(rib, rib.FromNode);
                MoveEndNodeUp(rib, rib.ToNode);

                foreach (var bulkhead in ribDto.Bulkheads ?? new BulkheadDto[0])
                {
                    var item = AddRibItem(rib, bulkhead.Type == CsvImportBulkheadType.Vent ? VentBulkheadCode : SealBulkheadCode, bulkhead.Offset);
                    // Only a positive resistance switches the bulkhead to a user-defined value;
                    // zero keeps the item's own calculation type.
                    if (bulkhead.Resistance > 0)
                    {
                        item.SetRCalculationType(AirRCalculationTypes.UserDefined);
                        item.SetBulkheadUserDefinedR(bulkhead.Resistance);
                    }
                }

                foreach (var tractionSource in ribDto.TractionSources ?? new TractionSourceDto[0])
                {
                    var fan = AddRibItem(rib, SimpleFanCode, tractionSource.Offset);
                    fan.SetFanType(FanTypes.FixedPressure);
                    fan.SetFanFixedPressure(tractionSource.Pressure);
                }
            }

            IoC.Scene.CurrentLayer = currentLayer;
        }

        private static IRibItem AddRibItem(IRib rib, int itemCode, double relativeOffset)
        {
            var item = IoC.Default.Get<IRibItem>();
            item.ItemCode = itemCode;
            // Items always go on the first segment, with the offset relative to that segment.
            item.RibSegment = rib.Segments.First();
            item.RibSegmentRelativeOffset = relativeOffset;
            rib.LayerLevel.AddVisualObject(item);
            item.RefreshTemplate();
            return item;
        }

        /// <summary>
        /// Узел остаётся на слое, где создан; если выработка лежит на слое выше, узел переносится к ней.
        /// </summary>
        private static void MoveEndNodeUp(IRib rib, IRibEndNode endNode)
        {
            // Nodes only move up, never down. A node made on layer 1 for a rib there moves to
            // layer 2 when a later rib on layer 2, above it, uses it; a rib on a lower layer
            // leaves it in place.
            if (rib.Layer.IsAbove(endNode.Layer))
            {
                endNode.LayerLevel.RemoveVisualObject(endNode);
                rib.LayerLevel.AddVisualObject(endNode);
            }
        }

        /// <summary>
        /// Узел создаётся при первом обращении к вершине (или берётся совпавший по CombineNodes).
        /// </summary>
        private IRibEndNode ImportNode(NodeDto nodeDto, ILayer layer, List<(NodeDto, IRibEndNode)> addedNodes)
        {
            // A vertex already turned into a node returns that node, so every rib using the same
            // NodeDto connects to the same node.
            if (nodeDto.EndNode != null)
                return nodeDto.EndNode;

            var node = CombineNodes(nodeDto, addedNodes.ToArray());
            if (node == null)
            {
                node = IoC.Default.Get<IRibEndNode>();
                // The screen location comes from X and Y with Z passed along, and Z also becomes
                // the node's elevation.
                node.Location = IoC.Geolocation.ScreenXY(new Point(nodeDto.X, nodeDto.Y), nodeDto.Z);
                node.Elevation = nodeDto.Z;
                node.HasAtmosphere = nodeDto.HasAtmosphere;
                IoC.Scene.CurrentLayer = layer;
                IoC.Scene.AddVisualObject(node);
            }

            // A merged node is cached and recorded too, so one scene node can appear in several
            // pairs of the list.
            nodeDto.EndNode = node;
            addedNodes.Add((nodeDto, node));
            return node;
        }
    }
}
