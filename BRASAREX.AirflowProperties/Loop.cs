using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Ветвь цикла
    /// </summary>
    /// <typeparam name="RibType"> Тип ветви</typeparam>
    public class DirectedRib<RibType> where RibType : RibBase
    {
        /// <summary>
        /// Ветвь
        /// </summary>
        public RibType Rib;
        /// <summary>
        ///  Направление движения по ветви при обходе цикла
        /// </summary>
        public Boolean Direction;
        /// <summary>
        /// Является ли ветвь замыкающей
        /// </summary>
        public Boolean IsChord;

        public override string ToString()
        {
            if (Rib != null)
            {
                return Rib.ToString();
            }
            return "";
        }
    }

    /// <summary>
    /// Цикл ветвей выработок
    /// </summary>
    /// <typeparam name="RibType"> Тип ветвей</typeparam>
    public class Loop<RibType> where RibType : RibBase
    {
        /// <summary>
        /// Ветви цикла
        /// </summary>
        public DirectedRib<RibType>[] RibArray;

        /// <summary>
        /// Словарь ветвей цикла где ключ - ID ветви, значение ветвь
        /// </summary>
        private Dictionary<Guid, DirectedRib<RibType>> _ribsDictionary = new Dictionary<Guid,  DirectedRib<RibType>>();
        public Loop()
        {
            Id = Guid.NewGuid();
        }

        /// <summary>
        /// ID цикла
        /// </summary>
        public Guid Id { get; set; }
        
        public override string ToString()
        {
            string result = string.Empty;
            foreach (DirectedRib<RibType> rib in RibArray)
            {
                result += string.Format("{0}: {1} ### ", rib.Direction, rib);
            }
            return result;
        }

        /// <summary>
        /// Замыкающая ветвь.
        /// </summary>
        public RibType ChordRib { get; private set; }

        /// <summary>
        /// Добавления ветви в массив цикла
        /// </summary>
        /// <param name="rib">Ветвь</param>
        /// <param name="isAlongLoop">Совпадает ли направление ветви с направлением обхода цикла</param>
        /// <param name="isChord">Является ли хордой. По умолчанию false.</param>
        internal void AddRib(RibType rib, bool isAlongLoop, bool isChord = false)
        {
            // A rib already in the loop is ignored, keeping the first direction and chord flag; a
            // repeated rib is never added twice and never becomes the chord later.
            if (rib == null) throw new ArgumentNullException(nameof(rib));
            if (!_ribsDictionary.ContainsKey(rib.Id))
            {
                _ribsDictionary.Add(rib.Id, new DirectedRib<RibType>() { Direction = isAlongLoop, Rib = rib, IsChord = isChord });
                if (isChord)
                {
                    ChordRib = rib;
                }
            }
        }

        /// <summary>
        /// Returns null for a rib not in the loop.
        /// </summary>
        public DirectedRib<RibType> Rib(Guid ribId)
        {
            return _ribsDictionary.ContainsKey(ribId) ? _ribsDictionary[ribId] : null;
        }

        /// <summary>
        /// Завершает процесс добавления ветви в цикл
        /// </summary>
        internal void FinishAddingRibs()
        {
            // RibArray stays null until this is called, so ToString throws before then; ribs added
            // afterwards do not appear in it.
            RibArray = _ribsDictionary.Values.ToArray();
        }
    }
}
