/*
 * Turns the line, polyline and lightweight polyline entities on chosen layers of a DXF document
 * into a CadSchema of ribs joined by end nodes. Callers add layer names with the chainable
 * AddLayer and RemoveLayer, may set Epsilon, and then call Convert. Convert clears the end-node
 * cache and walks the entities of every entity section. Each kept entity becomes one rib whose two
 * ends pass through CreateRibEndNode, which merges ends lying within Epsilon on every axis into
 * one shared node. The cache is instance state, so conversions on one instance must not overlap.
 */
using BRASAREX.Dxf;

using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// Представляет конвертер из DXF в XML формат КСС.
    /// </summary>
    internal class DxfToXmlConverter
    {
        // Допустимая величина разброса координат между вершинами для определения их совпадения.
        private double _epsilon = 0.01;

        // Список слоев-целей, которые необходимо преобразовать.
        private readonly HashSet<string> _targetLayers = new HashSet<string>();

        // Фиксированный список конечных точек с их идентификаторами.
        private readonly List<Tuple<DxfVertex, CadRibEndNode>> _endNodes = new List<Tuple<DxfVertex, CadRibEndNode>>();

        #region Свойства модели

        /// <summary>
        /// Возвращает или задает разброс между значениями координат вершин, когда можно считать их совпадающими.
        /// </summary>
        public double Epsilon
        {
            get { return _epsilon; }
            set
            {
                // Negative values are ignored and the old tolerance is kept; zero is accepted, and
                // then only exactly equal coordinates merge.
                if (value < 0)
                {
                    return;
                }

                _epsilon = value;
            }
        }

        /// <summary>
        /// Возвращает список обрабатываемых слоев.
        /// </summary>
        public IList<string> Layers
        {
            // Returns a new list copied from the set, so changing it does not change the layers
            // being converted; its order follows the HashSet and is not fixed.
            get { return _targetLayers.ToList(); }
        }

        #endregion

        #region Методы преобразования

        /// <summary>
        /// Возвращает модифицированный экземпелсь конвертера после добавления к списку обрабатываемых указанного слоя.
        /// </summary>
        /// <param name="layerName">Имя слоя.</param>
        /// <returns>Экземпляр конвертера.</returns>
        public DxfToXmlConverter AddLayer(string layerName)
        {
            if (layerName == null)
            {
                throw new ArgumentNullException("layerName");
            }

            // Names use the set's default string comparer, which is case-sensitive, so "Pipes" and
            // "pipes" are separate layers; adding a name twice changes nothing.
            if (!_targetLayers.Contains(layerName))
            {
                _targetLayers.Add(layerName);
            }

            // Returning this lets calls chain, for example converter.AddLayer("A").AddLayer("B").
            return this;
        }

        /// <summary>
        /// Возвращает модифицированный экземпелсь конвертера после удаления из списка обрабатываемых указанного слоя.
        /// </summary>
        /// <param name="layerName">Имя слоя.</param>
        /// <returns>Экземпляр конвертера.</returns>
        public DxfToXmlConverter RemoveLayer(string layerName)
        {
            if (layerName == null)
            {
                throw new ArgumentNullException("layerName");
            }

            // Removing a name that was never added does nothing.
            if (_targetLayers.Contains(layerName))
            {
                _targetLayers.Remove(layerName);
            }

            return this;
        }

        /// <summary>
        /// Возвращает преобразованный XML-объект на основе заданного в формате DXF.
        /// Основной метод конвертера.
        /// </summary>
        /// <param name="document">DXF-объект.</param>
        /// <returns>XML-объект.</returns>
        public CadSchema Convert(DxfDocument document)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }

            var schema = new CadSchema();
            // Clearing the cache restarts end-node ids at 1 for each document and keeps nodes from
            // an earlier conversion from being matched.
            _endNodes.Clear();

            var entities = this.GetEntities(document);
            for (var index = 0; index < entities.Count; index++)
            {
                var entity = entities[index];

                var dxfLayerName = entity.Layer;
                // Entities on layers that were not added are skipped, so with no layers added the
                // result is an empty schema.
                if (!_targetLayers.Contains(dxfLayerName))
                {
                    continue;
                }

                // Entity types other than these three match no branch and are ignored.
                if (entity is DxfLine)
                {
                    ConvertLine(entity as DxfLine, schema);
                }
                else if (entity is DxfPolyline)
                {
                    ConvertPolyline(entity as DxfPolyline, schema);
                }
                else if (entity is DxfLWPolyline)
                {
                    ConvertLWPolyline(entity as DxfLWPolyline, schema);
                }
            }

            return schema;
        }

        #endregion

        #region Вспомогательные методы

        private IList<DxfEntity> GetEntities(DxfDocument document)
        {
            var results = new List<DxfEntity>();

            // Entities are gathered from every section whose content is DxfEntities, keeping
            // section order and the order inside each section; sections with no entities add
            // nothing.
            foreach (var entities in document.Sections.Where(s => s.Content is DxfEntities)
                                              .Select(s => s.Content as DxfEntities)
                                              .Where(w => w != null && w.Entities.Count > 0)
                                              .ToArray())
            {
                results.AddRange(entities.Entities);
            }

            return results;
        }

        /// <summary>
        /// Создает и возвращает новый дистинктный экземпляр конечной точки КСС.
        /// В случае, если точка совпадает с одной из ранее созданных, возвращает ссылку на ранее созданный экземпляр.
        /// </summary>
        /// <param name="vertex">Вершина в 3D.</param>
        /// <param name="excludeNode">Исключенная из учета вершина (работает, если заданная вершина и найденная соответствует разным ссылкам).</param>
        /// <returns>Экземпляр моедли конечной точки КСС.</returns>
        private CadRibEndNode CreateRibEndNode(DxfVertex vertex, CadRibEndNode excludeNode = null)
        {
            if (vertex == null)
            {
                throw new ArgumentNullException("vertex");
            }

            double x = vertex.X, y = vertex.Y, z = vertex.Z;
            for (var i = 0; i < _endNodes.Count; i++)
            {
                var endPoint = _endNodes[i].Item1;
                // The bound is inclusive and checked per axis, so it forms a box: with Epsilon
                // 0.01 and a node at (0,0,0), a vertex at (0.01,0.005,0) reuses the node, while
                // one at (0.011,0,0) gets a new node. Matching uses each stored node's own
                // coordinates, so tolerances do not chain: 0 and 0.008 merge, but 0.016 makes a
                // new node. The first match in creation order wins.
                if (Math.Abs(endPoint.X - x) <= _epsilon && Math.Abs(endPoint.Y - y) <= _epsilon && Math.Abs(endPoint.Z - z) <= _epsilon)
                {
                    var endNode = _endNodes[i].Item2;
                    // When the match is excludeNode, the search continues, so a rib's end can
                    // match another node within tolerance or get a new one, but never the rib's
                    // own start node.
                    if (ReferenceEquals(endNode, excludeNode))
                    {
                        continue;
                    }

                    // Используем уже созданный экземпляр
                    return endNode;
                }
            }

            // Создаем новый экземпляр
            var node = new CadRibEndNode
            {
                Id = _endNodes.Count + 1,
                X = x,
                Y = y,
                Z = z,
            };

            // New nodes get an Id equal to their 1-based position in the cache (the third node
            // created has Id 3), and their vertex is stored so later ends can be matched against
            // it.
            _endNodes.Add(new Tuple<DxfVertex, CadRibEndNode>(vertex, node));

            return node;
        }

        private void ConvertLine(DxfLine dxfLine, CadSchema cadSchema)
        {
            // The start is resolved without exclusion and the end excludes it, so a zero-length
            // line gets two distinct nodes at the same point.
            var fromNode = this.CreateRibEndNode(new DxfVertex
            {
                X = dxfLine.FromX,
                Y = dxfLine.FromY,
                Z = dxfLine.FromZ
            });

            var toPointIndex = CreateRibEndNode(new DxfVertex
            {
                X = dxfLine.ToX,
                Y = dxfLine.ToY,
                Z = dxfLine.ToZ
            }, fromNode);

            // The rib id is the schema's RibCount plus one, read before AddRib is called for this
            // rib.
            var rib = new CadRib
            {
                Id = cadSchema.RibCount + 1,
                FromNodeId = fromNode.Id,
                ToNodeId = toPointIndex.Id
            };

            // Both ends are passed to AddEndNode for every rib, including nodes reused from
            // earlier ribs.
            cadSchema.AddEndNode(fromNode);
            cadSchema.AddEndNode(toPointIndex);
            cadSchema.AddRib(rib);
        }

        private void ConvertPolyline(DxfPolyline polyline, CadSchema cadSchema)
        {
            var vertices = polyline.Vertices;
            // Polylines with fewer than two vertices cannot form a rib and are skipped without
            // error.
            if (vertices.Count < 2)
            {
                return;
            }

            // Only the first and last vertices become end nodes, so a middle vertex never connects
            // to another rib even when it coincides with that rib's end.
            var fromNode = CreateRibEndNode(vertices.First());
            var toNode = CreateRibEndNode(vertices.Last(), fromNode);

            var rib = new CadRib
            {
                Id = cadSchema.RibCount + 1,
                FromNodeId = fromNode.Id,
                ToNodeId = toNode.Id
            };

            // Second-last!!
            for (var i = 1; i < vertices.Count - 1; i++)
            {
                // Indexes 1 to Count-2 become inner nodes in order: with 4 vertices, vertices 1
                // and 2 are added; with 2 vertices the rib has none.
                var vertex = vertices[i];
                rib.AddInnerNode(new CadRibInnerNode
                {
                    X = vertex.X,
                    Y = vertex.Y,
                    Z = vertex.Z
                });
            }

            cadSchema.AddEndNode(fromNode);
            cadSchema.AddEndNode(toNode);
            cadSchema.AddRib(rib);
        }

        private void ConvertLWPolyline(DxfLWPolyline polyline, CadSchema cadSchema)
        {
            var vertices = polyline.Vertices;
            if (vertices.Count < 2)
            {
                return;
            }

            // Lightweight polylines hold 2D vertices plus one elevation, so this Z is used for
            // both end nodes and every inner node.
            var z = polyline.Z;

            var firstVertex = vertices.First();
            var fromNode = CreateRibEndNode(new DxfVertex
            {
                X = firstVertex.X,
                Y = firstVertex.Y,
                Z = z
            });

            var lastVertex = vertices.Last();
            var toNode = CreateRibEndNode(new DxfVertex
            {
                X = lastVertex.X,
                Y = lastVertex.Y,
                Z = z
            }, fromNode);

            var rib = new CadRib
            {
                Id = cadSchema.RibCount + 1,
                FromNodeId = fromNode.Id,
                ToNodeId = toNode.Id
            };

            // Inner points are taken as in ConvertPolyline, but with the shared elevation as Z.
            for (var i = 1; i < vertices.Count - 1; i++)
            {
                var vertex = vertices[i];
                rib.AddInnerNode(new CadRibInnerNode
                {
                    X = vertex.X,
                    Y = vertex.Y,
                    Z = z
                });
            }

            cadSchema.AddEndNode(fromNode);
            cadSchema.AddEndNode(toNode);
            cadSchema.AddRib(rib);
        }

        #endregion
    }
}
