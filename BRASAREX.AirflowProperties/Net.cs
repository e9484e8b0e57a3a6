using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Property: RibCount (Количество выработок).
    /// Method: AddRib (Добавить выработку).
    /// Method: RemoveRib (Удалить выработку с заданным идентификатором).
    /// Method: Rib (Выработка по идентификатору) <see cref="Rib(System.Guid)"/>
    /// Property: NodeCount (Количество узлов).
    /// Method: Node (Узел по идентификатору).
    /// </summary>
    /// <typeparam name="RibType"></typeparam>
    /// <typeparam name="NodeType"></typeparam>
    public class Net<RibType, NodeType>
        where RibType : RibBase, new()
        where NodeType : NodeBase, new()
    {
        #region Внутренние поля

        /// <summary>
        /// Список выработок.
        /// </summary>
        private readonly Dictionary<Guid, RibType> _ribs = new Dictionary<Guid, RibType>();

        /// <summary>
        /// Список узлов.
        /// </summary>
        private readonly Dictionary<Guid, NodeType> _nodes = new Dictionary<Guid, NodeType>();

        /// <summary>
        /// Остовное дерево (выработки). Все выработки модели могут
        /// быть поделены на две группы: попавшие в остовное дерево
        /// и не попавшие в него. Число непопавших выработок равно числу циклов.
        /// Циклы образуются добавлением всех непопавших выработок к остовному дереву.
        /// </summary>
        private readonly Dictionary<Guid, RibType> _spanningTreeRibs = new Dictionary<Guid, RibType>();

        /// <summary>
        /// Кешированное множество выработок из остовного дерева.
        /// </summary>
        private List<RibType> _spanningTreeRibList;

        /// <summary>
        /// Список выработок (остовного дерева) в виде массива.
        /// </summary>
        /// <returns></returns>
        private IList<RibType> SpanningTreeRibs()
        {
            // The list is built once from the tree dictionary and reused until
            // ClearCalculatedStructures drops it, so its order stays fixed for all loops built
            // from one spanning tree.
            if (_spanningTreeRibList == null)
            {
                _spanningTreeRibList = _spanningTreeRibs.Values.ToList();
            }
            return _spanningTreeRibList;
        }

        /// <summary>
        /// Кешированный список циклов модели.
        /// </summary>
        private List<Loop<RibType>> _loops;

        /// <summary>
        /// Кешированный массив циклов модели.
        /// </summary>
        private Loop<RibType>[] _loopArray;

        #endregion

        #region Публичные свойства

        /// <summary>
        /// Перечень выработок сети.
        /// </summary>
        public IEnumerable<RibType> Ribs
        {
            get { return _ribs.Values; }
        }

        /// <summary>
        /// Количество выработок в сети.
        /// </summary>
        public int RibCount
        {
            get { return _ribs.Count; }
        }

        /// <summary>
        /// Список строительных циклов сети.
        /// </summary>
        public IList<Loop<RibType>> Loops
        {
            get
            {
                // Loops are built lazily; any AddRib, RemoveRib or Clear resets _loops to null so
                // the next read rebuilds them from the current ribs.
                if (_loops == null)
                {
                    // The empty list must exist before FindLoops runs, because FindLoops adds into
                    // _loops and returns early when it already holds loops.
                    _loops = new List<Loop<RibType>>();
                    FindLoops();
                }
                return _loops;
            }
        }

        /// <summary>
        /// Массив строительных циклов сети.
        /// </summary>
        public Loop<RibType>[] LoopArray
        {
            get
            {
                if (_loopArray == null)
                {
                    // LoopArray is a snapshot of Loops taken on first read and reset together with
                    // it.
                    _loopArray = Loops.ToArray();
                }
                return _loopArray;
            }
        }

        #endregion

        #region Методы управления содержимым сети


        /// <summary>
        /// Удалить все данные о сети (включая выработки, вентиляторы, узлы и т.д.)
        /// </summary>
        public void Clear()
        {
            _ribs.Clear();
            _nodes.Clear();
            // Clearing only the dictionaries would leave the spanning tree and loops describing
            // ribs that no longer exist.
            ClearCalculatedStructures();
        }

        /// <summary>
        /// Сбросить все внутренние структуры, которые были произведены
        /// в результате внутренние расчетов (например, список строительных циклов).
        /// </summary>
        private void ClearCalculatedStructures()
        {
            // Resets every cached result derived from topology; it must run on every structural
            // change, otherwise Loops and LoopArray would return stale data.
            if (_loops != null)
            {
                _loops = null;
            }
            if (_spanningTreeRibs != null)
            {
                _spanningTreeRibs.Clear();
            }
            _spanningTreeRibList = null;
            _loopArray = null;
        }

        /// <summary>
        /// Проверить наличие уже добавленной в сеть выработки между указанной парой узлов
        /// </summary>
        /// <param name="fromNodeId">Идентификатор начального узла</param>
        /// <param name="toNodeId">Идентификатор конечного узла</param>
        /// <returns>true - если выработка между указанной парой узлов существует</returns>
        public bool NodesAreConnected(Guid fromNodeId, Guid toNodeId)
        {
            // Direction is ignored: a rib A→B also counts as connecting B to A. The scan is linear
            // in the number of ribs.
            foreach (RibType rib in _ribs.Values)
            {
                if (rib.FromNodeId == fromNodeId && rib.ToNodeId == toNodeId)
                {
                    return true;
                }
                if (rib.ToNodeId == fromNodeId && rib.FromNodeId == toNodeId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Добавить в сеть новую выработку
        /// </summary>
        /// <param name="fromNodeId">идентификатор начального узла</param>
        /// <param name="toNodeId">идентификатор конечного узла</param>
        /// <returns>Добавленная в сеть выработка</returns>
        public RibBase AddRib(Guid fromNodeId, Guid toNodeId)
        {
            return AddRib(Guid.NewGuid(), fromNodeId, toNodeId);
        }

        /// <summary>
        /// Добавить в сеть новую выработку с указанным идентификатором
        /// </summary>
        /// <param name="ribId">Идентификатор выработки</param>
        /// <param name="fromNodeId">идентификатор начального узла</param>
        /// <param name="toNodeId">идентификатор конечного узла</param>
        /// <returns>Добавленная в сеть выработка</returns>
        public RibBase AddRib(Guid ribId, Guid fromNodeId, Guid toNodeId)
        {
            // Проверяем, что нет уже выработки с таким id:
            if (_ribs.ContainsKey(ribId))
            {
                // Rib ids are unique within a net; a duplicate throws before any state is changed.
                throw new ArgumentException("Выработка с указанным ид уже была добавлена");
            }

            // Выработка не должна иметь одинаковый начальный и конечный узлы:
            if (fromNodeId == toNodeId)
            {
                // Self-loops are rejected because a rib with equal end nodes could not be placed
                // in a spanning tree or a loop.
                throw new ArgumentException("Совпадение начального и конечного узла выработки не допускается");
            }

            // Invalidated before mutation, so the caches never survive a topology change even if a
            // later step throws.
            ClearCalculatedStructures();

            // Если узлы еще не присутствуют в сети - создаем их:
            if (!_nodes.ContainsKey(fromNodeId))
            {
                // Nodes exist only through ribs: they are created on first use and have no
                // separate add method.
                _nodes.Add(fromNodeId, new NodeType { Id = fromNodeId });
            }
            if (!_nodes.ContainsKey(toNodeId))
            {
                _nodes.Add(toNodeId, new NodeType { Id = toNodeId });
            }

            // Теперь новая выработка может быть добавлена в сеть:
            NodeType fromNode = _nodes[fromNodeId];
            NodeType toNode = _nodes[toNodeId];

            // Создаем новую выработку:
            RibType newRib = new RibType
            {
                Id = ribId,
                FromNodeId = fromNodeId,
                ToNodeId = toNodeId,
            };

            // The rib keeps references to both node objects, and each node lists the rib, so both
            // sides of the link must be set for traversal to work.
            newRib.SetFromNode(fromNode);
            newRib.SetToNode(toNode);

            fromNode.AddOutputRib(newRib);
            toNode.AddInputRib(newRib);

            _ribs.Add(ribId, newRib);

            return newRib;
        }

        /// <summary>
        /// Удалить выработку с указанным идентификатором
        /// </summary>
        /// <param name="ribId">Идентификатор выработки</param>
        public void RemoveRib(Guid ribId)
        {
            // Проверяем, что такая выработка есть в сети:
            if (_ribs.ContainsKey(ribId))
            {
                // A missing id is ignored silently; only an existing rib resets the caches.
                ClearCalculatedStructures();

                RibType rib = _ribs[ribId];
                _ribs.Remove(ribId);
                NodeType fromNode = _nodes[rib.FromNodeId];
                NodeType toNode = _nodes[rib.ToNodeId];

                fromNode.RemoveOutputRib(rib);
                toNode.RemoveInputRib(rib);

                // Если после удаления выработки из графа, концевой узел перестал быть смежным
                // с остальными узлами графа, то его тоже удаляем:
                if (!fromNode.FindAdjacentRibs().Any())
                {
                    _nodes.Remove(fromNode.Id);
                }
                if (!toNode.FindAdjacentRibs().Any())
                {
                    _nodes.Remove(toNode.Id);
                }
            }
        }

        /// <summary>
        /// Выработка по идентификатору
        /// </summary>
        /// <param name="ribId">Идентификатор выработки</param>
        /// <returns>Выработка</returns>
        public RibType Rib(Guid ribId)
        {
            if (!_ribs.ContainsKey(ribId))
            {
                return null;
            }
            return _ribs[ribId];
        }

        #endregion

        #region Методы управления узлами сети

        /// <summary>
        /// Перечень узлов сети.
        /// </summary>
        public IEnumerable<NodeBase> Nodes
        {
            get { return _nodes.Values; }
        }

        /// <summary>
        /// Узел по идентификатору.
        /// </summary>
        /// <param name="nodeId">Идентификатор узла</param>
        /// <returns>Узел</returns>
        public NodeType Node(Guid nodeId)
        {
            if (!_nodes.ContainsKey(nodeId))
            {
                return null;
            }
            return _nodes[nodeId];
        }

        /// <summary>
        /// Количество различных узлов сети.
        /// </summary>
        public int NodeCount
        {
            get { return _nodes.Count; }
        }

        #endregion

        #region Обход сети

        /// <summary>
        /// Возвращает перечень всех выработок, смежных с указанной
        /// (учитываются только непосредственные соседи)
        /// </summary>
        /// <param name="rib">Выработка, смежный перечень для которой будет определен</param>
        /// <returns>Перечень всех выработок, смежных с указанной</returns>
        private IEnumerable<RibType> Neighbors(RibType rib)
        {
            List<RibType> neighbors = new List<RibType>();
            // Ribs from both end nodes are merged; a rib sharing both nodes (a parallel rib) is
            // listed once thanks to the Contains check.
            foreach (RibBase neighbor in rib.FindFromNode().FindAdjacentRibs())
            {
                if (neighbor.Id != rib.Id && !neighbors.Contains(neighbor))
                {
                    neighbors.Add((RibType)neighbor);
                }
            }
            foreach (RibBase neighbor in rib.FindToNode().FindAdjacentRibs())
            {
                if (neighbor.Id != rib.Id && !neighbors.Contains(neighbor))
                {
                    neighbors.Add((RibType)neighbor);
                }
            }
            return neighbors;
        }

        /// <summary>
        /// Обновить информацию об остовном дереве сети (поддерева).
        /// </summary>
        private void RefreshSpanningTree()
        {
            // Breadth-first walk over ribs: a rib joins the tree only if it reaches at least one
            // node not yet visited, so tree ribs never close a cycle. Only the component that
            // holds the first rib is covered; ribs in other components stay outside the tree.
            _spanningTreeRibs.Clear();

            if (_ribs.Count == 0)
            {
                return;
            }

            Queue<RibType> ribQueue = new Queue<RibType>();

            // Используем произвольную выработку (берем первую) в качестве стартовой точки:
            ribQueue.Enqueue(_ribs.Values.First());

            // Словарь всех посещенных узлов:
            Dictionary<Guid, RibType> visitedRibs = new Dictionary<Guid, RibType>();

            // Эта очередь множества смежных выработок будет перебираться по одной выработке.
            // В предыдущие выработки найденные смежные выработки - добавляться:
            while (ribQueue.Any())
            {
                RibType itemRib = ribQueue.Dequeue();

                // Игнорируем повторно просмотренные выработки:
                if (_spanningTreeRibs.ContainsKey(itemRib.Id))
                {
                    continue;
                }

                // Если хотя, бы один из узлов не был посещен:
                if (!visitedRibs.ContainsKey(itemRib.FromNodeId) || !visitedRibs.ContainsKey(itemRib.ToNodeId))
                {
                    _spanningTreeRibs.Add(itemRib.Id, itemRib);

                    // Добавляем оба узла выработки в словарь посещенных:
                    if (!visitedRibs.ContainsKey(itemRib.FromNodeId))
                    {
                        // The value stored is just the rib that first reached the node; only the
                        // key is used as the visited mark.
                        visitedRibs.Add(itemRib.FromNodeId, itemRib);
                    }
                    if (!visitedRibs.ContainsKey(itemRib.ToNodeId))
                    {
                        visitedRibs.Add(itemRib.ToNodeId, itemRib);
                    }

                    // Получаем перечень смежных выработок для текущей:
                    foreach (RibType neighborRib in Neighbors(itemRib))
                    {
                        ribQueue.Enqueue(neighborRib);
                    }
                }
            }
        }

        private void FindLoops()
        {
            // Guard against rebuilding when loops already exist; Loops always passes an empty list
            // here.
            if (_loops.Count != 0)
            {
                return;
            }

            RefreshSpanningTree();
            _loops.Clear();

            // Each rib outside the spanning tree yields one independent loop. Example: 5 nodes and
            // 7 ribs in one component give a tree of 4 ribs and 3 loops.
            foreach (RibType itemRib in _ribs.Values.Where(r => !_spanningTreeRibs.ContainsKey(r.Id)))
            {
                Loop<RibType> itemLoop = FindLoopForRib(itemRib);
                // An empty loop means no tree path was found between the chord's ends, so no loop
                // is recorded.
                if (itemLoop.RibArray != null && itemLoop.RibArray.Length > 0)
                {
                    _loops.Add(itemLoop);
                }
            }
        }

        private Loop<RibType> FindLoopForRib(RibType rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            MarkSpanningTreePath(rib);
            return CreateLoopFromMarkedPath(rib);
        }

        /// <summary>
        /// Labels spanning-tree ribs by breadth-first distance from the chord's ToNode. The sign of
        /// StepNumber records direction: positive when the rib is walked From→To, negative when
        /// walked against its direction. The marking stops at the first rib reaching the chord's
        /// FromNode, which is flagged IsLast.
        /// </summary>
        private void MarkSpanningTreePath(RibType startRib)
        {
            // Устанавливаем начальные значения полей StepNumber и IsLast для всех выработок остовного дерева:
            IList<RibType> ribs = SpanningTreeRibs();

            // Marks from the previous chord must be cleared, because StepNumber 0 is what means
            // "not yet reached" below.
            for (int i = 0; i < ribs.Count; i++)
            {
                RibType rib = ribs[i];
                rib.IsLast = false;
                rib.StepNumber = 0;
            }

            // Шаг i=1 определяет как бы поиск соседей начального узла из findStartRib, шаг i=2 -
            // соседние по отношению к ним узлы и т.д. На этом принципе основан алгоритм Дейкстры
            // поиска кратчайшего маршрута:
            int stepNumber = 1;

            List<NodeBase> currentNodes = new List<NodeBase> { startRib.FindToNode() };
            List<NodeBase> nextNodes = new List<NodeBase>();

            do
            {
                nextNodes.Clear();
                for (int i = 0, count = currentNodes.Count; i < count; i++)
                {
                    NodeBase node = currentNodes[i];
                    Guid nodeId = node.Id;

                    // Ищем ветви, инцидентные данному узлу. Выработки, которые образуют строительный цикл, пропускаются:
                    RibBase[] adjacentRibs = node.FindAdjacentRibs();

                    // Список выработок, подлежащих отметке после обработки всех инцидентных:
                    List<RibType> markAfterIterationList = new List<RibType>();

                    foreach (RibBase adjacentRib in adjacentRibs)
                    {
                        // Определяем направление однопассовой ветви так, чтобы начальная точка совпадала с findStartRib-FromNode, а конечная с
                        // fromNodeId но такая однопассовая ветвь будет относиться к строительному циклу:
                        if (!_spanningTreeRibs.ContainsKey(adjacentRib.Id) || adjacentRib.StepNumber != 0)
                        {
                            continue;
                        }

                        markAfterIterationList.Add((RibType)adjacentRib);
                    }

                    int itemsCount = markAfterIterationList.Count;
                    for (int k = 0; k < itemsCount; k++)
                    {
                        RibType rib = markAfterIterationList[k];

                        // Если узел выработки rib-FromNode равен узлу node, то узлом,
                        // смежным с ним, является rib-ToNode, и наоборот:
                        if (rib.FromNodeId == nodeId)
                        {
                            // Walked along its direction, so the step is positive.
                            rib.StepNumber = stepNumber;
                            nextNodes.Add(rib.FindToNode());
                            if (rib.ToNodeId == startRib.FromNodeId)
                            {
                                rib.IsLast = true;
                                // Returning here leaves the other ribs of this level unmarked;
                                // CreateLoopFromMarkedPath relies on IsLast, not on a complete
                                // labeling.
                                return; //на данном шаге найден контур, выход из функции
                            }
                        }
                        else
                        {
                            // Walked against its direction, so the step is stored negative with
                            // the same magnitude.
                            rib.StepNumber = -stepNumber;
                            nextNodes.Add(rib.FindFromNode());
                            if (rib.FromNodeId == startRib.FromNodeId)
                            {
                                rib.IsLast = true;
                                return; //на данном шаге найден контур, выход из функции
                            }
                        }
                    }
                }

                currentNodes.Clear();
                currentNodes.AddRange(nextNodes);

                stepNumber++;
            }
            while (nextNodes.Any());
        }

        private bool RibsAreNeighbors(RibType firstRib, RibType secondRib)
        {
            return firstRib.FromNodeId == secondRib.FromNodeId ||
                firstRib.ToNodeId == secondRib.FromNodeId ||
                firstRib.FromNodeId == secondRib.ToNodeId ||
                firstRib.ToNodeId == secondRib.ToNodeId;
        }

        /// <summary>
        /// Walks back from the IsLast rib, at each step picking an adjacent rib labeled one step
        /// lower, until step 1. The chord is appended last to close the loop.
        /// </summary>
        private Loop<RibType> CreateLoopFromMarkedPath(RibType startRib)
        {
            if (startRib == null)
            {
                throw new ArgumentNullException("startRib");
            }

            // Перечень выработок, описывающих контур:
            Loop<RibType> loop = new Loop<RibType>();

            // поиск максимального шага:
            int maxStepNumber = int.MinValue;

            // Выработка, с которой начинается новый виток поиска строительного цикла:
            RibType lastRib = default(RibType);

            IList<RibType> ribs = SpanningTreeRibs();

            // The highest |StepNumber| over all tree ribs gives the number of backtracking steps.
            // Ribs labeled on the final level but not on the path can share that number.
            for (int i = 0; i < ribs.Count; i++)
            {
                RibType rib = ribs[i];
                int absStepNumber = Math.Abs(rib.StepNumber);

                if (absStepNumber > maxStepNumber)
                {
                    maxStepNumber = absStepNumber;
                }
                if (rib.IsLast)
                {
                    lastRib = rib;
                }
            }

            // No rib reached the chord's start node, so the chord's ends are not joined by the
            // tree and an empty loop is returned.
            if (lastRib == null)
            {
                return loop;
            }

            // A positive step means the rib runs in the loop's direction; the sign carries the
            // orientation into the loop.
            loop.AddRib(lastRib, lastRib.StepNumber > 0, false);
            maxStepNumber--;

            for (int number = maxStepNumber; number >= 1; number--)
            {
                // Перебираются все смежные соседи данной ветви в порядке возрастания
                // двойного определения к ней, и если последовательное двойное определение находится,
                // то этот сосед и является следующей ветвью строительного контура
                RibType ribByStepMin = null;

                // The first adjacent rib with the wanted step magnitude is taken. Ribs of the same
                // level that branch elsewhere can also match, so the result depends on adjacency
                // order.
                foreach (RibBase adjacentRib in lastRib.FindFromNode().FindAdjacentRibs().ToArray())
                {
                    if (_spanningTreeRibs.ContainsKey(adjacentRib.Id) && Math.Abs(adjacentRib.StepNumber) == number)
                    {
                        ribByStepMin = (RibType)adjacentRib;
                        break;
                    }
                }

                if (ribByStepMin == null)
                {
                    foreach (RibBase adjacentRib in lastRib.FindToNode().FindAdjacentRibs().ToArray())
                    {
                        if (_spanningTreeRibs.ContainsKey(adjacentRib.Id) && Math.Abs(adjacentRib.StepNumber) == number)
                        {
                            ribByStepMin = (RibType)adjacentRib;
                            break;
                        }
                    }
                }

                if (ribByStepMin == null)
                {
                    break;
                }

                loop.AddRib(ribByStepMin, ribByStepMin.StepNumber > 0, false);
                lastRib = ribByStepMin;
            }

            // The chord closes the loop and is always oriented forward; its true flag marks it as
            // the loop's defining rib.
            loop.AddRib(startRib, true, true);
            loop.FinishAddingRibs();

            return loop;
        }

        #endregion

        #region Полная связность сети и построение подсетей

        /// <summary>
        /// Проверка связности сети
        /// </summary>
        /// <returns>true - если каждый узел сети может быть достижим из любого другого узла,
        /// используя выработки сети</returns>
        public bool IsFullyConnected()
        {
            // An empty net is treated as connected.
            if (_ribs.Count == 0)
            {
                return true;
            }

            Dictionary<Guid, RibBase> foundRibs = new Dictionary<Guid, RibBase>();
            Dictionary<Guid, RibBase> processedRibs = new Dictionary<Guid, RibBase>();

            // начальная выработка для обхода графа берется первая попавшаяся неатмосферная
            RibType firstRib = _ribs.Values.FirstOrDefault(r => !r.IsAtmosphere);

            // A net made only of atmosphere ribs is reported as not connected.
            if (firstRib == null)
            {
                return false;
            }

            processedRibs.Add(firstRib.Id, firstRib);

            // пока есть хоть одна необработанная выработка - продолжаем поиск в сети
            while (processedRibs.Count > 0)
            {
                RibBase editedRib = processedRibs.Values.First();
                processedRibs.Remove(editedRib.Id);
                if (!foundRibs.ContainsKey(editedRib.Id))
                {
                    foundRibs.Add(editedRib.Id, editedRib);
                }
                // Atmosphere ribs are counted when reached but never expanded, so they do not join
                // otherwise separate parts of the network.
                if (!editedRib.IsAtmosphere)
                {
                    List<RibBase> fromRibs = editedRib.FindFromNode().FindAdjacentRibs().ToList();

                    // добавляем в необработанные соседние выработки до которых можно добраться через начальный узел:
                    for (int i = 0; i < fromRibs.Count; i++)
                    {
                        RibBase item = fromRibs[i];
                        Guid ribId = item.Id;
                        if (ribId != editedRib.Id && !processedRibs.ContainsKey(ribId) && !foundRibs.ContainsKey(ribId))
                            processedRibs.Add(ribId, item);
                    }

                    List<RibBase> toRibs = editedRib.FindToNode().FindAdjacentRibs().ToList();

                    // добавляем в необработанные соседние выработки до которых можно добраться через конечный узел:
                    for (int i = 0; i < toRibs.Count; i++)
                    {
                        RibBase item = toRibs[i];
                        Guid ribId = item.Id;
                        if (ribId != editedRib.Id && !processedRibs.ContainsKey(ribId) && !foundRibs.ContainsKey(ribId))
                            processedRibs.Add(ribId, item);
                    }
                }
            }

            // если перечень пройденных выработок совпадает с полным перечнем
            // выработок для сети - сеть считается неразрывной
            return foundRibs.Count == _ribs.Count;
        }

        /// <summary>
        /// Найти все отдельные, несвязанные подсети в сети
        /// </summary>
        /// <returns>перечень сетей: каждый элемент перечня - раздельная связанная сеть
        /// (как правило - один для нормальной сети) </returns>
        public IEnumerable<Net<RibType, NodeType>> FullyConnectedSubnets()
        {
            List<Net<RibType, NodeType>> subnets = new List<Net<RibType, NodeType>>();
            if (_ribs.Count == 0)
            {
                return subnets;
            }

            Dictionary<Guid, RibBase> foundRibs = new Dictionary<Guid, RibBase>();
            Dictionary<Guid, RibBase> processedRibs = new Dictionary<Guid, RibBase>();

            // пока есть хоть одна необработанная выработка - продолжаем поиск в сети
            while (foundRibs.Count != _ribs.Count)
            {
                // начальная выработка для обхода графа берется первая попавшаяся неатмосферная и необработанная:
                RibType lastRib = _ribs.Values.FirstOrDefault(r => !foundRibs.ContainsKey(r.Id) && !r.IsAtmosphere);

                if (lastRib == null)
                {
                    // Only atmosphere ribs remain unfound; they form no subnet of their own, so
                    // the outer loop stops here.
                    break;
                }

                Net<RibType, NodeType> subnet = new Net<RibType, NodeType>();
                subnets.Add(subnet);

                processedRibs.Clear();
                processedRibs.Add(lastRib.Id, lastRib);

                while (processedRibs.Count > 0)
                {
                    RibBase editedRib = processedRibs.Values.First();
                    NodeBase editedFromNode = editedRib.FindFromNode();
                    NodeBase editedToNode = editedRib.FindToNode();

                    // Копируем информацию из выработки в подсеть:
                    RibBase copiedRib = subnet.AddRib(editedRib.Id, editedRib.FromNodeId, editedRib.ToNodeId);
                    // Node copying only sets Id; the subnet's nodes already carry the same ids
                    // from AddRib.
                    editedRib.CopyTo(copiedRib);
                    editedFromNode.CopyTo(copiedRib.FindFromNode());
                    editedToNode.CopyTo(copiedRib.FindToNode());

                    processedRibs.Remove(editedRib.Id);
                    if (!foundRibs.ContainsKey(editedRib.Id))
                    {
                        foundRibs.Add(editedRib.Id, editedRib);
                    }
                    if (!editedRib.IsAtmosphere)
                    {
                        List<RibBase> fromRibs = editedRib.FindFromNode().FindAdjacentRibs().ToList();

                        // добавляем в необработанные соседние выработки до которых можно добраться через начальный узел:
                        for (int i = 0; i < fromRibs.Count; i++)
                        {
                            RibBase item = fromRibs[i];
                            Guid ribId = item.Id;
                            if (ribId != editedRib.Id && !processedRibs.ContainsKey(ribId) && !foundRibs.ContainsKey(ribId))
                                processedRibs.Add(ribId, item);
                        }

                        List<RibBase> toRibs = editedRib.FindToNode().FindAdjacentRibs().ToList();

                        // добавляем в необработанные соседние выработки до которых можно добраться через конечный узел:
                        for (int i = 0; i < toRibs.Count; i++)
                        {
                            RibBase item = toRibs[i];
                            Guid ribId = item.Id;
                            if (ribId != editedRib.Id && !processedRibs.ContainsKey(ribId) && !foundRibs.ContainsKey(ribId))
                                processedRibs.Add(ribId, item);
                        }
                    }
                }
            }

            return subnets;
        }

        #endregion
    }
}
