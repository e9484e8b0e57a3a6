using System;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Выработка с определёнными узлами
    /// </summary>
    /// <typeparam name="NodeType">Тип узлов, используемый для данной выработки.</typeparam>
    public class Rib<NodeType> : RibBase where NodeType : NodeBase
    {
        /// <summary>
        /// Ссылка на начальный узел данной выработки
        /// </summary>
        public NodeType FromNode { get; internal set; }

        /// <summary>
        /// Ссылка на конечный узел данной выработки
        /// </summary>
        public NodeType ToNode { get; internal set; }

        /// <summary>
        /// Скопировать информацию об этой выработке в другую выработку.
        /// </summary>
        /// <param name="ribCopy">Выработка-приемник копируемой информации.</param>
        /// <remarks>ОБРАТИТЕ ВНИМАНИЕ: копирование будет произведено только
        /// относительно тех свойств и полей, которые определены в данном классе.</remarks>
        public override void CopyTo(RibBase ribCopy)
        {
            if (ribCopy == null)
            {
                throw new ArgumentNullException("ribCopy");
            }

            ribCopy.Id = Id;
            ribCopy.IsAtmosphere = IsAtmosphere;
            // The end ids are taken from the node objects, not from the FromNodeId fields, so
            // FromNode and ToNode must be set first or this throws.
            ribCopy.FromNodeId = FromNode.Id;
            ribCopy.ToNodeId = ToNode.Id;
        }

        public override void SetFromNode(NodeBase fromNode)
        {
            // The cast throws if a node of another type is passed, so only nodes of NodeType can
            // be attached.
            FromNode = (NodeType)fromNode;
        }

        public override NodeBase FindFromNode()
        {
            return FromNode;
        }

        public override void SetToNode(NodeBase toNode)
        {
            ToNode = (NodeType)toNode;
        }

        public override NodeBase FindToNode()
        {
            return ToNode;
        }
    }
}
