namespace BRASAREX.IndustrialControlSystem
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Обработчик удаления вентиляционных дверей.
    /// </summary>
    class VentDoorDeleteHandler : IVisualObjectDeleteHandler
    {
        /// <summary>
        /// Воздействия главных вентиляторов на удаляемую дверь.
        /// </summary>
        private List<Tuple<Guid, double>> _weights = new List<Tuple<Guid, double>>();

        /// <summary>
        /// Связи других вентиляционных дверей с удаляемой дверью.
        /// </summary>
        private List<Tuple<Guid, DoorConnections>> _doorConnections = new List<Tuple<Guid, DoorConnections>>();

        /// <summary>
        /// Идентификатор удаляемой двери.
        /// </summary>
        public Guid DoorId { get; private set; }

        /// <summary>
        /// Признак применимости обработчика к внутреннему выделению.
        /// </summary>
        public bool IsForInnerSelection
        {
            get { return false; }
        }

        /// <summary>
        /// Приоритет обработчика при нескольких обработчиках, принадлежащих одной категории.
        /// </summary>
        public double Priority
        {
            get { return 1; }
        }

        /// <summary>
        /// Данный обработчик может удалить только вентиляционные двери.
        /// </summary>
        /// <param name="visualObject">Визуальный объект.</param>
        public bool IsApplicable(IVisualObject visualObject)
        {
            var ribItem = visualObject as IRibItem;
            // Only rib items whose template has the automatic-door property enabled are handled.
            return ribItem != null && ribItem.Template?.HasPropertyEnabled(RibItemTemplateBase.IsAutomaticDoorProperty) == true;
        }

        /// <summary>
        /// Удалить объект.
        /// </summary>
        /// <param name="visualObject">Визуальный объект.</param>
        public bool Delete(IVisualObject visualObject)
        {
            var door = visualObject as IRibItem;
            if (door == null)
                return false;

            // The handler keeps only the most recent deletion, so Restore undoes only that one.
            _weights.Clear();
            DoorId = door.Id;
            var list = IcsModelingTask.MainFans();
            for (int i = 0; i < list.Count; i++)
            {
                var mf = list[i];

                // The weight is read before removal. A fan with no entry records the default 1, so
                // after Restore it ends up with an explicit stored entry of 1.
                double w = mf.MainFanImpact(door.Id);
                _weights.Add(Tuple.Create(mf.Id, w));

                RibItemProperties.RemoveMainFanImpact(mf, door.Id);
            }

            _doorConnections.Clear();
            // Only links held by other doors are recorded; the deleted door's own link list stays
            // on the item itself.
            List<IRibItem> doors = IcsModelingTask.AutomaticDoors().Where(d => d.Id != DoorId).ToList();
            for (int i = 0; i < doors.Count; i++)
            {
                var d = doors[i];

                DoorConnections? c = d.VentDoorConnection(DoorId);
                if (c.HasValue)
                {
                    RibItemProperties.RemoveVentDoorConnection(d, DoorId);

                    _doorConnections.Add(Tuple.Create(d.Id, c.Value));
                }
            }
            return true;
        }

        /// <summary>
        /// Выполняет восстановление удалённого объекта.
        /// </summary>
        public void Restore()
        {
            for (int i = 0; i < _weights.Count; i++)
            {
                Guid fanId = _weights[i].Item1;
                double weight = _weights[i].Item2;

                // A fan or door that no longer exists in the scene at restore time is skipped.
                var fan = IoC.Scene.RibItem(fanId);
                if (fan != null)
                    RibItemProperties.SetMainFanImpact(fan, DoorId, weight);
            }

            for (int i = 0; i < _doorConnections.Count; i++)
            {
                Guid id = _doorConnections[i].Item1;
                DoorConnections type = _doorConnections[i].Item2;

                var door = IoC.Scene.RibItem(id);
                if (door != null)
                    RibItemProperties.AddVentDoorConnection(door, DoorId, type);
            }
        }

        /// <summary>
        /// Создать новый экземпляр.
        /// </summary>
        public IVisualObjectDeleteHandler CreateNew()
        {
            // A fresh instance per deletion, since each instance holds the state needed for its
            // own Restore.
            return new VentDoorDeleteHandler();
        }
    }
}
