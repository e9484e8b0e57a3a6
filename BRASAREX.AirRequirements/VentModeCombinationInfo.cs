/*
 * Holds, for one combination of ventilation modes, the vent mode and air flow chosen for each mine
 * section and the air flow for each fan. Each entry is kept once per Id, and flows are stored as
 * absolute values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class VentModeCombinationInfo
    {
        /// <summary>
        /// Finds the entry by section Id rather than by reference, and returns null when there is
        /// none.
        /// </summary>
        public Tuple<VentMode, double> SectionVentModeQ(Guid sectionId)
        {
            var item = _sectionVentModeQs.FirstOrDefault(t => t.Item1.Id == sectionId);
            if (item == null)
                return null;

            return Tuple.Create(item.Item2, item.Item3);
        }

        public IEnumerable<VentMode> VentModes => _sectionVentModeQs.Select(t => t.Item2);

        public IEnumerable<MineSection> Sections => _sectionVentModeQs.Select(t => t.Item1);

        private List<Tuple<MineSection, VentMode, double>> _sectionVentModeQs = new List<Tuple<MineSection, VentMode, double>>();

        internal void AddSectionVentMode(MineSection section, VentMode ventMode, double airQ)
        {
            if (section == null)
                throw new ArgumentNullException(nameof(section));

            if (ventMode == null)
                throw new ArgumentNullException(nameof(ventMode));

            // A flow of -12.5 is stored as 12.5.
            airQ = Math.Abs(airQ);


            // Re-adding a section replaces its entry and moves it to the end, so VentModes and
            // Sections follow the order of the latest updates.
            if (SectionVentModeQ(section.Id) != null)
            {
                _sectionVentModeQs.RemoveAll(tuple => tuple.Item1.Id == section.Id);
            }

            _sectionVentModeQs.Add(Tuple.Create(section, ventMode, airQ));
        }

        internal void AddFanQ(IRibItem fan, double airQ)
        {
            if (fan == null)
                throw new ArgumentNullException(nameof(fan));

            airQ = Math.Abs(airQ);

            if (FanQ(fan.Id) != null)
            {
                _fanQs.RemoveAll(t => t.Item1.Id == fan.Id);
            }

            _fanQs.Add(Tuple.Create(fan, airQ));
        }

        public IEnumerable<IRibItem> Fans => _fanQs.Select(t => t.Item1);

        /// <summary>
        /// Returns null for a fan with no recorded flow, which AddFanQ uses to decide whether to
        /// replace an entry.
        /// </summary>
        public double? FanQ(Guid fanId)
        {
            var item = _fanQs.FirstOrDefault(t => t.Item1.Id == fanId);
            if (item == null)
                return null;

            return item.Item2;
        }

        public MineSection DifficultToVentilateSection { get; set; }

        private List<Tuple<IRibItem, double>> _fanQs = new List<Tuple<IRibItem, double>>();
    }
}
