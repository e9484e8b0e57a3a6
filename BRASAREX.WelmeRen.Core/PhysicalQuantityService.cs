/*
 * Keeps registries of systems of units, physical quantities and their units, all gathered from the
 * IoC container, and tracks which unit each quantity is currently shown in, along with per-unit
 * formatting overrides. Refresh fills the registries and then picks a unit for every quantity from
 * the system that matches the UI culture. Until it runs, lookups return null and writing saves
 * nothing. The chosen units and formattings are saved as a data document of formatting entries.
 * Reading that document re-applies each unit choice and formatting, then raises a shell event. One
 * lazily created instance is exposed through Default.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Globalization;

namespace BRASAREX.WelmeRen.Core
{
    public class PhysicalQuantityService : DataDocumentService, IPhysicalQuantityService
    {
        private readonly Dictionary<Guid, ISystemOfUnits> _systemsOfUnits = new Dictionary<Guid, ISystemOfUnits>();
        private readonly Dictionary<Guid, IPhysicalQuantity> _quantities = new Dictionary<Guid, IPhysicalQuantity>();
        private readonly Dictionary<Guid, IPhysicalQuantityUnit> _units = new Dictionary<Guid, IPhysicalQuantityUnit>();

        /// <summary>
        /// Every entry here points at a unit whose QuantityId is the key, because both
        /// SetQuantityUnit and SetQuantityUnits enforce that match.
        /// </summary>
        private readonly Dictionary<Guid, Guid> _quantityUnits = new Dictionary<Guid, Guid>(); //quantityId->unitId

        /// <summary>
        /// Keyed by unit Id rather than quantity Id, so an override stays with its unit when the
        /// quantity switches to another unit and back.
        /// </summary>
        private readonly Dictionary<Guid, PhysicalQuantityUnitFormatting> _unitFormattings = new Dictionary<Guid, PhysicalQuantityUnitFormatting>(); //unitId->formatting

        public static readonly Guid UnitChangedEventId = new Guid("8f2dc4af-8c5b-4e6c-b51c-64187258738e");

        public const string XmlTag = "units";

        private static PhysicalQuantityService _default;
        /// <summary>
        /// The constructor is private, so this is the only way to obtain an instance.
        /// </summary>
        public static PhysicalQuantityService Default => _default ?? (_default = new PhysicalQuantityService());

        private PhysicalQuantityService()
        { }

        public IEnumerable<ISystemOfUnits> SystemsOfUnits => _systemsOfUnits.Values;

        public IEnumerable<IPhysicalQuantity> Quantities => _quantities.Values;

        public IEnumerable<IPhysicalQuantityUnit> Units => _units.Values;


        public IPhysicalQuantity Quantity(Guid quantityId)
        {
            if (_quantities.ContainsKey(quantityId))
                return _quantities[quantityId];

            return null;
        }

        public IPhysicalQuantityUnit Unit(Guid unitId)
        {
            if (_units.ContainsKey(unitId))
                return _units[unitId];

            return null;
        }

        public IPhysicalQuantityUnit QuantityUnit(Guid quantityId)
        {
            if (_quantityUnits.ContainsKey(quantityId))
            {
                var unitId = _quantityUnits[quantityId];
                return Unit(unitId);
            }

            return null;
        }

        /// <summary>
        /// Returns false and changes nothing when either Id is unknown or the unit belongs to a
        /// different quantity.
        /// </summary>
        public bool SetQuantityUnit(Guid quantityId, Guid unitId)
        {
            if (!_quantities.ContainsKey(quantityId))
                return false;
            
            if (!_units.ContainsKey(unitId))
			    return false;

            if (_units[unitId].QuantityId != quantityId )
                return false;


            if (_quantityUnits.ContainsKey(quantityId))
                _quantityUnits[quantityId] = unitId;
            else
                _quantityUnits.Add(quantityId, unitId);

            return true;
        }

        /// <summary>
        /// Resolves the quantity's current unit, then that unit's override, then the unit's default
        /// formatting. The result is null only when the quantity has no current unit.
        /// </summary>
        public PhysicalQuantityUnitFormatting QuantityFormatting(Guid quantityId)
        {
            var unit = QuantityUnit(quantityId);

            if (unit == null)
                return null;

            if (_unitFormattings.ContainsKey(unit.Id))
                return _unitFormattings[unit.Id];

            return unit.DefaultFormatting;
        }

        /// <summary>
        /// The override is stored against the quantity's current unit, so selecting another unit
        /// later brings back that unit's own formatting.
        /// </summary>
        public bool SetQuantityFormatting(Guid quantityId, PhysicalQuantityUnitFormatting formatting)
        {
            if (formatting == null)
                throw new ArgumentNullException(nameof(formatting));

            var unit = QuantityUnit(quantityId);

            if (unit == null)
                return false;

            if (_unitFormattings.ContainsKey(unit.Id))
                _unitFormattings[unit.Id] = formatting;
            else
                _unitFormattings.Add(unit.Id, formatting);

            return true;
        }

        /// <summary>
        /// The order matters: unit selection reads the quantities and units filled by the earlier
        /// steps, and PopulateQuantities also clears the current unit choices. Formatting overrides
        /// are not cleared here.
        /// </summary>
        public void Refresh()
        {
            PopulateSystemsOfUnits();

            PopulateQuantities();

            PopulateUnits();

            SettingQuantityDefaultUnits();
        }

        private void PopulateSystemsOfUnits()
        {
            _systemsOfUnits.Clear();
            IoC.Default.GetAll<ISystemOfUnits>().ToList().ForEach(system =>
            {
                // When Ids are duplicated, the first registered instance is kept and later ones
                // are ignored.
                if (!_systemsOfUnits.ContainsKey(system.Id))
                    _systemsOfUnits.Add(system.Id, system);
            });
        }

        private void PopulateQuantities()
        {
            _quantities.Clear();
            _quantityUnits.Clear();
            IoC.Default.GetAll<IPhysicalQuantity>().ToList().ForEach(quantity =>
            {
                if (!_quantities.ContainsKey(quantity.Id))
                    _quantities.Add(quantity.Id, quantity);
            });
        }

        private void PopulateUnits()
        {
            _units.Clear();
            IoC.Default.GetAll<IPhysicalQuantityUnit>().ToList().ForEach(unit =>
            {
                if (!_units.ContainsKey(unit.Id))
                    _units.Add(unit.Id, unit);
            });
        }

        /// <summary>
        /// The first system whose PreferredUICulture contains the culture name (for example
        /// "de-DE") is preferred. Otherwise the first system marked IsDefault is used, then the
        /// first registered one. The result is null only when no system is registered.
        /// </summary>
        internal ISystemOfUnits DefaultSystemOfUnits(string currentUICulture = null)
        {
            currentUICulture = currentUICulture ?? CultureInfo.CurrentUICulture.Name;

            var systemOfUnits = SystemsOfUnits.FirstOrDefault(s => s.PreferredUICulture.Contains(currentUICulture));
            if (systemOfUnits != null)
                return systemOfUnits;

            var defaultSystemOfUnits = SystemsOfUnits.FirstOrDefault(s => s.IsDefault);
            return defaultSystemOfUnits ?? SystemsOfUnits.FirstOrDefault();
        }

        internal void SettingQuantityDefaultUnits()
        {
            var systemOfUnits = DefaultSystemOfUnits();
            // With no systems registered, the quantities keep the empty choice left by
            // PopulateQuantities.
            if (systemOfUnits == null)
                return;

            SetQuantityUnits(systemOfUnits);
        }

        private void SetQuantityUnits(ISystemOfUnits systemOfUnits)
        {
            _quantityUnits.Clear();
            var units = Units.ToList();

            Quantities.ToList().ForEach(quantity =>
            {
                // The unit with the highest PriorityIndex among the quantity's units in this
                // system wins. If the system has none, the highest-priority unit from any system
                // is used. Example: unit A (priority 1, in S) and unit B (priority 5, not in S)
                // gives A for system S.
                var unit = units.Where(u => u.QuantityId == quantity.Id && u.SystemOfUnitsIds.Contains(systemOfUnits.Id))
                            .OrderByDescending(u => u.PriorityIndex).FirstOrDefault();
                if (unit == null)
                {
                    unit = units.Where(u => u.QuantityId == quantity.Id).OrderByDescending(u => u.PriorityIndex).FirstOrDefault();
                }

                // A quantity with no units gets no entry, so QuantityUnit returns null for it.
                if (unit == null)
                    return;

                if (_quantityUnits.ContainsKey(quantity.Id))
                    _quantityUnits[quantity.Id] = unit.Id;
                else
                    _quantityUnits.Add(quantity.Id, unit.Id);
            });
        }

        /// <summary>
        /// An unknown Id returns false and leaves the current choices untouched.
        /// </summary>
        public bool SetQuantityUnits(Guid systemOfUnitsId)
        {
            var systemOfUnits = SystemsOfUnits.FirstOrDefault(s => s.Id == systemOfUnitsId);
            if (systemOfUnits == null)
                return false;

            SetQuantityUnits(systemOfUnits);
            return true;
        }


        /// <summary>
        /// Finds the systems shared by all current units. It starts from every system and drops
        /// those not listed by each chosen unit. Example: units in {S1, S2} and {S2} leave S2. The
        /// result is null when no system covers them all. Quantities without a unit are ignored.
        /// </summary>
        public ISystemOfUnits CurrentSystemOfUnits()
        {
            var systemsOfUnits = new List<ISystemOfUnits>(SystemsOfUnits);

            var quantities = Quantities.ToList();

            for (var i = 0; i < quantities.Count; i++)
            {
                var quantity = quantities[i];
                var unit = QuantityUnit(quantity.Id);
                if (unit != null)
                {
                    var systemsToRemove = new List<ISystemOfUnits>();

                    for (var j = 0; j < systemsOfUnits.Count; j++)
                    {
                        var system = systemsOfUnits[j];
                        if (!unit.SystemOfUnitsIds.Contains(system.Id))
                            systemsToRemove.Add(system);
                    }

                    systemsToRemove.ForEach(system => { systemsOfUnits.Remove(system); });

                    // Once nothing is left, later quantities cannot change the outcome.
                    if (systemsOfUnits.Count == 0)
                        break;
                }
            }

            return systemsOfUnits.FirstOrDefault();
        }

        public void RestoreDefaultFormatting()
        {
            // The keys are copied first so that assigning values inside the loop does not disturb
            // the enumeration. Entries are reset to the default formatting, not removed.
            foreach (var unitId in _unitFormattings.Keys.ToList())
            {
                var unit = Unit(unitId);
                if (unit != null)
                    _unitFormattings[unitId] = unit.DefaultFormatting;
            }
        }


        #region Overrides of DataDocumentService

        public override string DocumentName => @"Units.DataDocument";

        protected override bool UseCompression => false;

        public override void ClearAll()
        {
        }

        public override void ReadXml(XmlReader reader)
        {
            if (reader == null)
                throw (new ArgumentNullException(nameof(reader)));

            reader.ReadXmlTag(null, () =>
              {
                  // Entries whose unit is not registered are skipped, so reading before Refresh
                  // applies nothing.
                  while (reader.LocalName == "formatting")
                  {
                      var dto = new PhysicalQuantityUnitFormattingDto();
                      dto.ReadXml(reader);

                      if (_units.ContainsKey(dto.UnitId))
                      {
                          var unit = _units[dto.UnitId];

                          // The unit is selected first because SetQuantityFormatting stores the
                          // override against the quantity's current unit.
                          SetQuantityUnit(unit.QuantityId, dto.UnitId);

                          SetQuantityFormatting(unit.QuantityId, dto.Formatting);
                      }
                }

            });

            // Raised after every read, even if no entry was applied; no event is raised when there
            // is no shell.
            var shell = IoC.Shell;
            shell?.RaiseShellEvent(UnitChangedEventId);
        }

        public override void WriteXml(XmlWriter writer)
        {
            if (writer == null)
                throw (new ArgumentNullException(nameof(writer)));

            writer.WriteXmlTag(XmlTag,
                               () =>
                               {
                                   // Writes one entry per quantity with a current unit, holding
                                   // the unit Id and the formatting that QuantityFormatting
                                   // resolves, so default formattings are saved as well as
                                   // overrides.
                                   _quantityUnits.ToList().ForEach(pair =>
                                   {
                                       var dto = new PhysicalQuantityUnitFormattingDto(pair.Value, QuantityFormatting(pair.Key));
                                       dto.WriteXml(writer);
                                   });

                               });
        }


        #endregion
    }
}
