using System;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Базовый класс для узла.
    /// </summary>
    public abstract class NodeBase
    {
        /// <summary>
        /// Скопировать информацию об этом узле в другой узел.
        /// </summary>
        /// <param name="nodeCopy">Узел-приемник копируемой информации.</param>
        public abstract void CopyTo(NodeBase nodeCopy);

        #region Методы поиска смежных выработок

        /// <summary>
        /// Массив смежных выработок данного узла.
        /// </summary>
        /// <returns>Массив смежных выработок</returns>
        /// <remarks>
        /// Рассматриваются выработки, направленные как наружу узла, так и внутрь.<br/>
        /// </remarks>
        public abstract RibBase[] FindAdjacentRibs();

        /// <summary>
        /// Массив выходящих выработок данного узла.
        /// </summary>
        /// <returns>Массив смежных выработок, направленных наружу узла.</returns>
        public abstract RibBase[] FindOutputRibs();

        /// <summary>
        /// Массив входящих выработок данного узла.
        /// </summary>
        /// <returns>Массив смежных выработок, направленных внутрь узла.</returns>
        public abstract RibBase[] FindInputRibs();

        #endregion

        #region Методы управления содержимым

        /// <summary>
        /// Идентификатор узла.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Добавить в узле выработку, выходящую из данного узла.
        /// </summary>
        /// <param name="outputRib">Добавляемая смежная выработка, выходящая из данного узла.</param>
        internal abstract void AddOutputRib(RibBase outputRib);

        /// <summary>
        /// Удалить из узла выработку, выходящую из данного узла.
        /// </summary>
        /// <param name="outputRib">Удаляемая смежная выработка, выходящая из данного узла.</param>
        internal abstract void RemoveOutputRib(RibBase outputRib);

        /// <summary>
        /// Добавить входящую выработку в данный узел.
        /// </summary>
        /// <param name="inputRib">Добавляемая смежная выработка, входящая в данный узел.</param>
        internal abstract void AddInputRib(RibBase inputRib);

        /// <summary>
        /// Удалить из узла входящую выработку.
        /// </summary>
        /// <param name="inputRib">Удаляемая смежная выработка, входящая в данный узел.</param>
        internal abstract void RemoveInputRib(RibBase inputRib);

        /// <summary>
        /// Удалить из узла выработку (неважно какую - входящую или выходящую).
        /// </summary>
        /// <param name="adjacentRib">Удаляемая смежная выработка.</param>
        public void RemoveAdjacentRib(RibBase adjacentRib)
        {
            // Both removals are tried; each is a no-op when the rib is not in that list.
            RemoveOutputRib(adjacentRib);
            RemoveInputRib(adjacentRib);
        }
        #endregion
    }
}
