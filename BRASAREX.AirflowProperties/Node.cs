using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Узел (рёбра - выработки в сетевой модели).
    /// </summary>
    /// <typeparam name="RibType"></typeparam>
    public class Node<RibType> : NodeBase
        where RibType : RibBase
    {
        #region Внутренние поля

        /// <summary>
        /// Выработки, выходящие из данного узла.
        /// </summary>
        private readonly Dictionary<Guid, RibType> _outputRibs = new Dictionary<Guid, RibType>();

        /// <summary>
        /// Выработки, входящие в данный узел.
        /// </summary>
        private readonly Dictionary<Guid, RibType> _inputRibs = new Dictionary<Guid, RibType>();

        #endregion

        #region Кэшируемый массив выработок

        /// <summary>
        /// Кешированный массив выходящих выработок.
        /// </summary>
        private RibType[] _outputRibsArray;

        /// <summary>
        /// Поле, где можно хранить необходимые данные.
        /// </summary>
        public object Tag;

        /// <summary>
        /// Кешированный массив входящих выработок.
        /// </summary>
        private RibType[] _inputRibsArray;

        /// <summary>
        /// Кэшированный массив смежных выработок (данного узла).
        /// </summary>
        private RibType[] _adjacentRibsArray;

        #endregion

        /// <summary>
        /// Скопировать информацию об этом узле в другой узел.
        /// </summary>
        /// <param name="nodeCopy">Узел-приемник копируемой информации.</param>
        public override void CopyTo(NodeBase nodeCopy)
        {
            // Only the id is copied; per-node data such as Tag is not carried over.
            if (nodeCopy == null)
            {
                throw new ArgumentNullException("nodeCopy");
            }
            nodeCopy.Id = Id;
        }

        #region Методы поиска смежных выработок и операции над ними

        /// <summary>
        /// Смежные выработки данного узла.
        /// </summary>
        public RibType[] AdjacentRibs
        {
            get
            {
                if (_adjacentRibsArray == null)
                {
                    // Inputs come first, then outputs; the order matters to callers that take the
                    // first matching rib.
                    RibType[] inputs = InputRibs;
                    RibType[] outputs = OutputRibs;

                    // Rebuilt only after an add or remove cleared the cache. Callers receive the
                    // cached array itself, so writing into it would corrupt the node's view until
                    // the next change.
                    _adjacentRibsArray = new RibType[inputs.Length + outputs.Length];

                    inputs.CopyTo(_adjacentRibsArray, 0);
                    outputs.CopyTo(_adjacentRibsArray, inputs.Length);
                }
                return _adjacentRibsArray;
            }
        }

        /// <summary>
        /// Массив смежных выработок данного узла.
        /// </summary>
        /// <returns>Массив смежных выработок (список входящих и выходящих)</returns>
        public override RibBase[] FindAdjacentRibs()
        {
            return AdjacentRibs;
        }

        /// <summary>
        /// Массив выходящих выработок данного узла.
        /// </summary>
        /// <returns></returns>
        public override RibBase[] FindOutputRibs()
        {
            return OutputRibs;
        }

        /// <summary>
        /// Массив входящих выработок данного узла.
        /// </summary>
        /// <returns></returns>
        public override RibBase[] FindInputRibs()
        {
            return InputRibs;
        }

        #endregion

        #region Методы управления содержимым узла

        /// <summary>
        /// Выработки, смежные с данным узлом, направленные от данного узла.
        /// </summary>
        public RibType[] OutputRibs
        {
            get
            {
                if (_outputRibsArray == null)
                {
                    _outputRibsArray = _outputRibs.Values.ToArray();
                }
                return _outputRibsArray;
            }
        }

        /// <summary>
        /// Выработки, смежные с данным узлом, направленные в данный узел.
        /// </summary>
        public RibType[] InputRibs
        {
            get
            {
                if (_inputRibsArray == null)
                {
                    _inputRibsArray = _inputRibs.Values.ToArray();
                }
                return _inputRibsArray;
            }
        }

        /// <summary>
        /// Добавить в узле выработку, выходящую из данного узла.
        /// </summary>
        internal override void AddOutputRib(RibBase outputRib)
        {
            if (outputRib == null)
            {
                throw new ArgumentNullException("outputRib");
            }
            if (!_outputRibs.ContainsKey(outputRib.Id))
            {
                // Adding an existing id is a no-op and keeps the caches.
                _outputRibs.Add(outputRib.Id, (RibType)outputRib);
                _outputRibsArray = null;
                _adjacentRibsArray = null;
            }
        }

        /// <summary>
        /// Удалить из узла выработку, выходящую из данного узла.
        /// </summary>
        internal override void RemoveOutputRib(RibBase outputRib)
        {
            if (outputRib == null)
            {
                throw new ArgumentNullException("outputRib");
            }
            if (_outputRibs.ContainsKey(outputRib.Id))
            {
                _outputRibs.Remove(outputRib.Id);
                _outputRibsArray = null;
                _adjacentRibsArray = null;
            }
        }

        /// <summary>
        /// Добавить входящую выработку в данный узел.
        /// </summary>
        internal override void AddInputRib(RibBase inputRib)
        {
            if (inputRib == null)
            {
                throw new ArgumentNullException("inputRib");
            }
            if (!_inputRibs.ContainsKey(inputRib.Id))
            {
                _inputRibs.Add(inputRib.Id, (RibType)inputRib);
                _inputRibsArray = null;
                _adjacentRibsArray = null;
            }
        }

        /// <summary>
        /// Удалить из узла входящую выработку.
        /// </summary>
        internal override void RemoveInputRib(RibBase inputRib)
        {
            if (inputRib == null)
            {
                throw new ArgumentNullException("inputRib");
            }
            if (_inputRibs.ContainsKey(inputRib.Id))
            {
                _inputRibs.Remove(inputRib.Id);
                _inputRibsArray = null;
                _adjacentRibsArray = null;
            }
        }

        #endregion

        public override string ToString()
        {
            // Only the first byte of the Guid is shown, so different nodes can print the same
            // text.
            return Id.ToByteArray()[0].ToString();
        }
    }
}
