using System;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Абстрактная(!) выработка
    /// </summary>
    public abstract class RibBase
    {
        /// <summary>
        /// Идентификатор начального узла
        /// </summary>
        internal Guid FromNodeId;

        /// <summary>
        /// Идентификатор конечного узла
        /// </summary>
        internal Guid ToNodeId;

        /// <summary>
        /// Флаг присутствия данной выработки в атмосфере
        /// </summary>
        /// <remarks>В терминологии MineAirProperties2 - применяется к
        /// тем выработкам, которые в прежней реализации имели своим начальным или конечным
        /// узлом "СТ. АТМ."</remarks>
        public bool IsAtmosphere;

        /// <summary>
        /// Скопировать информацию об этой выработке в другую выработку.
        /// </summary>
        /// <param name="ribCopy">Выработка-приемник копируемой информации.</param>
        /// <remarks>ОБРАТИТЕ ВНИМАНИЕ: копирование будет произведено только
        /// относительно тех свойств и полей, которые определены в данном классе.</remarks>
        public abstract void CopyTo(RibBase ribCopy);

        /// <summary>
        /// Идентификатор выработки
        /// </summary>
        public Guid Id { get; internal set; }

        /// <summary>
        /// Net calls SetFromNode and SetToNode right after creating a rib; until then FindFromNode
        /// and FindToNode return null.
        /// </summary>
        public abstract void SetFromNode(NodeBase fromNode);

        public abstract NodeBase FindFromNode();

        public abstract void SetToNode(NodeBase toNode);

        /// <summary>
        /// Each rib's node references must match FromNodeId and ToNodeId; Net keeps them
        /// consistent.
        /// </summary>
        public abstract NodeBase FindToNode();

        /// <summary>
        /// Номер шага в алгоритме Дейкстры при поиске выработок остовного дерева.
        /// </summary>
        internal int StepNumber { get; set; }

        /// <summary>
        /// Флаг последней выработки в топологии графа.
        /// </summary>
        internal bool IsLast { get; set; }

        /// <summary>
        /// StepNumber and IsLast are scratch state for loop search; their values are only
        /// meaningful during MarkSpanningTreePath and CreateLoopFromMarkedPath.
        /// </summary>
        protected RibBase()
        {
        }
    }
}
