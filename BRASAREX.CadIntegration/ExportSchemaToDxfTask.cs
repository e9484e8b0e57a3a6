/*
 * Builds a DXF drawing of the visible scene held in IoC.Scene. Export deletes any existing file,
 * calls CreateDxfDocument and writes _doc to the stream. CreateDxfDocument adds a header section,
 * a tables section with one line type and the layer list, and then one entity section per drawing
 * step: airflow arrows, fans, combines, barriers, indicators and finally the rib outlines. The rib
 * outlines pass through a chain of RibDXFModel lists (join neighbouring ribs, add cross points,
 * add node-circle points) before DrawSegments turns them into lines, polylines, arcs and circles.
 * Every point goes through the geolocation service (NorthEast, then ScreenXY), has its Y negated
 * and is rounded to three decimals, and every entity takes its id from the static counter
 * _entityId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.AirflowProperties;
using BRASAREX.CadIntegration.Entities;
using BRASAREX.CadIntegration.Entities.Combine;
using BRASAREX.CadIntegration.Entities.Fans;
using BRASAREX.CadIntegration.Entities.Indicators;
using BRASAREX.CadIntegration.Utilities;
using BRASAREX.Dxf;
using BRASAREX.Dxf.AutoCad_Utilities;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Annotations;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// One instance holds one document under construction. _doc and _tables are filled by
    /// CreateDxfDocument and nothing here clears them, so a second Export on the same instance
    /// appends every section a second time.
    /// </summary>
    public sealed class ExportSchemaToDxfTask
    {
        /// <summary>
        /// Уникальный идентификатор слоя на котором рисуються солидом.
        /// </summary>
        public static readonly string SolidYellowLayerName = "solid_yellow_layer";
        /// <summary>
        /// Уникальный идентификатор слоя на котором рисуються солидом.
        /// </summary>
        public static readonly string SolidGreenLayerName = "solid_green_layer";
        /// <summary>
        /// Уникальный идентификатор слоя на котором рисуються солидом.
        /// </summary>
        public static readonly string SolidLilacLayerName = "solid_lilac_layer";
        /// <summary>
        /// Уникальный идентификатор слоя на котором рисуються солидом.
        /// </summary>
        public static readonly string SolidOrangeLayerName = "solid_orange_layer";
        /// <summary>
        /// Множитель соотношения ширины выработки и стандартой ширины
        /// </summary>
        private double _scalingFactor = 1.0;
        /// <summary>
        /// Базовая ширина выработки
        /// </summary>
        private readonly double _referenceWidthRib = 7.559055118110236d;
        /// <summary>
        /// Collects the line type table and the layer table. CreateDxfDocument checks its count
        /// after both builders have run and wraps it in a single section; if both builders return
        /// early the count is zero and no tables section is written.
        /// </summary>
        private readonly DxfTables _tables = new DxfTables();
        /// <summary>
        /// Уникальный идентификатор слоя на котором рисуются линии осей выработок
        /// </summary>
        private readonly string _centerLineLayerName = "axis";
        /// <summary>
        /// Уникальный идентификатор слоя на котором рисуются линии осей выработок
        /// </summary>
        private readonly string _centerLinePostfixLayerName = "_c";
        /// <summary>
        /// Уникальный идентификатор слоя на котором расположены индикаторы
        /// </summary>
        private readonly string _indicatorsLayerName = "indicators_layer";
        /// <summary>
        /// Уникальный идентификатор слоя на котором расположены линии обозначающие направление воздушной струи
        /// </summary>
        private readonly string _airflowDirectionUsedLayerName = "airflow_direction_used";
        /// <summary>
        /// Уникальный идентификатор слоя на котором расположены линии обозначающие направление воздушной струи
        /// </summary>
        private readonly string _airflowDirectionLayerName = "airflow_direction";
        /// <summary>
        /// Уникальный идентификатор слоя на котором расположены линии обозначающие барьера(вентиляционные сооружения)
        /// </summary>
        private readonly string _ribItemsLayerName = "rib_items_layer";
        /// <summary>
        /// Receives the header section first, then the tables section, then the entity sections in
        /// the order CreateDxfDocument calls the drawing steps.
        /// </summary>
        private readonly DxfDocument _doc = new DxfDocument();
        /// <summary>
        /// Создание dxf документа
        /// </summary>
        private void CreateDxfDocument()
        {
            CreateHeader();
            // The line type table is built before the layer table because the axis layer and every
            // "_c" layer refer to the dashed_dot line type by name, so the two name strings must
            // match.
            CreateLineTypeBlock("dashed_dot", "Center line");
            CreateLayerBlock(_centerLineLayerName, "dashed_dot");

            // Skipped only when both table builders returned early on empty names.
            if (_tables.Tables.Count > 0)
            {
                _doc.AddSection(new DxfSection {Content = _tables});
            }

            // Each Draw* step adds its own entity section to _doc, so the document ends up holding
            // one section per step. DrawDirectionAirflow also sets _scalingFactor, which only that
            // method reads.
            DrawDirectionAirflow();
            DrawFans();
            DrawCombines();
            DrawBarriers();
            DrawRibIndicators();

            // The rib outlines are added after all the other entity sections.
            SaveRibs();
        }

        private void CreateHeader()
        {
            // Only the $ACADVER header variable is written, as a group code 1 value; no other
            // header variables are set.
            var header = new DxfHeader();
            var version = new DxfHeaderVariable { Name = "$ACADVER" };
            version.AddValue(new DxfValue { Code = 1, Value = "AC1009" });
            header.AddVariable(version);

            _doc.AddSection(new DxfSection { Content = header });
        }

        /// <summary>
        /// Создание фиксированновго всегда одного и того же
        /// блка типов линий
        /// </summary>
        private void CreateLineTypeBlock(string lineTypeName, string description)
        {
            // An empty name returns without adding a line type table at all. The layers built
            // afterwards would then name dashed_dot without a matching table entry.
            if (string.IsNullOrEmpty(lineTypeName))
                return;

            // A header entry plus one content entry. Each takes the next id from the static
            // _entityId, so the two ids are consecutive.
            var lineTypeHeaderContent = new LineType
            {
                Id = (++_entityId).ToString(),
                IsHeaderBlock = true,
                BlockCountElements = 1 //Элементов 1, это наша линия
            };

            // In the ElementLength list, positive values are dashes and negative values are gaps,
            // following the DXF line type convention. The absolute values 31.75 + 6.35 + 6.35 +
            // 6.35 add up to the 50.8 set as PatternLength, and CountElements is 4 to match the
            // list length, so changing one element means updating all three values.
            var lineTypeContent = new LineType
            {
                Id = (++_entityId).ToString(),
                IsHeaderBlock = false,
                BlockCountElements = 0,
                Description = description,
                LineTypeName = lineTypeName,
                AlignmentCode = 65,
                CountElements = 4,
                PatternLength = 50.8,
                ElementLength = new List<double> { 31.75, -6.349999999999998, 6.349999999999998, -6.349999999999998 }
            };

            var dLineTypes = new DxfTable
            {
                LineTypeHeaderContent = lineTypeHeaderContent,
                LineTypeContent = lineTypeContent
            };

            _tables.AddTable(dLineTypes);
        }

        /// <summary>
        /// Создание слоев фиксированное всегда
        /// </summary>
        private void CreateLayerBlock(string layerName, string lineTypeName)
        {
            // An empty argument skips the whole layer table: the axis layer, the per-scene layers
            // and the fixed layers below.
            if (string.IsNullOrEmpty(lineTypeName) ||
                string.IsNullOrEmpty(layerName))
                return;

            var layerBlockHeaderContent = new LayerBlock
            {
                Id = (++_entityId).ToString(),
                IsHeaderBlock = true,
                BlockCountElements = 1                    //Элеиентов 1, это наш слой
            };

            // The axis layer entry; the layer takes the dashed_dot line type created just before.
            var layerBlockContent = new LayerBlock
            {
                Id = (++_entityId).ToString(),
                IsHeaderBlock = false,
                BlockCountElements = 0,
                ColorIndex = 8,                           //Код цвета 8 означает серый
                LineTypeName = lineTypeName,
                LayerName = layerName
            };

            var dLayers = new DxfTable
            {
                LayerBlockHeaderContent = layerBlockHeaderContent,
                LayerBlockContents = new List<LayerBlock> { layerBlockContent }
            };

            // One pair of layers per scene layer. Names come from Transliteration.Front with
            // spaces replaced by underscores. DrawSegments builds the names for its entities with
            // the same expression, so the two must stay identical or entities will sit on layers
            // that are missing from this table. Two scene layers whose names give the same
            // transliterated text produce duplicate entries.
            var layers = IoC.Scene.Layers.Select(s => Tuple.Create(s.Color.R, s.Color.G, s.Color.B, s.DisplayName));
            // Maps each scene layer's RGB colour to an AutoCAD Color Index for that layer's plain
            // (Continuous) entry.
            var colorConverter = new ColorConverterTest();

            foreach (var color in layers)
            {
                dLayers.LayerBlockContents.Add(new LayerBlock
                {
                    Id = (++_entityId).ToString(),
                    IsHeaderBlock = false,
                    BlockCountElements = 0,
                    ColorIndex = colorConverter.RgbToAciDxfColor(color.Item1, color.Item2, color.Item3),
                    LineTypeName = "Continuous",
                    LayerName = CadIntegration.Utilities.Transliteration.Front(color.Item4).Replace(" ", "_"),
                });

                // The companion "_c" layer holds the centre lines of that scene layer. It uses
                // dashed_dot and colour 8, like the axis layer.
                dLayers.LayerBlockContents.Add(new LayerBlock
                {
                    Id = (++_entityId).ToString(),
                    IsHeaderBlock = false,
                    BlockCountElements = 0,
                    ColorIndex = 8,
                    LineTypeName = "dashed_dot",
                    LayerName = CadIntegration.Utilities.Transliteration.Front(color.Item4).Replace(" ", "_") + _centerLinePostfixLayerName,
                });
            }

            // Fixed layers follow. Their names are the same fields the drawing steps and the
            // public solid layer names use, so table entries and entities stay in step as long as
            // the fields are used on both sides.
            dLayers.LayerBlockContents.Add(new LayerBlock
            {
                Id = (++_entityId).ToString(),
                IsHeaderBlock = false,
                BlockCountElements = 0,
                ColorIndex = 10,
                LineTypeName = "Continuous",
                LayerName = _airflowDirectionUsedLayerName
            });

            dLayers.LayerBlockContents.Add(new LayerBlock
            {
                Id = (++_entityId).ToString(),
                IsHeaderBlock = false,
                BlockCountElements = 0,
                ColorIndex = 255,
                LineTypeName = "Continuous",
                LayerName = _indicatorsLayerName
            });

            dLayers.LayerBlockContents.Add(new LayerBlock
            {
                Id = (++_entityId).ToString(),
                IsHeaderBlock = false,
                BlockCountElements = 0,
                ColorIndex = 150,
                LineTypeName = "Continuous",
                LayerName = _airflowDirectionLayerName
            });

            dLayers.LayerBlockContents.Add(new LayerBlock
            {
                Id = (++_entityId).ToString(),
                IsHeaderBlock = false,
                BlockCountElements = 0,
                ColorIndex = 255,
                LineTypeName = "Continuous",
                LayerName = _ribItemsLayerName
            });

            dLayers.LayerBlockContents.Add(new LayerBlock
            {
                Id = (++_entityId).ToString(),
                IsHeaderBlock = false,
                BlockCountElements = 0,
                ColorIndex = 51,
                LineTypeName = "Continuous",
                LayerName = SolidYellowLayerName
            });

            dLayers.LayerBlockContents.Add(new LayerBlock
            {
                Id = (++_entityId).ToString(),
                IsHeaderBlock = false,
                BlockCountElements = 0,
                ColorIndex = 71,
                LineTypeName = "Continuous",
                LayerName = SolidGreenLayerName
            });

            dLayers.LayerBlockContents.Add(new LayerBlock
            {
                Id = (++_entityId).ToString(),
                IsHeaderBlock = false,
                BlockCountElements = 0,
                ColorIndex = 191,
                LineTypeName = "Continuous",
                LayerName = SolidLilacLayerName
            });

            dLayers.LayerBlockContents.Add(new LayerBlock
            {
                Id = (++_entityId).ToString(),
                IsHeaderBlock = false,
                BlockCountElements = 0,
                ColorIndex = 40,
                LineTypeName = "Continuous",
                LayerName = SolidOrangeLayerName
            });

            // Added after the line type table, so the tables section lists line types before the
            // layers that refer to them.
            _tables.AddTable(dLayers);
        }

        /// <summary>
        /// Округляет координату
        /// </summary>
        /// <param name="coordinate">Координата</param>
        /// <returns>Округленную координату</returns>
        private static double RoundCoordinate(double coordinate)
        {
            // Rounds to three decimal places, so 12.34567 becomes 12.346. Math.Round defaults to
            // MidpointRounding.ToEven, so an exact midpoint goes to the even digit.
            return Math.Round(coordinate, 3);
        }

        /// <summary>
        /// Отрисовка направлений потоков воздуха
        /// </summary>
        private void DrawDirectionAirflow()
        {
            // The list is taken once, so the scaling factor and the loop below read the same set
            // of ribs.
            var ribs = IoC.Scene.VisibleRibs().ToList();

            // The factor depends only on the first visible rib's thickness, so every arrow in the
            // drawing has the same size. A first rib exactly _referenceWidthRib thick gives factor
            // 1, and with it offset 8, dash length 1 and space 4; a rib twice as thick doubles all
            // three. With no visible ribs the 2.0 default is used, but the loop then draws
            // nothing.
            _scalingFactor = (ribs.FirstOrDefault()?.Thickness ?? 2.0d) / _referenceWidthRib;
            var offset = 8 * _scalingFactor;
            var dashedLineLength = 1 * _scalingFactor;
            var space = 4 * _scalingFactor;

            var dxfEntities = new DxfEntities();
            var geolocation = IoC.Geolocation;
            foreach (var rib in ribs)
            {
                // A quarter of this rib's own thickness. It is the distance passed to
                // GetRibPointByPointAndAngle with LeftTop for both ends of the arrow shaft.
                var elevation = rib.Thickness / 4.0;

                // Null when the rib's flow is below the threshold in RibAirFlowDirection. Such
                // ribs are skipped entirely, so none of their segments gets an arrow.
                var qq = RibAirFlowDirection(rib);
                // Fresh and used airflow go to different layers, and so get
                // different colours.
                var layer = BRASAREX.AirflowProperties.RibProperties.AirflowType(rib) == AirflowTypes.Fresh ? _airflowDirectionLayerName : _airflowDirectionUsedLayerName;
                if (qq.HasValue)
                {
                    // Each segment of the rib gets its own arrow, centred on that segment's
                    // midpoint.
                    foreach (var segment in rib.Segments)
                    {
                        // Keeps the arrow inside short segments. With offset 8 and a length of 20,
                        // 20 - 5 = 15 is less than 16, so the half-length becomes 7.5. Longer
                        // segments keep 8.
                        var segmentOffset = segment.Length - 5 < offset * 2 ? (segment.Length - 5) / 2 : offset;
                        
                        // левая линия
                        var leftSegmentStartPoint = DxfUtilities.FindPointCoordinateOnLine(segment.Length / 2 - segmentOffset,
                            segment.FromNode.Location, segment.ToNode.Location);

                        // The shaft spans segmentOffset either side of the segment midpoint. On a
                        // segment 100 long with offset 8, it runs from 42 to 58 along the axis, 16
                        // long, before both ends are moved sideways by elevation.
                        leftSegmentStartPoint = DxfUtilities.GetRibPointByPointAndAngle(leftSegmentStartPoint, elevation, segment.RotationAngle, RibDxfPointTypes.LeftTop);

                        var leftSegmentEndPoint = DxfUtilities.FindPointCoordinateOnLine(segment.Length / 2 + segmentOffset,
                            segment.FromNode.Location, segment.ToNode.Location);

                        leftSegmentEndPoint = DxfUtilities.GetRibPointByPointAndAngle(leftSegmentEndPoint, elevation, segment.RotationAngle, RibDxfPointTypes.LeftTop);

                        // The models keep the node elevations, so PrepareLine converts each shaft
                        // end at its own node's height.
                        var fromNode = new RibPointDXFModel
                        {
                            Coordinates = leftSegmentStartPoint,
                            Elevation = segment.FromNode.Elevation
                        };

                        var toNode = new RibPointDXFModel
                        {
                            Coordinates = leftSegmentEndPoint,
                            Elevation = segment.ToNode.Elevation
                        };

                        // The shaft line is drawn the same way in both directions; only the
                        // arrowhead below depends on qq.
                        dxfEntities.AddEntity(PrepareLine(geolocation, fromNode, toNode, layer));
                        
                        Point innerStartPoint;
                        Point innerEndPointLeftMax;
                        RibPointDXFModel pp;

                        // The head base is found by walking the shaft toward its tip: from start
                        // to end when flow runs from start to end, otherwise from end to start.
                        // The walk stops at segmentOffset * 2 - space, which is space short of the
                        // tip; with offset 8 and space 4 that is 12 along a 16-long shaft.
                        var innerLinesStartPoint = DxfUtilities.FindPointCoordinateOnLine(segmentOffset * 2 - space,
                                qq == true ? leftSegmentStartPoint : leftSegmentEndPoint, qq == true ? leftSegmentEndPoint : leftSegmentStartPoint);

                        // The two barb base points lie dashedLineLength to either side of the head
                        // base, one at LeftTop and one at LeftBottom.
                        innerStartPoint = DxfUtilities.GetRibPointByPointAndAngle(innerLinesStartPoint, dashedLineLength, segment.RotationAngle, RibDxfPointTypes.LeftTop);

                        innerEndPointLeftMax = DxfUtilities.GetRibPointByPointAndAngle(innerLinesStartPoint, dashedLineLength, segment.RotationAngle, RibDxfPointTypes.LeftBottom);
                        pp = new RibPointDXFModel
                        {
                            Coordinates = innerStartPoint,
                            Elevation = segment.FromNode.Elevation
                        };

                        // Each barb joins its base point to the tip: toNode when qq is true,
                        // fromNode otherwise, so the head points along the airflow. The barb base
                        // points reuse FromNode's elevation.
                        dxfEntities.AddEntity(PrepareLine(geolocation, qq == true ? pp : fromNode, qq == true ? toNode : pp, layer));
                        pp = new RibPointDXFModel
                        {
                            Coordinates = innerEndPointLeftMax,
                            Elevation = segment.FromNode.Elevation
                        };

                        // Second barb, built the same way from the LeftBottom base point.
                        dxfEntities.AddEntity(PrepareLine(geolocation, qq == true ? pp : fromNode, qq == true ? toNode : pp, layer));
                    }

                }
            }
            // All arrows of all ribs go into this single section.
            _doc.AddSection(new DxfSection { Content = dxfEntities });
        }

        /// <summary>
        /// Отрисовка вентиляторов
        /// </summary>
        private void DrawFans()
        {
            var dxfEntities = new DxfEntities
            {
            };

            // Standard and temporary fans are merged into one section, both placed on the rib
            // items layer.
            dxfEntities.AddRangeEntity(DxfStandardFans.DrawStandardFans(_ribItemsLayerName).Entities);
            dxfEntities.AddRangeEntity(DxfTemporaryFans.DrawTemporaryFans(_ribItemsLayerName).Entities);
            _doc.AddSection(new DxfSection { Content = dxfEntities });
        }

        /// <summary>
        /// Отрисовка комбайнов
        /// </summary>
        private void DrawCombines()
        {
            // The combine drawer returns the entities for its section directly, on the rib items
            // layer.
            _doc.AddSection(new DxfSection { Content = DxfMiningCombine.DrawCombine(_ribItemsLayerName) });
        }

        /// <summary>
        /// Отрисовка барьеров
        /// </summary>
        private void DrawBarriers()
        {
            // A rib item counts as a barrier only when it is visible and its ItemCode is in
            // BarrierCodes. GetBarrierByCode then picks the drawer for that code.
            var barriers = IoC.Scene.RibItems().Where(w => w.IsVisible && BarrierTypes.BarrierCodes.Contains(w.ItemCode)).ToArray();

            var dxfEntities = new DxfEntities
            {
            };

            foreach (var ribItem in barriers)
            {
                var dfxRibItem = BarrierTypes.GetBarrierByCode(ribItem.ItemCode);
                var resultDxfRibItemEntities = dfxRibItem.PrepareBarrierImage(ribItem, _ribItemsLayerName);

                // A null result from the drawer leaves that item out of the drawing.
                if (resultDxfRibItemEntities != null)
                {
                    dxfEntities.AddRangeEntity(resultDxfRibItemEntities.Entities.ToArray());
                }
            }

            _doc.AddSection(new DxfSection { Content = dxfEntities });
        }

        /// <summary>
        /// Отрисовка индикаторов
        /// </summary>
        private void DrawRibIndicators()
        {
            var ribs = IoC.Scene.Ribs().Where(w => w.IsVisible).ToArray();
            // Holds the ids of nodes that already have an end indicator, so a node shared by
            // several ribs is drawn once. Only the key is consulted.
            var indNode = new Dictionary<Guid, bool>();
            var dxfEntities = new DxfEntities();
            var dxfIndicatorsRib = new DxfRibIndicators();
            var dxfIndicatorsRibEndNode = new DxfRibEndNodeIndicators();

            foreach (var rib in ribs)
            {
                // The rib's own indicator comes first, then end-node indicators for its two nodes
                // if they have not been drawn yet.
                var indr = dxfIndicatorsRib.PrepareIndicator(rib, _indicatorsLayerName);

                if (indr != null)
                {
                    dxfEntities.AddRangeEntity(indr.Entities.ToArray());
                }

                // Each node is checked separately. If a rib's FromNode and ToNode had the same id,
                // the first check would add the id and the second would skip it.
                if (!indNode.ContainsKey(rib.FromNode.Id))
                {
                    var indf = dxfIndicatorsRibEndNode.PrepareIndicator(rib.FromNode, _indicatorsLayerName);
                    if (indf != null)
                    {
                        dxfEntities.AddRangeEntity(indf.Entities.ToArray());
                    }
                    
                    indNode.Add(rib.FromNode.Id, true);
                }
                if (!indNode.ContainsKey(rib.ToNode.Id))
                {
                    var indt = dxfIndicatorsRibEndNode.PrepareIndicator(rib.ToNode, _indicatorsLayerName);
                    if (indt != null)
                    {
                        dxfEntities.AddRangeEntity(indt.Entities.ToArray());
                    }

                    indNode.Add(rib.ToNode.Id, true);
                }
            }
            _doc.AddSection(new DxfSection { Content = dxfEntities });
        }

        /// <summary>
        /// Проверяет направление воздушной струи относительно начала и конца выработки.
        /// </summary>
        /// <param name="rib">Выработка, для которой происходит проверка</param>
        /// <returns>
        /// NULL - если воздушной струи нету.
        /// TRUE - если поток идет в направлении от начала к концу.
        /// FALSE - если поток идет в обратном направлении.
        /// </returns>
        private bool? RibAirFlowDirection([NotNull] IRib rib)
        {
            // A null rib throws instead of returning null, because null already means "no flow"
            // here.
            if (rib == null)
                throw new ArgumentNullException(nameof(rib));

            // Flows smaller in magnitude than 0.1 count as none. For example, 0.05 and -0.05 give
            // null, 0.1 gives true, and -0.3 gives false.
            const double minNonZeroQ = 0.1;

            var tgdQ = RibProperties.TgdQ(rib);

            if (Math.Abs(tgdQ) < minNonZeroQ)
                return null;

            // The sign of TgdQ gives the direction relative to the rib's start and end.
            return tgdQ > 0;
        }

        /// <summary>
        /// Сохранить выработку
        /// </summary>
        private void SaveRibs()
        {
            // Delegates to SaveRibsNewFormat.
            SaveRibsNewFormat();
        }

        private void SaveRibsOld()
        {
            var geolocation = IoC.Geolocation;

            var entityId = 1;

            var ribs = IoC.Scene.VisibleRibs().ToList();

            for (var i = 0; i < ribs.Count; i++)
            {
                var rib = ribs[i];

                var lineEntities = new DxfPolyline
                {
                    Id = entityId.ToString(),
                    Layer = "0" 
                };
                entityId++;

                var nodes = rib.AllNodes.ToList();

                for (var j = 0; j < nodes.Count; j++)
                {
                    var node = nodes[j];

                    if (double.IsNaN(node.Location.X) ||
                        double.IsNaN(node.Location.Y))
                        continue;

                    var newLeftPointBase = geolocation.NorthEast(node.Location, node.Elevation);
                    
                    lineEntities.AddVertex(new DxfVertex
                    {
                        Id = entityId.ToString(),
                        Layer = "0",
                        Z = node.Elevation,
                        X = RoundCoordinate(newLeftPointBase.X),
                        Y = RoundCoordinate(newLeftPointBase.Y)
                    });
                    entityId++;
                }

                var entities = new DxfEntities();
                entities.AddEntity(lineEntities);

                _doc.AddSection(new DxfSection { Content = entities });
            }

        }

        /// <summary>
        /// Builds one polyline through the given points on one layer. Each point goes through
        /// NorthEast and then ScreenXY at its own elevation. If any converted point has a NaN
        /// coordinate, the whole polyline is dropped and null is returned, even when earlier
        /// vertices were valid. Ids already taken by the polyline and earlier vertices are not
        /// given back, so ids can have gaps.
        /// </summary>
        [CanBeNull]
        private DxfPolyline PreparePolyline(IGeolocationService geolocation, IEnumerable<RibPointDXFModel> points, string layer)
        {
            var dxfPolyline = new DxfPolyline
            {
                Id = (++_entityId).ToString(),
                Layer = layer
            };

            foreach (var point in points)
            {
                var newLeftPointBase = geolocation.NorthEast(point.Coordinates, point.Elevation);
                var newLeftPointBase2 = geolocation.ScreenXY(new Point(newLeftPointBase.X, newLeftPointBase.Y), point.Elevation);

                if (double.IsNaN(newLeftPointBase2.X) || double.IsNaN(newLeftPointBase2.Y))
                    return null;

                // Y is written negated, flipping the vertical axis of the ScreenXY result. Z is
                // the raw elevation rather than a transformed value, and a NaN elevation becomes
                // 0.
                dxfPolyline.AddVertex(new DxfVertex
                {
                    Id = (++_entityId).ToString(),
                    Layer = layer,
                    Z = RoundCoordinate(double.IsNaN(point.Elevation) ? 0 : point.Elevation),
                    X = RoundCoordinate(double.IsNaN(newLeftPointBase2.X) ? 0 : newLeftPointBase2.X),
                    Y = RoundCoordinate(double.IsNaN(-newLeftPointBase2.Y) ? 0 : -newLeftPointBase2.Y)
                });
            }

            return dxfPolyline;

        }

        /// <summary>
        /// Fills up to four corners of a solid in the order the points are enumerated. From a fifth
        /// point on, each point is still transformed and NaN-checked, but it is not stored. With
        /// fewer than four points, the remaining corners keep whatever DxfSolid starts with. Ids,
        /// coordinate conversion and Y negation work as in the other Prepare* helpers.
        /// </summary>
        [CanBeNull]
        public static DxfSolid PrepareSolid(IGeolocationService geolocation, IEnumerable<DxfSimplePoint> points, string layer)
        {
            var dxfPolyline = new DxfSolid
            {
                Id = (++_entityId).ToString(),
                Layer = layer
            };

            // Counts the enumerated points and selects the corner slot to fill.
            var i = 0;
            foreach (var point in points)
            {
                var transformOrigin = new Point
                {
                    X = point.X,
                    Y = point.Y
                };

                var newLeftPointBase = geolocation.NorthEast(transformOrigin, point.Elevation);
                var newLeftPointBase2 = geolocation.ScreenXY(new Point(newLeftPointBase.X, newLeftPointBase.Y), point.Elevation);

                // A NaN at any point returns null, even if earlier corners were filled.
                if (double.IsNaN(newLeftPointBase2.X) || double.IsNaN(newLeftPointBase2.Y))
                    return null;

                switch (i)
                {
                    case 0:
                        dxfPolyline.Point0X = RoundCoordinate(double.IsNaN(newLeftPointBase2.X) ? 0 : newLeftPointBase2.X);
                        dxfPolyline.Point0Y = RoundCoordinate(double.IsNaN(-newLeftPointBase2.Y) ? 0 : -newLeftPointBase2.Y);
                        dxfPolyline.Point0Z = RoundCoordinate(double.IsNaN(point.Elevation) ? 0 : point.Elevation);
                        break;
                    case 1:
                        dxfPolyline.Point1X = RoundCoordinate(double.IsNaN(newLeftPointBase2.X) ? 0 : newLeftPointBase2.X);
                        dxfPolyline.Point1Y = RoundCoordinate(double.IsNaN(-newLeftPointBase2.Y) ? 0 : -newLeftPointBase2.Y);
                        dxfPolyline.Point1Z = RoundCoordinate(double.IsNaN(point.Elevation) ? 0 : point.Elevation);
                        break;
                    case 2:
                        dxfPolyline.Point2X = RoundCoordinate(double.IsNaN(newLeftPointBase2.X) ? 0 : newLeftPointBase2.X);
                        dxfPolyline.Point2Y = RoundCoordinate(double.IsNaN(-newLeftPointBase2.Y) ? 0 : -newLeftPointBase2.Y);
                        dxfPolyline.Point2Z = RoundCoordinate(double.IsNaN(point.Elevation) ? 0 : point.Elevation);
                        break;
                    case 3:
                        dxfPolyline.Point3X = RoundCoordinate(double.IsNaN(newLeftPointBase2.X) ? 0 : newLeftPointBase2.X);
                        dxfPolyline.Point3Y = RoundCoordinate(double.IsNaN(-newLeftPointBase2.Y) ? 0 : -newLeftPointBase2.Y);
                        dxfPolyline.Point3Z = RoundCoordinate(double.IsNaN(point.Elevation) ? 0 : point.Elevation);
                        break;
                    default:
                        break;
                }
                i++;
            }

            return dxfPolyline;

        }

        /// <summary>
        /// Returns null when either end is null or when any converted coordinate is NaN. Both ends
        /// go through NorthEast and ScreenXY at their own elevations, so a line between nodes at
        /// different heights gets a different Z at each end.
        /// </summary>
        [CanBeNull]
        public static DxfLine PrepareLine(IGeolocationService geolocation, RibPointDXFModel startPoint, RibPointDXFModel endPoint, string layer, double weight = 0.0)
        {
            if (startPoint == null || endPoint == null)
                return null;

            var startPointPoint = geolocation.NorthEast(startPoint.Coordinates, startPoint.Elevation);
            var startPoint2 = geolocation.ScreenXY(new Point(startPointPoint.X, startPointPoint.Y), startPoint.Elevation);

            var endPointPoint = geolocation.NorthEast(endPoint.Coordinates, endPoint.Elevation);
            var endPoint2 = geolocation.ScreenXY(new Point(endPointPoint.X, endPointPoint.Y), endPoint.Elevation);
            
            if (double.IsNaN(startPoint2.X) || double.IsNaN(startPoint2.Y) || double.IsNaN(endPoint2.X) || double.IsNaN(endPoint2.Y))
                return null;

            // Y is negated as in the other helpers. LineWeight is passed through unchanged, 0.0 by
            // default.
            var dxfLine = new DxfLine
            {
                Id = (++_entityId).ToString(),
                Layer = layer,
                FromX = RoundCoordinate(double.IsNaN(startPoint2.X) ? 0 : startPoint2.X),
                FromY = RoundCoordinate(double.IsNaN(startPoint2.Y) ? 0 : -startPoint2.Y),
                FromZ = RoundCoordinate(double.IsNaN(startPoint.Elevation) ? 0 : startPoint.Elevation),
                ToX = RoundCoordinate(double.IsNaN(endPoint2.X) ? 0 : endPoint2.X),
                ToY = RoundCoordinate(double.IsNaN(endPoint2.Y) ? 0 : -endPoint2.Y),
                ToZ = RoundCoordinate(double.IsNaN(endPoint.Elevation) ? 0 : endPoint.Elevation),
                LineWeight = weight
            };

            return dxfLine;
        }

        /// <summary>
        /// Works like the model overload, but both ends share one elevation, so FromZ equals ToZ.
        /// There is no null check, since System.Windows.Point is a value type.
        /// </summary>
        [CanBeNull]
        public static DxfLine PrepareLine(IGeolocationService geolocation, Point startPoint, Point endPoint, string layer, double elevation, double weight = 0.0)
        {
            var startPointPoint = geolocation.NorthEast(startPoint, elevation);
            var startPoint2 = geolocation.ScreenXY(new Point(startPointPoint.X, startPointPoint.Y), elevation);

            var endPointPoint = geolocation.NorthEast(endPoint, elevation);
            var endPoint2 = geolocation.ScreenXY(new Point(endPointPoint.X, endPointPoint.Y), elevation);

            if (double.IsNaN(startPoint2.X) || double.IsNaN(startPoint2.Y) || double.IsNaN(endPoint2.X) || double.IsNaN(endPoint2.Y))
                return null;

            var dxfLine = new DxfLine
            {
                Id = (++_entityId).ToString(),
                Layer = layer,
                FromX = RoundCoordinate(double.IsNaN(startPoint2.X) ? 0 : startPoint2.X),
                FromY = RoundCoordinate(double.IsNaN(startPoint2.Y) ? 0 : -startPoint2.Y),
                FromZ = RoundCoordinate(double.IsNaN(elevation) ? 0 : elevation),
                ToX = RoundCoordinate(double.IsNaN(endPoint2.X) ? 0 : endPoint2.X),
                ToY = RoundCoordinate(double.IsNaN(endPoint2.Y) ? 0 : -endPoint2.Y),
                ToZ = RoundCoordinate(double.IsNaN(elevation) ? 0 : elevation),
                LineWeight = weight
            };
            return dxfLine;
        }

        /// <summary>
        /// Only the centre is converted through the geolocation service. The radius is written as
        /// given (NaN becomes 0), so it stays in the input's units.
        /// </summary>
        [CanBeNull]
        public static DxfCircle PrepareCircle(IGeolocationService geolocation, RibPointDXFModel centerPoint, double radius, string layer)
        {
            var newLeftPointBase = geolocation.NorthEast(centerPoint.Coordinates, centerPoint.Elevation);
            var newLeftPointBase2 = geolocation.ScreenXY(new Point(newLeftPointBase.X, newLeftPointBase.Y), centerPoint.Elevation);

            var radiusValue = radius;

            if (double.IsNaN(newLeftPointBase2.X) || double.IsNaN(newLeftPointBase2.Y))
                return null;

            var circle = new DxfCircle
            {
                Id = (++_entityId).ToString(),
                Layer = layer,
                Radius = RoundCoordinate(double.IsNaN(radiusValue) ? 0 : radiusValue),
                X = RoundCoordinate(double.IsNaN(newLeftPointBase2.X) ? 0 : newLeftPointBase2.X),
                Y = RoundCoordinate(double.IsNaN(-newLeftPointBase2.Y) ? 0 : -newLeftPointBase2.Y),
                Z = RoundCoordinate(double.IsNaN(centerPoint.Elevation) ? 0 : centerPoint.Elevation)
            };

            return circle;
        }

        /// <summary>
        /// The anchor is built before any conversion. The centre point and the start node are each
        /// moved by half the height with LeftBottom at rotationAngle, and then the anchor slides
        /// height / 3 from the moved centre toward the moved start node. Only after that is it
        /// converted like the other helpers.
        /// </summary>
        [CanBeNull]
        public static DxfText PrepareText(IGeolocationService geolocation, Point startNodePoint, RibPointDXFModel centerPoint, double height, double rotationAngle, string value, string layerName)
        {
            var textPoint = DxfUtilities.GetRibPointByPointAndAngle(centerPoint.Coordinates, height / 2, rotationAngle,
                RibDxfPointTypes.LeftBottom);
            var startPoint = DxfUtilities.GetRibPointByPointAndAngle(startNodePoint, height / 2, rotationAngle,
                RibDxfPointTypes.LeftBottom);
            textPoint = DxfUtilities.FindPointCoordinateOnLine(height / 3, textPoint, startPoint);

            var newLeftPointBase = geolocation.NorthEast(textPoint, centerPoint.Elevation);
            var newLeftPointBase2 = geolocation.ScreenXY(new Point(newLeftPointBase.X, newLeftPointBase.Y), centerPoint.Elevation);

            if (double.IsNaN(newLeftPointBase2.X) || double.IsNaN(newLeftPointBase2.Y))
                return null;

            // The rotation is negated and turned by -90, so a rotationAngle of 30 is written as
            // -120. Height is written without rounding.
            var text = new DxfText
            {
                Id = (++_entityId).ToString(),
                X = RoundCoordinate(double.IsNaN(newLeftPointBase2.X) ? 0 : newLeftPointBase2.X),
                Y = RoundCoordinate(double.IsNaN(-newLeftPointBase2.Y) ? 0 : -newLeftPointBase2.Y),
                Z = RoundCoordinate(double.IsNaN(centerPoint.Elevation) ? 0 : centerPoint.Elevation),
                Height = height,
                RotationAngle = rotationAngle * -1 - 90,
                Value = value,
                Layer = layerName
            };

            return text;
        }

        /// <summary>
        /// Places the text at the given point with no anchor offsets. A NaN rotation counts as 0
        /// and is written as -90.
        /// </summary>
        [CanBeNull]
        public static DxfText PrepareSimpleText(IGeolocationService geolocation, Point startPoint, double elevation, double height, double rotationAngle, string value, string layerName)
        {
            var newLeftPointBase = geolocation.NorthEast(startPoint, elevation);
            var newLeftPointBase2 = geolocation.ScreenXY(new Point(newLeftPointBase.X, newLeftPointBase.Y), elevation);

            if (double.IsNaN(newLeftPointBase2.X) || double.IsNaN(newLeftPointBase2.Y))
                return null;

            var text = new DxfText
            {
                Id = (++_entityId).ToString(),
                X = RoundCoordinate(double.IsNaN(newLeftPointBase2.X) ? 0 : newLeftPointBase2.X),
                Y = RoundCoordinate(double.IsNaN(-newLeftPointBase2.Y) ? 0 : -newLeftPointBase2.Y),
                Z = RoundCoordinate(double.IsNaN(elevation) ? 0 : elevation),
                Height = height,
                RotationAngle = (double.IsNaN(rotationAngle) ? 0 : rotationAngle) * -1 - 90,
                Value = value,
                Layer = layerName
            };

            return text;
        }

        /// <summary>
        /// Turns two segment angles into arc start and end angles. A positive angle maps to 360
        /// minus its value, any other to its absolute value. A bottom arc shifts both by -180 and
        /// swaps which one starts. Example: first 30 and second -60 give 330 and 60; a top arc runs
        /// from 60 to 330, and a bottom arc from 150 to -120. DXF arcs run counterclockwise from
        /// the start angle to the end angle.
        /// </summary>
        [CanBeNull]
        public static DxfArc PrepareArc(IGeolocationService geolocation, string layer, RibPointDXFModel centerPoint, double radius, double firstSegmentAngle, double secondSegmentAngle, bool topArc)
        {
            var secondSegmentAngleValueFormat = secondSegmentAngle > 0 ? 360 - Math.Abs(secondSegmentAngle) : Math.Abs(secondSegmentAngle);
            var firstSegmentAngleValueFormat = firstSegmentAngle > 0 ? 360 - Math.Abs(firstSegmentAngle) : Math.Abs(firstSegmentAngle);

            if (!topArc)
            {
                firstSegmentAngleValueFormat -= 180;
                secondSegmentAngleValueFormat -= 180;
            }

            var newLeftPointBase = geolocation.NorthEast(centerPoint.Coordinates, centerPoint.Elevation);
            var newLeftPointBase2 = geolocation.ScreenXY(new Point(newLeftPointBase.X, newLeftPointBase.Y), centerPoint.Elevation);

            // Null when the converted centre has a NaN coordinate; the angles are computed before
            // this check.
            if (double.IsNaN(newLeftPointBase2.X) || double.IsNaN(newLeftPointBase2.Y))
                return null;

            var radiusValue = radius;
            var startAngle = topArc ? secondSegmentAngleValueFormat : firstSegmentAngleValueFormat;
            var endAngle = !topArc ? secondSegmentAngleValueFormat : firstSegmentAngleValueFormat;

            var arc = new DxfArc
            {
                Id = (++_entityId).ToString(),
                Layer = layer,
                Radius = RoundCoordinate(double.IsNaN(radiusValue) ? 0 : radiusValue),
                X = RoundCoordinate(double.IsNaN(newLeftPointBase2.X) ? 0 : newLeftPointBase2.X),
                Y = RoundCoordinate(double.IsNaN(-newLeftPointBase2.Y) ? 0 : -newLeftPointBase2.Y),
                Z = RoundCoordinate(double.IsNaN(centerPoint.Elevation) ? 0 : centerPoint.Elevation),
                StartAngle = RoundCoordinate(double.IsNaN(startAngle) ? 0 : startAngle),
                EndAngle = RoundCoordinate(double.IsNaN(endAngle) ? 0 : endAngle)
            };

            return arc;
        }

        /// <summary>
        /// One RibDXFModel is made per visible rib, with segment points prepared from its segments.
        /// Then JoinSegmentsBetweenRibs, AddCrossAndArcsPoints and AddCircleCrossPoints each return
        /// a new list built from Copy() of their input, and DrawSchema draws the result. The order
        /// matters: the cross-point step reads the outer segments set by the join step, and
        /// DrawSegments looks up points by the PointType values the earlier steps add.
        /// </summary>
        private void SaveRibsNewFormat()
        {
            var ribs = IoC.Scene.VisibleRibs().ToList();

            var innerDxfRibs = new List<RibDXFModel>();

            for (var i = 0; i < ribs.Count; i++)
            {
                var rib = ribs[i];

                var innerDxfRib = new RibDXFModel
                {
                    RibId = rib.Id,
                    RibLayerName = rib.Layer.DisplayName
                };

                // Fills the segment points that every later step looks up by PointType.
                innerDxfRib.PrepareSegmentPoints(rib.Segments.ToList());

                innerDxfRibs.Add(innerDxfRib);
            }

            innerDxfRibs = JoinSegmentsBetweenRibs(innerDxfRibs);

            innerDxfRibs = AddCrossAndArcsPoints(innerDxfRibs);

            innerDxfRibs = AddCircleCrossPoints(innerDxfRibs);

            DrawSchema(innerDxfRibs);
        }

        private void DrawSchema(List<RibDXFModel> dxfRibs)
        {
            DrawSegments(dxfRibs);
        }

        /// <summary>
        /// Works on Copy() of each model. For every segment that got neighbours in the join step,
        /// it calls AddOuterCrossPoint once per neighbour: true for neighbours at the segment's
        /// start node, false for those at its end node. Segments without neighbours are left as
        /// they are, so DrawSegments falls back to their plain corner points.
        /// </summary>
        private List<RibDXFModel> AddCrossAndArcsPoints(List<RibDXFModel> dxfRibs)
        {
            var resultDxfEntities = dxfRibs.Select(s => s.Copy()).ToList();

            foreach (var dxfRib in resultDxfEntities)
            {
                var dxfCrossSegments = dxfRib.Segments.Where(w => w.FromOuterSegments.Count > 0 || w.ToOuterSegments.Count > 0).ToArray();
                foreach (var dxfCrossSegment in dxfCrossSegments)
                {
                    foreach (var fromSegment in dxfCrossSegment.FromOuterSegments)
                    {
                        dxfCrossSegment.AddOuterCrossPoint(fromSegment, true);
                    }
                    foreach (var toSegment in dxfCrossSegment.ToOuterSegments)
                    {
                        dxfCrossSegment.AddOuterCrossPoint(toSegment, false);
                    }
                }
            }

            return resultDxfEntities;
        }

        /// <summary>
        /// Converts a segment rotation in degrees into a radian direction for Math.Cos and
        /// Math.Sin. The first step is the same mapping PrepareArc uses (30 becomes 330, -30
        /// becomes 30). The second reflects about 90 (330 becomes 120, 30 becomes 60, 0 becomes
        /// 90), giving a value in [0, 360) for inputs between -360 and 360. Then increment is added
        /// and the sum is converted, so 30 with increment 180 gives 300 degrees, about 5.236
        /// radians.
        /// </summary>
        private double GetRotationAngle(double angle, double increment = 0)
        {
            var result = angle > 0 ? 360 - Math.Abs(angle) : Math.Abs(angle);
            result = result > 90 ? 450 - result : 90 - result;
            return Math.PI * (result + increment) / 180.0;
        }

        /// <summary>
        /// Adds the points where a rib's side edges meet the node circle at its end nodes, so
        /// DrawSegments can start and end the edge polylines on that circle. offset is the
        /// Pythagorean leg: with NodeCircleRadius 5 and Thickness 6 it is sqrt(25 - 9) = 4. A
        /// radius smaller than half the thickness makes offset NaN, and PreparePolyline then drops
        /// the polylines that use those points.
        /// </summary>
        private List<RibDXFModel> AddCircleCrossPoints(List<RibDXFModel> dxfRibs)
        {
            var resultDxfEntities = dxfRibs.Select(s => s.Copy()).ToList();

            foreach (var dxfRib in resultDxfEntities)
            {
                var dxfFirstCrossSegment = dxfRib.Segments.FirstOrDefault(w => w.IsFirst);
                var dxfLastCrossSegment = dxfRib.Segments.FirstOrDefault(w => w.IsLast);

                // A rib without both a first and a last segment gets no circle cross points, so
                // DrawSegments uses its plain corner points.
                if (dxfFirstCrossSegment != null && dxfLastCrossSegment != null)
                {
                    var dxfRibFirstSegmentLefTopPoint = dxfFirstCrossSegment.Points.FirstOrDefault(w => w.PointType == RibDxfPointTypes.LeftTop);
                    var dxfRibFirstSegmentLefBottomPoint = dxfFirstCrossSegment.Points.FirstOrDefault(w => w.PointType == RibDxfPointTypes.LeftBottom);

                    var offset =
                        Math.Sqrt(Math.Pow(dxfFirstCrossSegment.NodeCircleRadius, 2) - Math.Pow(dxfFirstCrossSegment.Thickness / 2, 2));

                    // PseudoRadius is stored on the first segment only.
                    dxfFirstCrossSegment.PseudoRadius = offset;

                    if (dxfRibFirstSegmentLefTopPoint != null)
                    {
                        // The left-end points move offset along the direction from
                        // GetRotationAngle. The right-end points below use the same angle plus
                        // 180, so they move the opposite way, back along the segment.
                        var dx1 = dxfRibFirstSegmentLefTopPoint.Coordinates.X +
                                  offset * Math.Cos(GetRotationAngle(dxfFirstCrossSegment.RotationAngle));
                        var dy1 = dxfRibFirstSegmentLefTopPoint.Coordinates.Y +
                                  offset * Math.Sin(GetRotationAngle(dxfFirstCrossSegment.RotationAngle));

                        dxfFirstCrossSegment.Points.Add(new RibPointDXFModel
                        {
                            Elevation = dxfRibFirstSegmentLefTopPoint.Elevation,
                            PointType = RibDxfPointTypes.LeftTopCircleCrossPoint,
                            Coordinates = new Point(dx1, dy1)
                        });
                    }
                    if (dxfRibFirstSegmentLefBottomPoint != null)
                    {
                        var dx2 = dxfRibFirstSegmentLefBottomPoint.Coordinates.X +
                                  offset * Math.Cos(GetRotationAngle(dxfFirstCrossSegment.RotationAngle));
                        var dy2 = dxfRibFirstSegmentLefBottomPoint.Coordinates.Y +
                                  offset * Math.Sin(GetRotationAngle(dxfFirstCrossSegment.RotationAngle));

                        dxfFirstCrossSegment.Points.Add(new RibPointDXFModel
                        {
                            Elevation = dxfRibFirstSegmentLefBottomPoint.Elevation,
                            PointType = RibDxfPointTypes.LeftBottomCircleCrossPoint,
                            Coordinates = new Point(dx2, dy2)
                        });
                    }

                    var dxfRibLastSegmentLRightTopPoint = dxfLastCrossSegment.Points.FirstOrDefault(w => w.PointType == RibDxfPointTypes.RightTop);
                    var dxfRibLastSegmentRightBottomPoint = dxfLastCrossSegment.Points.FirstOrDefault(w => w.PointType == RibDxfPointTypes.RightBottom);

                    if (dxfRibLastSegmentLRightTopPoint != null)
                    {
                        var dx1 = dxfRibLastSegmentLRightTopPoint.Coordinates.X +
                                  offset * Math.Cos(GetRotationAngle(dxfFirstCrossSegment.RotationAngle, 180));
                        var dy1 = dxfRibLastSegmentLRightTopPoint.Coordinates.Y +
                                  offset * Math.Sin(GetRotationAngle(dxfFirstCrossSegment.RotationAngle, 180));

                        dxfFirstCrossSegment.Points.Add(new RibPointDXFModel
                        {
                            Elevation = dxfRibLastSegmentLRightTopPoint.Elevation,
                            PointType = RibDxfPointTypes.RightTopCircleCrossPoint,
                            Coordinates = new Point(dx1, dy1)
                        });
                    }
                    if (dxfRibLastSegmentRightBottomPoint != null)
                    {
                        var dx2 = dxfRibLastSegmentRightBottomPoint.Coordinates.X +
                                  offset * Math.Cos(GetRotationAngle(dxfFirstCrossSegment.RotationAngle, 180));
                        var dy2 = dxfRibLastSegmentRightBottomPoint.Coordinates.Y +
                                  offset * Math.Sin(GetRotationAngle(dxfFirstCrossSegment.RotationAngle, 180));

                        dxfFirstCrossSegment.Points.Add(new RibPointDXFModel
                        {
                            Elevation = dxfRibLastSegmentRightBottomPoint.Elevation,
                            PointType = RibDxfPointTypes.RightBottomCircleCrossPoint,
                            Coordinates = new Point(dx2, dy2)
                        });
                    }

                    // For a single-segment rib, first and last are the same segment, and the four
                    // points above already cover both ends. Otherwise the last segment gets its
                    // own four points, using its own rotation angle and the offset computed from
                    // the first segment.
                    if (dxfFirstCrossSegment.SegmentIndex != dxfLastCrossSegment.SegmentIndex)
                    {
                        dxfRibFirstSegmentLefTopPoint =
                            dxfLastCrossSegment.Points.FirstOrDefault(w => w.PointType == RibDxfPointTypes.LeftTop);
                        dxfRibFirstSegmentLefBottomPoint =
                            dxfLastCrossSegment.Points.FirstOrDefault(w => w.PointType == RibDxfPointTypes.LeftBottom);

                        if (dxfRibFirstSegmentLefTopPoint != null)
                        {
                            var dx1 = dxfRibFirstSegmentLefTopPoint.Coordinates.X +
                                      offset * Math.Cos(GetRotationAngle(dxfLastCrossSegment.RotationAngle));
                            var dy1 = dxfRibFirstSegmentLefTopPoint.Coordinates.Y +
                                      offset * Math.Sin(GetRotationAngle(dxfLastCrossSegment.RotationAngle));

                            dxfLastCrossSegment.Points.Add(new RibPointDXFModel
                            {
                                Elevation = dxfRibFirstSegmentLefTopPoint.Elevation,
                                PointType = RibDxfPointTypes.LeftTopCircleCrossPoint,
                                Coordinates = new Point(dx1, dy1)
                            });
                        }
                        if (dxfRibFirstSegmentLefBottomPoint != null)
                        {
                            var dx2 = dxfRibFirstSegmentLefBottomPoint.Coordinates.X +
                                      offset * Math.Cos(GetRotationAngle(dxfLastCrossSegment.RotationAngle));
                            var dy2 = dxfRibFirstSegmentLefBottomPoint.Coordinates.Y +
                                      offset * Math.Sin(GetRotationAngle(dxfLastCrossSegment.RotationAngle));

                            dxfLastCrossSegment.Points.Add(new RibPointDXFModel
                            {
                                Elevation = dxfRibFirstSegmentLefBottomPoint.Elevation,
                                PointType = RibDxfPointTypes.LeftBottomCircleCrossPoint,
                                Coordinates = new Point(dx2, dy2)
                            });
                        }

                        dxfRibLastSegmentLRightTopPoint =
                            dxfLastCrossSegment.Points.FirstOrDefault(w => w.PointType == RibDxfPointTypes.RightTop);
                        dxfRibLastSegmentRightBottomPoint =
                            dxfLastCrossSegment.Points.FirstOrDefault(w => w.PointType == RibDxfPointTypes.RightBottom);

                        if (dxfRibLastSegmentLRightTopPoint != null)
                        {
                            var dx1 = dxfRibLastSegmentLRightTopPoint.Coordinates.X +
                                      offset * Math.Cos(GetRotationAngle(dxfLastCrossSegment.RotationAngle, 180));
                            var dy1 = dxfRibLastSegmentLRightTopPoint.Coordinates.Y +
                                      offset * Math.Sin(GetRotationAngle(dxfLastCrossSegment.RotationAngle, 180));

                            dxfLastCrossSegment.Points.Add(new RibPointDXFModel
                            {
                                Elevation = dxfRibLastSegmentLRightTopPoint.Elevation,
                                PointType = RibDxfPointTypes.RightTopCircleCrossPoint,
                                Coordinates = new Point(dx1, dy1)
                            });
                        }
                        if (dxfRibLastSegmentRightBottomPoint != null)
                        {
                            var dx2 = dxfRibLastSegmentRightBottomPoint.Coordinates.X +
                                      offset * Math.Cos(GetRotationAngle(dxfLastCrossSegment.RotationAngle, 180));
                            var dy2 = dxfRibLastSegmentRightBottomPoint.Coordinates.Y +
                                      offset * Math.Sin(GetRotationAngle(dxfLastCrossSegment.RotationAngle, 180));

                            dxfLastCrossSegment.Points.Add(new RibPointDXFModel
                            {
                                Elevation = dxfRibLastSegmentRightBottomPoint.Elevation,
                                PointType = RibDxfPointTypes.RightBottomCircleCrossPoint,
                                Coordinates = new Point(dx2, dy2)
                            });
                        }
                    }
                }
            }
            return resultDxfEntities;
        }

        /// <summary>
        /// Records, for each visible rib, which other ribs touch its two end nodes. At the
        /// FromNode, a neighbour that also starts there contributes its first segment and one that
        /// ends there contributes its last segment, all into FromOuterSegments of this rib's first
        /// segment. The ToNode is handled the same way, into ToOuterSegments of the last segment.
        /// Example: ribs A (n1 to n2) and B (n2 to n3) give A's last segment B's first segment, and
        /// B's first segment A's last segment.
        /// </summary>
        private List<RibDXFModel> JoinSegmentsBetweenRibs(List<RibDXFModel> dxfRibs)
        {
            var resultDxfRibs = dxfRibs.Select(s => s.Copy()).ToList();
            // Reads the visible ribs from the scene again and matches each to its model by RibId.
            // A rib with no model is skipped.
            var ribs = IoC.Scene.VisibleRibs().ToList();

            for (var i = 0; i < ribs.Count; i++)
            {
                var rib = ribs[i];

                // Every rib is compared with every other rib, so the work grows with the square of
                // the rib count. A rib is never joined to itself.
                var joinedRibs = ribs.Where(w => w.Id != rib.Id).ToArray();

                var innerDxfRib = resultDxfRibs.FirstOrDefault(w => w.RibId == rib.Id);

                var innerDxfRibSegments = innerDxfRib?.Segments.ToArray();

                if (innerDxfRibSegments != null)
                {
                    var firstSegment = innerDxfRibSegments.FirstOrDefault(w => w.IsFirst);
                    var lastSegment = innerDxfRibSegments.FirstOrDefault(w => w.IsLast);

                    // Both ends must exist, since neighbours attach only to the first and last
                    // segments.
                    if (firstSegment != null && lastSegment != null)
                    {
                        var fromRibId = rib.FromNode.Id;
                        var joinedFromRibs = joinedRibs.Where(w => w.FromNode.Id == fromRibId || w.ToNode.Id == fromRibId).ToArray();
                        if (joinedFromRibs.Length > 0)
                        {
                            var sameFromNodeFromRibs = joinedFromRibs.Where(w => w.FromNode.Id == fromRibId).ToArray();

                            foreach (var sameFromNodeFromRib in sameFromNodeFromRibs)
                            {
                                var sideSegment = sameFromNodeFromRib.Segments.FirstOrDefault(w => w.IsFirst);
                                // Each neighbour is a new RibSegmentDXFModel built from the scene
                                // segment, not the model held in resultDxfRibs.
                                firstSegment.FromOuterSegments.Add(new RibSegmentDXFModel(sideSegment));
                            }

                            foreach (var sameToNodeFromRib in joinedFromRibs.Where(w => w.ToNode.Id == fromRibId).ToArray())
                            {
                                var sideSegment = sameToNodeFromRib.Segments.FirstOrDefault(w => w.IsLast);
                                firstSegment.FromOuterSegments.Add(new RibSegmentDXFModel(sideSegment));
                            }
                        }

                        var toRibId = rib.ToNode.Id;
                        var joinedToRibs = joinedRibs.Where(w => w.FromNode.Id == toRibId || w.ToNode.Id == toRibId).ToArray();
                        if (joinedToRibs.Length > 0)
                        {
                            var sameToNodeToRibs = joinedToRibs.Where(w => w.ToNode.Id == toRibId).ToArray();

                            foreach (var sameFromNodeToRib in joinedToRibs.Where(w => w.FromNode.Id == toRibId).ToArray())
                            {
                                var sideSegment = sameFromNodeToRib.Segments.FirstOrDefault(w => w.IsFirst);
                                lastSegment.ToOuterSegments.Add(new RibSegmentDXFModel(sideSegment));
                            }

                            foreach (var sameToNodeToRib in sameToNodeToRibs)
                            {
                                var sideSegment = sameToNodeToRib.Segments.FirstOrDefault(w => w.IsLast);
                                lastSegment.ToOuterSegments.Add(new RibSegmentDXFModel(sideSegment));
                            }
                        }
                    }
                }
            }

            return resultDxfRibs;
        }


        /// <summary>
        /// Draws each visible rib segment from its model: a centre line on the "&lt;layer&gt;_c"
        /// layer, a top and a bottom edge polyline, arcs at bends, and circles at the rib's end
        /// nodes, all into one section. Segment models are found by SegmentIndex == segment.Index,
        /// and a segment with no model or no points is skipped.
        /// </summary>
        private void DrawSegments(List<RibDXFModel> dxfRibs)
        {
            var geolocation = IoC.Geolocation;
            var ribs = IoC.Scene.VisibleRibs().ToList();

            var innerDxfEntities = new DxfEntities();

            for (var i = 0; i < ribs.Count; i++)
            {
                var rib = ribs[i];

                var innerDxfRib = dxfRibs.FirstOrDefault(w => w.RibId == rib.Id);

                if (innerDxfRib?.Segments != null)
                {
                    for (var j = 0; j < rib.Segments.Count; j++)
                    {
                        var segment = rib.Segments[j];

                        var innerDxfSegment = innerDxfRib.Segments.FirstOrDefault(w => w.SegmentIndex == segment.Index);

                        if (innerDxfSegment == null || innerDxfSegment.Points.Count < 1)
                            continue;

                        #region Рисуем линии осей

                        // The layer name must match the "_c" layers built in CreateLayerBlock. The
                        // line runs from LeftCenter to RightCenter, and PrepareLine returns null
                        // if either is missing.
                        innerDxfEntities.AddEntity(
                                PrepareLine(
                                    geolocation,
                                    innerDxfSegment.Points.FirstOrDefault(w => w.PointType == RibDxfPointTypes.LeftCenter),
                                    innerDxfSegment.Points.FirstOrDefault(w => w.PointType == RibDxfPointTypes.RightCenter),
                                    Transliteration.Front(rib.Layer.DisplayName).Replace(" ", "_") 
                                    + _centerLinePostfixLayerName));

                        #endregion

                        #region Рисуем верх
                        
                        var topPoints = new List<RibPointDXFModel>();

                        // The top edge starts at the circle cross point on the first segment and
                        // at the neighbour cross point on later segments. If there is none, it
                        // starts at the plain LeftTop corner. Where lists collect every match,
                        // several points of that type all become vertices.
                        if (innerDxfSegment.IsFirst)
                        {
                            topPoints = innerDxfSegment.Points
                                .Where(w => w.PointType == RibDxfPointTypes.LeftTopCircleCrossPoint).ToList();
                        }
                        else
                        {
                            topPoints = innerDxfSegment.Points
                                .Where(w => w.PointType == RibDxfPointTypes.LeftTopCrossPoint).ToList();
                        }

                        if (topPoints.Count < 1)
                        {
                            topPoints = innerDxfSegment.Points
                                .Where(w => w.PointType == RibDxfPointTypes.LeftTop).ToList();

                            // When a later segment starts at a bare corner, an arc of radius
                            // Thickness / 2 around its LeftCenter bridges the bend, from the
                            // previous segment's angle to this one's; the top arc passes true.
                            if (j > 0)
                            {
                                var leftCenterPoint = innerDxfSegment.Points.FirstOrDefault(w =>w.PointType == RibDxfPointTypes.LeftCenter);
                                if (leftCenterPoint != null)
                                {
                                    innerDxfEntities.AddEntity(
                                        PrepareArc(
                                            geolocation,
                                            Transliteration.Front(rib.Layer.DisplayName).Replace(" ", "_"),
                                            leftCenterPoint,
                                            rib.Thickness / 2,
                                            rib.Segments[j - 1].RotationAngle,
                                            segment.RotationAngle,
                                            true));
                                }
                            }
                        }

                        // The top edge ends at the circle cross point on the last segment if one
                        // exists, at the neighbour cross point on other segments, and otherwise at
                        // RightTop.
                        if (innerDxfSegment.IsLast)
                        {
                            topPoints.Add(innerDxfSegment.Points.Any(w => w.PointType == RibDxfPointTypes.RightTopCircleCrossPoint)
                                ? innerDxfSegment.Points
                                    .FirstOrDefault(w => w.PointType == RibDxfPointTypes.RightTopCircleCrossPoint)
                                : innerDxfSegment.Points
                                    .FirstOrDefault(w => w.PointType == RibDxfPointTypes.RightTop));
                        }
                        else
                        {
                            topPoints.Add(innerDxfSegment.Points.Any(w => w.PointType == RibDxfPointTypes.RightTopCrossPoint)
                                ? innerDxfSegment.Points
                                    .FirstOrDefault(w => w.PointType == RibDxfPointTypes.RightTopCrossPoint)
                                : innerDxfSegment.Points
                                    .FirstOrDefault(w => w.PointType == RibDxfPointTypes.RightTop));                            
                        }
                        
                        // PreparePolyline returns null when any converted vertex is NaN, and that
                        // edge is then missing from the drawing.
                        innerDxfEntities.AddEntity(PreparePolyline(geolocation, topPoints,
                            Transliteration.Front(rib.Layer.DisplayName).Replace(" ", "_")));

                        #endregion

                        #region Рисуем низ

                        // The bottom edge mirrors the top, using the LeftBottom and RightBottom
                        // point types.
                        var bottomPoints = new List<RibPointDXFModel>();

                        if (innerDxfSegment.IsFirst)
                        {
                            bottomPoints = innerDxfSegment.Points
                                .Where(w => w.PointType == RibDxfPointTypes.LeftBottomCircleCrossPoint).ToList();
                        }
                        else
                        {
                            bottomPoints = innerDxfSegment.Points
                                .Where(w => w.PointType == RibDxfPointTypes.LeftBottomCrossPoint).ToList();
                        }

                        if (bottomPoints.Count < 1)
                        {
                            bottomPoints = innerDxfSegment.Points
                                .Where(w => w.PointType == RibDxfPointTypes.LeftBottom).ToList();

                            // The bottom arc passes false, which makes PrepareArc shift both
                            // angles by -180 and swap start and end.
                            if (j > 0)
                            {
                                var leftCenterPoint = innerDxfSegment.Points.FirstOrDefault(w => w.PointType == RibDxfPointTypes.LeftCenter);
                                if (leftCenterPoint != null)
                                {
                                    innerDxfEntities.AddEntity(PrepareArc(geolocation,
                                        Transliteration.Front(rib.Layer.DisplayName).Replace(" ", "_"),
                                        leftCenterPoint,
                                        rib.Thickness / 2,
                                        rib.Segments[j - 1].RotationAngle,
                                        segment.RotationAngle,
                                        false));
                                }
                            }
                        }

                        if (innerDxfSegment.IsLast)
                        {
                            bottomPoints.Add(innerDxfSegment.Points.Any(w => w.PointType == RibDxfPointTypes.RightBottomCircleCrossPoint)
                                ? innerDxfSegment.Points
                                    .FirstOrDefault(w => w.PointType == RibDxfPointTypes.RightBottomCircleCrossPoint)
                                : innerDxfSegment.Points
                                    .FirstOrDefault(w => w.PointType == RibDxfPointTypes.RightBottom));
                        }
                        else
                        {
                            bottomPoints.Add(innerDxfSegment.Points.Any(w => w.PointType == RibDxfPointTypes.RightBottomCrossPoint)
                                ? innerDxfSegment.Points
                                    .FirstOrDefault(w => w.PointType == RibDxfPointTypes.RightBottomCrossPoint)
                                : innerDxfSegment.Points
                                    .FirstOrDefault(w => w.PointType == RibDxfPointTypes.RightBottom));
                        }
                        
                        innerDxfEntities.AddEntity(PreparePolyline(geolocation, bottomPoints,
                            Transliteration.Front(rib.Layer.DisplayName).Replace(" ", "_")));

                        #endregion

                        #region Рисуем кружки на краях выработки

                        // Circles are drawn around the first segment's LeftCenter and the last
                        // segment's RightCenter with that segment's NodeCircleRadius, so a
                        // single-segment rib gets both. Each rib draws its own circles, so a node
                        // shared by several ribs gets one circle per rib on each rib's layer.
                        if (innerDxfSegment.IsFirst)
                        {
                            var circleCenterPoint =
                                innerDxfSegment.Points.FirstOrDefault(w => w.PointType == RibDxfPointTypes.LeftCenter);

                            innerDxfEntities.AddEntity(PrepareCircle(geolocation, circleCenterPoint, innerDxfSegment.NodeCircleRadius, Transliteration.Front(rib.Layer.DisplayName).Replace(" ", "_")));
                        }

                        if (innerDxfSegment.IsLast)
                        {
                            var circleCenterPoint =
                                innerDxfSegment.Points.FirstOrDefault(w => w.PointType == RibDxfPointTypes.RightCenter);

                            innerDxfEntities.AddEntity(PrepareCircle(geolocation, circleCenterPoint, innerDxfSegment.NodeCircleRadius, Transliteration.Front(rib.Layer.DisplayName).Replace(" ", "_")));
                        }
                        #endregion
                    }
                }
            }

            _doc.AddSection(new DxfSection { Content = innerDxfEntities });
        }

        /// <summary>
        /// Throws on a null name and deletes any existing file; FileMode.OpenOrCreate then creates
        /// a new one. The whole document is built inside the using block, so an exception during
        /// building leaves an empty file behind.
        /// </summary>
        public void Export(string fileName)
         {
            if (fileName == null) throw new ArgumentNullException(nameof(fileName));

            if (System.IO.File.Exists(fileName))
                System.IO.File.Delete(fileName);

            using (var fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write, System.IO.FileShare.None))
            using (var stream = new System.IO.StreamWriter(fileStream, System.Text.Encoding.Default))
            {
                // Building and writing happen together here; CreateDxfDocument fills _doc
                // immediately before WriteDxf. With Encoding.Default, the text goes out in the
                // platform's default encoding.
                CreateDxfDocument();
                _doc.WriteDxf(stream);
            }
        }

        /// <summary>
        /// Static, so ids keep increasing across instances and across exports within one process.
        /// Every table builder and Prepare* helper takes the next value by pre-increment, so the
        /// first id handed out is 1.
        /// </summary>
        private static long _entityId = 0;
    }
}
