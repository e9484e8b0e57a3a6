/*
 * Detaches a rib item with item code 20 from every mine section that lists it as an in-station or
 * out-station, and records each removed link so that Restore can add it back. Delete stores the
 * station and the section and direction pairs it removed. Restore then re-adds the station id to
 * the same sections in the same order. One handler instance holds the state of one deletion, and
 * CreateNew returns a fresh instance with empty state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
    class StationDeleteHandler : IVisualObjectDeleteHandler
    {
        public const int StationCode = 20;

        private IRibItem _station;
        /// <summary>
        /// Each entry records a section and whether the station was taken from its in-list or
        /// out-list. A section that lists the station both ways gets two entries.
        /// </summary>
        private List<Tuple<MineSection, AirflowTypes>> _deleteLinks = new List<Tuple<MineSection, AirflowTypes>>();

        public bool IsForInnerSelection => false;

        public double Priority => 1.0;

        /// <summary>
        /// Является ли объект пригодным для удаления
        /// </summary>
        public bool IsApplicable(IVisualObject visualObject)
        {
            var ribItem = visualObject as IRibItem;
            var itemCode = ribItem?.ItemCode;
            // A non-rib object gives a null code, which never equals 20, so the object is
            // rejected.
            return itemCode == StationCode;
        }

        /// <summary>
        /// Удалить
        /// </summary>
        /// <returns>Признак того, что удалили</returns>
        public bool Delete(IVisualObject visualObject)
        {
            _station = visualObject as IRibItem;
            if (_station == null)
                return false;

            // Clearing first means Restore only undoes the links removed by the latest Delete.
            _deleteLinks.Clear();

            // ToList takes a snapshot of the sections before any of them are changed inside the
            // loop.
            var sections = IoC.MineSections.Sections.ToList();
            for (int i=0; i<sections.Count; i++)
            {
                var section = sections[i];
                if (section.InStations().Contains(_station))
                {
                    _deleteLinks.Add(Tuple.Create(section, AirflowTypes.Input));
                    section.RemoveInStation(_station.Id);
                }
                if (section.OutStations().Contains(_station))
                {
                    _deleteLinks.Add(Tuple.Create(section, AirflowTypes.Output));
                    section.RemoveOutStation(_station.Id);
                }
            }

            // Returns true even when no section referenced the station.
            return true;
        }

        public IVisualObjectDeleteHandler CreateNew() => new StationDeleteHandler();

        /// <summary>
        /// Uses the _station set by the last Delete. Before any Delete the list is empty, so the
        /// loop does nothing.
        /// </summary>
        public void Restore()
        {
            for (int i=0; i<_deleteLinks.Count; i++)
            {
                var section = _deleteLinks[i].Item1;
                if (_deleteLinks[i].Item2 == AirflowTypes.Input)
                {
                    section.AddInStation(_station.Id);
                }
                else
                {
                    section.AddOutStation(_station.Id);
                }
            }
        }
    }
}
