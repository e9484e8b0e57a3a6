/*
 * Stores and reads the air-requirement settings of a mine section as extension methods, keeping
 * each value in two places: as text in the section's CustomFields and as a typed object in the
 * section's indexer, which acts as a cache. Simple values go through PropertyValue, which returns
 * the cached object or parses the text, falls back to a default and caches the result, while
 * several getters read the text directly; every setter writes both forms, and many silently ignore
 * out-of-range values. Incoming air connections between sections form a graph whose additions are
 * checked for share totals, self or parent sources, duplicates and loops, and outgoing connections
 * are found by scanning all sections. Components come from a stored list and from painted ribs,
 * both filtered by suppressed consumer types. Polymorphic settings are stored as JSON with
 * embedded type names, which DeserializeSectionValue vets before creating objects, and the
 * ventilation mode is resolved through the parent chain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using BRASAREX.AirRequirements;
using BRASAREX.WelmeRen.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;

namespace BRASAREX.AirRequirements
{
    internal static class MineSectionProps
    {
        /// <summary>
        /// Each constant is a key used both in the section's CustomFields, which hold the text
        /// form, and in the section's indexer, which holds the parsed object. Renaming one leaves
        /// text stored under the old key unread.
        /// </summary>
        public const string AirConnectionsAttr = "AirQ.Connections";
        public const string VanillaComponentsAttr = "AirQ.VanillaComponents";
        public const string VariationFactorAttr = "AirQ.VariationK";
        public const string VariationFactorIsUserDefinedAttr = "AirQ.VariationKIsUserDefined";
        public const string RecirculationAttr = "AirQ.Recirculation";
        public const string RecirculationQAttr = "AirQ.RecirculationQ";
        public const string UserDefinedLeakageAttr = "AirQ.Leakage";
        public const string LeakageValue = "AirQ.LeakageValue";
        public const string LeakageType = "AirQ.LeakageType";
        public const string LeakageMainFanValue = "AirQ.LeakageMainFanValue";
        public const string LeakageMainFanType = "AirQ.LeakageMainFanType";
        public const string CoefficientUnevennessType = "AirQ.CoefficientUnevennessType";
        public const string CoefficientUnevennessValue = "AirQ.CoefficientUnevennessValue";
        public const string LeakageIsUserDefinedAttr = "AirQ.LeakageIsUserDefined";
        public const string VentModeIdAttr = "AirQ.VentModeId";
        public const string VentModeIsInheritedAttr = "AirQ.VentModeIsInherited";
        public const string UserDefinedMinQAttr = "Air.MinQ";
        public const string MinQIsUserDefinedAttr = "Air.MinQIsUserDefined";
        public const string MineSectionTypeAttr = "Air.MineSectionType";
        public const string SafetyFactorType = "Air.SafetyFactorType";
        public const string SafetyFactorValue = "Air.SafetyFactorValue";
        public const string FanTemplateIdAttr = "Air.FanTemplateId";
        public const string FanCurveIdAttr = "Air.FanCurveId";
        public const string FanSpeedAttr = "Air.FanSpeed";
        public const string FanCountAttr = "Air.FanCount";
        public const string FanLeakageKAttr = "Air.FanLeakageK";
        public const string HasResistanceAttr = "Air.HasResistance";
        public const string ResistanceAttr = "Air.Resistance";
        public const string SectionVentilationCircuitValue = "AirQ.SectionVentilationCircuit";
        public const string SectionMethodOfPreparationValue = "AirQ.SectionMethodOfPreparation";
        public const string SectionRecirculationTypeValue = "AirQ.SectionRecirculationType";
        public const string SectionProcessingOrderValue = "AirQ.SectionProcessingOrder";
        public const string MainFanCoefficientIrregularityValue = "AirQ.SectionMainFanCoefficientIrregularity";
        public const string MainFanTrunkTypeValue = "AirQ.SectionMainFanTrunkType";


        /// <summary>
        /// Reads through PropertyValue, so only the exact text "True" gives true. An absent field
        /// gives false, and the result is cached in the indexer.
        /// </summary>
        public static bool HasResistance(this MineSection section)
        {
            return section.PropertyValue(HasResistanceAttr, str => str == "True", false);
        }

        /// <summary>
        /// Writes both the text form and the cached bool, so later reads hit the cache and a reload
        /// from text gives the same value.
        /// </summary>
        public static void SetHasResistance(this MineSection section, bool hasResistance)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            section.CustomFields[HasResistanceAttr] = hasResistance ? "True" : "False";
            section[HasResistanceAttr] = hasResistance;
        }

        /// <summary>
        /// The default is 0.01 when no text is stored. The text is parsed with the invariant
        /// culture, matching how SetResistance writes it.
        /// </summary>
        public static double Resistance(this MineSection section)
        {
            return section.PropertyValue(ResistanceAttr,
                str => double.Parse(str, CultureInfo.InvariantCulture), 0.01);
        }

        /// <summary>
        /// Zero and negative resistances are dropped without error and the previous value stays, so
        /// any value written by this setter is positive, like the default.
        /// </summary>
        public static void SetResistance(this MineSection section, double resistance)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            if (resistance <= 0)
            {
                return;
            }
            section.CustomFields[ResistanceAttr] = resistance.ToString(CultureInfo.InvariantCulture);
            section[ResistanceAttr] = resistance;
        }

        /// <summary>
        /// The text form is entries joined by '#', each being "sourceGuid;typeCode;share". For
        /// example, an entry with code 1 and share 0.25 becomes a UsedAsFresh connection carrying a
        /// quarter of the air. Codes other than "0" and "1" read as Fresh, entries without exactly
        /// three parts are skipped, and a malformed Guid or share makes Guid.Parse or double.Parse
        /// throw. TargetSectionId is filled with this section's id because the text stores only the
        /// source.
        /// </summary>
        public static IEnumerable<AirConnection> InAirConnections(this MineSection section)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            // Once parsed, the cached list object itself is returned. Callers in this class copy
            // it with ToList before changing it, and SetInAirConnections replaces the list rather
            // than editing it.
            if (section[AirConnectionsAttr] != null)
            {
                return (List<AirConnection>)section[AirConnectionsAttr];
            }
            var result = new List<AirConnection>();
            string connections = section.CustomFields[AirConnectionsAttr];
            if (!string.IsNullOrEmpty(connections))
            {
                foreach (string connection in connections.Split('#'))
                {
                    string[] partsOfConnection = connection.Split(';');
                    if (partsOfConnection.Length == 3)
                    {
                        var sourceId = Guid.Parse(partsOfConnection[0]);
                        var airType = AirTypes.Fresh;
                        switch (partsOfConnection[1])
                        {
                            case "0":
                                airType = AirTypes.Fresh;
                                break;
                            case "1":
                                airType = AirTypes.UsedAsFresh;
                                break;
                        }
                        // The share is parsed with the invariant culture, matching the invariant
                        // text written by SetInAirConnections, so "0.25" reads the same under any
                        // current culture.
                        double share = double.Parse(partsOfConnection[2], CultureInfo.InvariantCulture);
                        result.Add(new AirConnection { SourceSectionId = sourceId, TargetSectionId = section.Id, AirType = airType, QShare = share });
                    }
                }
            }
            // An empty list is cached as well, so a section with no connections is parsed only
            // once.
            section[AirConnectionsAttr] = result;
            return result;
        }

        /// <summary>
        /// Writes the inverse of InAirConnections: the Guid in its default text form, the AirType
        /// as its integer code and the share in invariant culture. The given list becomes the
        /// cache, so editing it afterwards changes the cache but not the stored text.
        /// </summary>
        private static void SetInAirConnections(this MineSection section, List<AirConnection> connections)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            if (connections == null)
            {
                throw new ArgumentNullException("connections");
            }
            var builder = new StringBuilder();
            foreach (AirConnection connection in connections)
            {
                if (builder.Length > 0)
                {
                    builder.Append("#");
                }
                builder.Append(connection.SourceSectionId);
                builder.Append(";");
                builder.Append((int) connection.AirType);
                builder.Append(";");
                builder.Append(connection.QShare.ToString(CultureInfo.InvariantCulture));
            }
            section.CustomFields[AirConnectionsAttr] = builder.ToString();
            section[AirConnectionsAttr] = connections;
        }

        /// <summary>
        /// Walks upstream breadth-first from the connection's source, following each section's
        /// incoming connections and its parent. It returns the ids of every section reached,
        /// including the source itself. Ids that resolve to no section are skipped, and an unknown
        /// source gives an empty set.
        /// </summary>
        private static HashSet<Guid> AllSourceSections(AirConnection connection)
        {
            var result = new HashSet<Guid>();
            var queue = new Queue<MineSection>();
            MineSection source = IoC.MineSections.Section(connection.SourceSectionId);
            if (source == null)
            {
                return result;
            }
            queue.Enqueue(source);
            while (queue.Count > 0)
            {
                MineSection section = queue.Dequeue();
                if (!result.Contains(section.Id))
                {
                    result.Add(section.Id);
                }
                // Reading incoming connections here parses and caches them for every section
                // visited.
                var connections = InAirConnections(section).ToList();
                foreach (AirConnection item in connections)
                {
                    MineSection inConnection = IoC.MineSections.Section(item.SourceSectionId);
                    if (inConnection != null)
                    {
                        queue.Enqueue(inConnection);
                    }
                }
                // Parents count as upstream too, so the walk covers sections feeding any ancestor
                // of the source.
                MineSection parent = section.Parent();
                if (parent != null)
                {
                    queue.Enqueue(parent);
                }
            }
            return result;
        }

        /// <summary>
        /// Lists the rules a new incoming connection must meet: the source is neither this section
        /// nor its parent, the shares stay within 1.0, the source is not already fed from this
        /// section, and no connection from the same source exists. It returns false rather than
        /// throwing, so callers can test before AddAirConnection.
        /// </summary>
        public static bool CanAddAirConnection(this MineSection section, AirConnection connection)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            if (connection == null)
            {
                throw new ArgumentNullException("connection");
            }
            if (connection.SourceSectionId == section.Id)
            {
                //Can not add connection to itself
                return false;
            }
            if (connection.SourceSectionId == section.ParentId)
            {
                //Can not add connection to parent
                return false;
            }
            List<AirConnection> inConnections = InAirConnections(section).ToList();
            // Example: existing shares 0.25 and 0.5 sum to 0.75. Adding 0.25 gives exactly 1.0,
            // which passes because only a sum above 1.0 is refused, while adding 0.5 would give
            // 1.25 and fails. An empty list sums to 0.
            double oldSum = inConnections.Any() ? inConnections.Sum(c => c.QShare) : 0.0;
            if ((oldSum + connection.QShare) > 1.0)
            {
                //Can not add connection because share sum will be more then 100%
                return false;
            }
            // If this section is already upstream of the proposed source, the new connection would
            // close a loop in the air-flow graph, so it is refused.
            if (AllSourceSections(connection).Contains(section.Id))
            {
                return false;
            }
            // Only one connection per source is allowed, which lets RemoveAirConnection find a
            // connection by its source id alone.
            if (inConnections.Any(c => c.SourceSectionId == connection.SourceSectionId))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Does nothing when CanAddAirConnection refuses. The passed connection's TargetSectionId
        /// is overwritten with this section's id, so the caller's object is changed before it is
        /// stored.
        /// </summary>
        public static void AddAirConnection(this MineSection section, AirConnection connection)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            if (connection == null)
            {
                throw new ArgumentNullException("connection");
            }
            if (!CanAddAirConnection(section, connection))
            {
                return;
            }
            List<AirConnection> connections = InAirConnections(section).ToList();
            connection.TargetSectionId = section.Id;
            connections.Add(connection);
            SetInAirConnections(section, connections);
        }

        /// <summary>
        /// Removes the connection from the given source, if there is one. When none matches,
        /// nothing is rewritten.
        /// </summary>
        public static void RemoveAirConnection(this MineSection section, Guid sourceSectionId)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            List<AirConnection> connections = InAirConnections(section).ToList();
            AirConnection connection = connections.FirstOrDefault(c => c.SourceSectionId == sourceSectionId);
            if (connection != null)
            {
                connections.Remove(connection);
                SetInAirConnections(section, connections);
            }
        }

        /// <summary>
        /// Finds the connections by scanning the incoming connections of every other section, so
        /// the cost grows with the number of sections, and each section's list is parsed into its
        /// cache on first visit. The returned connections are the objects held in those sections'
        /// caches.
        /// </summary>
        public static IEnumerable<AirConnection> OutAirConnections(this MineSection section)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            var result = new List<AirConnection>();
            var allSections = IoC.MineSections.Sections.ToList();
            for (int i = 0; i < allSections.Count; i++)
            {
                var otherSection = allSections[i];
                if (otherSection != section)
                {
                    var inConnections = InAirConnections(otherSection).ToList();
                    for (var j = 0; j < inConnections.Count; j++)
                    {
                        var connection = inConnections[j];
                        if (connection.SourceSectionId == section.Id)
                        {
                            result.Add(connection);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The text form is entries joined by '^', each being "componentId*typeId*fieldText", with
        /// the field text handed to FieldCollection. The full list is cached, but each call returns
        /// only components whose type is not among the suppressed consumer type ids, so a
        /// suppressed component stays stored yet hidden. Entries that do not split into exactly
        /// three parts on '*' are skipped, and malformed Guids throw.
        /// </summary>
        public static IEnumerable<VanillaComponent> VanillaComponents(this MineSection section)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            // ToDictionary is used only as a lookup set here, and it requires the suppressed ids
            // to be distinct.
            var suppressedTypeIds = AirService.Default.Method().SupressedConsumerTypeIds.ToDictionary(id => id);
            var result = new List<VanillaComponent>();
            string rawComponents;
            if (section[VanillaComponentsAttr] != null)
            {
                var list = section[VanillaComponentsAttr] as List<VanillaComponent>;
                // The returned sequence is a lazy Where over the cached list, evaluated on each
                // enumeration against the suppressed ids captured on this call.
                return list == null
                    ? new List<VanillaComponent>()
                    : list.Where(c => !suppressedTypeIds.ContainsKey(c.TypeId));
            }
            rawComponents = section.CustomFields[VanillaComponentsAttr];
            if (!string.IsNullOrEmpty(rawComponents))
            {
                foreach (string rawComponent in rawComponents.Split('^'))
                {
                    string[] parts = rawComponent.Split('*');
                    if (parts.Length == 3)
                    {
                        var id = Guid.Parse(parts[0]);
                        var typeId = Guid.Parse(parts[1]);
                        var customFields = new FieldCollection(parts[2]);
                        result.Add(new VanillaComponent(typeId, section) { Id = id, CustomFields = customFields });
                    }
                }
            }
            section[VanillaComponentsAttr] = result;
            return result.Where(c => !suppressedTypeIds.ContainsKey(c.TypeId));
        }

        /// <summary>
        /// Mirrors the parser in VanillaComponents: each field collection is written through its
        /// ToString. Its text must contain neither '*' nor '^' for the entry to read back as three
        /// parts.
        /// </summary>
        private static void SetVanillaComponents(this MineSection section, List<VanillaComponent> components)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            if (components == null)
            {
                throw new ArgumentNullException("components");
            }
            var builder = new StringBuilder();
            foreach (VanillaComponent component in components)
            {
                if (builder.Length > 0)
                {
                    builder.Append('^');
                }
                builder.Append(component.Id);
                builder.Append('*');
                builder.Append(component.TypeId);
                builder.Append('*');
                builder.Append(component.CustomFields);
            }
            section.CustomFields[VanillaComponentsAttr] = builder.ToString();
            section[VanillaComponentsAttr] = components;
        }

        public static void AddVanillaComponent(this MineSection section, VanillaComponent component)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            if (component == null)
            {
                throw new ArgumentNullException("component");
            }
            // The list built here comes from the full cached list, so components of suppressed
            // types are kept when it is written back.
            section.VanillaComponents();
            // Copying means SetVanillaComponents replaces the cached list instead of editing it.
            // Adding a component whose id is already present does nothing.
            List<VanillaComponent> components = ((section[VanillaComponentsAttr] as List<VanillaComponent>) ?? new List<VanillaComponent>()).ToList();
            if (!components.Any(c => c.Id == component.Id))
            {
                components.Add(component);
                SetVanillaComponents(section, components);
            }
        }

        public static void RemoveVanillaComponent(this MineSection section, Guid componentId)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            // As in AddVanillaComponent, components of suppressed types are kept.
            section.VanillaComponents();
            List<VanillaComponent> components = ((section[VanillaComponentsAttr] as List<VanillaComponent>) ?? new List<VanillaComponent>()).ToList();
            // Only the first match is removed; AddVanillaComponent keeps ids unique, so there is
            // at most one.
            VanillaComponent component = components.FirstOrDefault(c => c.Id == componentId);
            if (component != null)
            {
                components.Remove(component);
                SetVanillaComponents(section, components);
            }
        }

        /// <summary>
        /// The result is built fresh on each call and not cached. For each painted rib id that
        /// resolves in the scene, every item whose template carries an air component type id not in
        /// the suppressed set is wrapped in a RibItemComponent. Items without that template value
        /// are ignored, and rib ids unknown to the scene are skipped.
        /// </summary>
        public static IEnumerable<RibItemComponent> RibItemComponents(this MineSection section)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            var suppressedTypeIds = AirService.Default.Method().SupressedConsumerTypeIds.ToDictionary(id => id);
            var result = new List<RibItemComponent>();
            var paintedRibs = section.PaintedRibs().ToList();
            for (var index = 0; index < paintedRibs.Count; index++)
            {
                var ribId = paintedRibs[index];
                IRib rib = IoC.Scene.Rib(ribId);
                if (rib != null)
                {
                    for (var i = 0; i < rib.Items.Count; i++)
                    {
                        IRibItem item = rib.Items[i];
                        var typeId = (Guid?)item.Template.Value(RibItemTemplateBase.AirComponentTypeProperty);
                        if (typeId.HasValue && !suppressedTypeIds.ContainsKey(typeId.Value))
                        {
                            result.Add(new RibItemComponent(item));
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Stored components come first, followed by those derived from painted ribs. Both lists
        /// are already filtered by the suppressed type ids.
        /// </summary>
        public static IEnumerable<IAirComponent> Components(this MineSection section)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            var result = new List<IAirComponent>();

            IEnumerable<VanillaComponent> vanillaComponents = section.VanillaComponents();
            result.AddRange(vanillaComponents);

            IEnumerable<RibItemComponent> ribItemComponents = section.RibItemComponents();
            result.AddRange(ribItemComponents);

            return result;
        }

        /// <summary>
        /// The default is 1.0 when nothing is stored.
        /// </summary>
        public static double UserDefinedVariationFactor(this MineSection section)
        {
            return section.PropertyValue(VariationFactorAttr,
                str => double.Parse(str, CultureInfo.InvariantCulture), 1.0);
        }

        /// <summary>
        /// Factors below 1.0 are ignored, so values written here are at least 1.0, the same as the
        /// default.
        /// </summary>
        public static void SetUserDefinedVariationFactor(this MineSection section, double factor)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            if (factor < 1.0)
            {
                return;
            }
            section.CustomFields[VariationFactorAttr] = factor.ToString(CultureInfo.InvariantCulture);
            section[VariationFactorAttr] = factor;
        }

        /// <summary>
        /// An absent field, or any text other than "True", reads as false.
        /// </summary>
        public static bool VariationFactorIsUserDefined(this MineSection section)
        {
            return section.PropertyValue(VariationFactorIsUserDefinedAttr, str => str == "True", false);
        }

        public static void SetVariationFactorIsUserDefined(this MineSection section, bool isUserDefined)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            section.CustomFields[VariationFactorIsUserDefinedAttr] = isUserDefined ? "True" : "False";
            section[VariationFactorIsUserDefinedAttr] = isUserDefined;
        }

        /// <summary>
        /// The default is 0.0. With no vent mode, HasRecirculation treats this as no recirculation.
        /// </summary>
        public static double Recirculation(this MineSection section)
        {
            return section.PropertyValue(RecirculationAttr,
                str => double.Parse(str, CultureInfo.InvariantCulture), 0.0);
        }

        /// <summary>
        /// Only values from 0.0 through 1.0 inclusive are stored; for example 0.3 is kept and 1.2
        /// is dropped. Rejected values leave the previous value in place.
        /// </summary>
        public static void SetRecirculation(this MineSection section, double recirculation)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            if (recirculation < 0.0)
            {
                return;
            }
            if (recirculation > 1.0)
            {
                return;
            }
            section.CustomFields[RecirculationAttr] = recirculation.ToString(CultureInfo.InvariantCulture);
            section[RecirculationAttr] = recirculation;
        }

        /// <summary>
        /// The default is 0.0. HasRecirculation checks this value instead of Recirculation when the
        /// vent mode's recirculation type is Quantity.
        /// </summary>
        public static double RecirculationQ(this MineSection section)
        {
            return section.PropertyValue(RecirculationQAttr,
                str => double.Parse(str, CultureInfo.InvariantCulture), 0.0);
        }

        /// <summary>
        /// Negative quantities are ignored; zero is stored.
        /// </summary>
        public static void SetRecirculationQ(this MineSection section, double q)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            if (q < 0.0)
            {
                return;
            }
            section.CustomFields[RecirculationQAttr] = q.ToString(CultureInfo.InvariantCulture);
            section[RecirculationQAttr] = q;
        }

        /// <summary>
        /// The default is 1.0, and the setter drops values below 1.0.
        /// </summary>
        public static double UserDefinedLeakage(this MineSection section)
        {
            return section.PropertyValue(UserDefinedLeakageAttr,
                str => double.Parse(str, CultureInfo.InvariantCulture), 1.0);
        }

        public static void SetUserDefinedLeakage(this MineSection section, double leakage)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            if (leakage < 1.0)
            {
                return;
            }
            section.CustomFields[UserDefinedLeakageAttr] = leakage.ToString(CultureInfo.InvariantCulture);
            section[UserDefinedLeakageAttr] = leakage;
        }

        /// <summary>
        /// Unlike the other flags here, this one defaults to true when nothing is stored.
        /// </summary>
        public static bool LeakageIsUserDefined(this MineSection section)
        {
            return section.PropertyValue(LeakageIsUserDefinedAttr, str => str == "True", true);
        }

        /// <summary>
        /// bool.ToString gives "True" or "False", which matches the reader's comparison with
        /// "True".
        /// </summary>
        public static void SetLeakageIsUserDefined(this MineSection section, bool isUserDefined)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            section.CustomFields[LeakageIsUserDefinedAttr] = isUserDefined.ToString();
            section[LeakageIsUserDefinedAttr] = isUserDefined;
        }

        /// <summary>
        /// TypeNameHandling.All writes a "$type" name for every object, so abstract settings such
        /// as VentilationCircuit come back as the same derived class. DeserializeSectionValue
        /// checks each such name before these settings are used to read.
        /// </summary>
        static JsonSerializerSettings _jsonSerializerSettings = new JsonSerializerSettings
        {
                TypeNameHandling = TypeNameHandling.All
        };
        
        /// <summary>
        /// Stores the object as indented JSON in the text field and the passed instance in the
        /// cache. The getter ignores the cache and always reads the text. The settings field is
        /// replaced with an equivalent instance, so the output matches the other setters.
        /// </summary>
        public static void SetVentilationCircuit(this MineSection section, VentilationCircuit value)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            _jsonSerializerSettings = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.All
            };
            string serializeObject = JsonConvert.SerializeObject(value, Newtonsoft.Json.Formatting.Indented, _jsonSerializerSettings);
            section.CustomFields[SectionVentilationCircuitValue] = serializeObject;
            section[SectionVentilationCircuitValue] = value;
        }

        /// <summary>
        /// Empty or whitespace text gives a new CentralVentilationCircuit, and so does JSON that
        /// deserializes to null, such as the "null" JsonConvert writes for a null value. Each call
        /// returns a new instance, so changes to it are kept only after SetVentilationCircuit. A
        /// disallowed $type or malformed JSON throws out of this method.
        /// </summary>
        public static VentilationCircuit GetVentilationCircuit(this MineSection section)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            var serializeObject = section.CustomFields[SectionVentilationCircuitValue];

            if (string.IsNullOrWhiteSpace(serializeObject))
            {
                return new CentralVentilationCircuit();
            }

            return DeserializeSectionValue<VentilationCircuit>(serializeObject) ??
                   new CentralVentilationCircuit();
        }

        /// <summary>
        /// Follows the same JSON storage as SetVentilationCircuit. Only the text is read back by
        /// GetMethodOfPreparation.
        /// </summary>
        public static void SetMethodOfPreparation(this MineSection section, MethodOfPreparation value)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            string serializeObject = JsonConvert.SerializeObject(value, Newtonsoft.Json.Formatting.Indented, _jsonSerializerSettings);
            section.CustomFields[SectionMethodOfPreparationValue] = serializeObject;
            section[SectionMethodOfPreparationValue] = value;
        }

        /// <summary>
        /// Falls back to FieldMethodOfPreparation when nothing is stored or the JSON is null.
        /// Type-check and parse errors propagate to the caller.
        /// </summary>
        public static MethodOfPreparation GetMethodOfPreparation(this MineSection section)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            var serializeObject = section.CustomFields[SectionMethodOfPreparationValue];

            if (string.IsNullOrWhiteSpace(serializeObject))
            {
                return new FieldMethodOfPreparation();
            }

            return DeserializeSectionValue<MethodOfPreparation>(serializeObject) ??
                   new FieldMethodOfPreparation();
        }

        /// <summary>
        /// The only JSON getter here that catches failures. Malformed JSON or a disallowed $type is
        /// logged as a warning, and a CoefficientRecirculationType is returned instead of throwing.
        /// </summary>
        public static RecirculationType GetRecirculationType(this MineSection section)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            var serializeObject = section.CustomFields[SectionRecirculationTypeValue];
            // The default instance is created before the try, so the catch path has a value to
            // return.
            var defaultValue = (RecirculationType)new CoefficientRecirculationType();

            try
            {
                return string.IsNullOrWhiteSpace(serializeObject)
                    ? new CoefficientRecirculationType()
                    : DeserializeSectionValue<RecirculationType>(serializeObject) ?? new CoefficientRecirculationType();
            }
            catch (Exception e)
            {
                LogManager.GetCurrentClassLogger().Warn(e);
            }

            return defaultValue;
        }

        /// <summary>
        /// The passed instance is cached, but GetRecirculationType deserializes the text and
        /// returns a new object each call.
        /// </summary>
        public static void SetRecirculationType(this MineSection section, RecirculationType value)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            string serializeObject = JsonConvert.SerializeObject(value, Newtonsoft.Json.Formatting.Indented, _jsonSerializerSettings);
            section.CustomFields[SectionRecirculationTypeValue] = serializeObject;
            section[SectionRecirculationTypeValue] = value;
        }

        public static void SetProcessingOrder(this MineSection section, ProcessingOrder value)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            string serializeObject = JsonConvert.SerializeObject(value, Newtonsoft.Json.Formatting.Indented, _jsonSerializerSettings);
            section.CustomFields[SectionProcessingOrderValue] = serializeObject;
            section[SectionProcessingOrderValue] = value;
        }

        /// <summary>
        /// Falls back to StraightProcessingOrder when nothing is stored or the JSON is null. Errors
        /// from the type check propagate.
        /// </summary>
        public static ProcessingOrder GetProcessingOrder(this MineSection section)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            var serializeObject = section.CustomFields[SectionProcessingOrderValue];

            if (string.IsNullOrWhiteSpace(serializeObject))
            {
                return new StraightProcessingOrder();
            }

            return DeserializeSectionValue<ProcessingOrder>(serializeObject) ??
                   new StraightProcessingOrder();
        }
        
        /// <summary>
        /// Falls back to WithoutAutomaticControlCoefficientIrregularity when the field is empty or
        /// the JSON is null. A disallowed $type throws.
        /// </summary>
        public static CoefficientIrregularity GetMainFanCoefficientIrregularity(this MineSection section)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }

            var serializeObject = section.CustomFields[MainFanCoefficientIrregularityValue];

            if (string.IsNullOrWhiteSpace(serializeObject))
            {
                return new WithoutAutomaticControlCoefficientIrregularity();
            }

            return DeserializeSectionValue<CoefficientIrregularity>(serializeObject) ??
                   new WithoutAutomaticControlCoefficientIrregularity();
        }

        public static void SetMainFanCoefficientIrregularity(this MineSection section, CoefficientIrregularity coefficientIrregularity)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            
            string serializeObject = JsonConvert.SerializeObject(coefficientIrregularity, Newtonsoft.Json.Formatting.Indented, _jsonSerializerSettings);
            section.CustomFields[MainFanCoefficientIrregularityValue] = serializeObject;
            section[MainFanCoefficientIrregularityValue] = coefficientIrregularity;
        }

        /// <summary>
        /// Falls back to CageUsedForLiftingTrunkType when the field is empty or the JSON is null. A
        /// disallowed $type throws.
        /// </summary>
        public static TrunkType GetMainFanTrunkType(this MineSection section)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }

            var serializeObject = section.CustomFields[MainFanTrunkTypeValue];

            if (string.IsNullOrWhiteSpace(serializeObject))
            {
                return new CageUsedForLiftingTrunkType();
            }

            return DeserializeSectionValue<TrunkType>(serializeObject) ??
                   new CageUsedForLiftingTrunkType();
        }

        public static void SetMainFanTrunkType(this MineSection section, TrunkType trunkType)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }

            string serializeObject = JsonConvert.SerializeObject(trunkType, Newtonsoft.Json.Formatting.Indented, _jsonSerializerSettings);
            section.CustomFields[MainFanTrunkTypeValue] = serializeObject;
            section[MainFanTrunkTypeValue] = trunkType;
        }

        /// <summary>
        /// No range check is made here. The value is written in invariant culture and read back
        /// through GetDouble, not from the cache.
        /// </summary>
        public static void SetLeakageValue(this MineSection section, double value)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }

            section.CustomFields[LeakageValue] = value.ToString(CultureInfo.InvariantCulture);
            section[LeakageValue] = value;
        }

        /// <summary>
        /// Returns 1 when no text is stored, unlike GetCoefficientUnevennessValue and
        /// GetLeakageMainFanValue, which give 0 for empty text. Unparsable text gives 0 through
        /// GetDouble.
        /// </summary>
        public static double GetLeakageValue(this MineSection section)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }

            var serializeObject = section.CustomFields[LeakageValue]?.ToString();

            if (!string.IsNullOrWhiteSpace(serializeObject))
            {
                return GetDouble(serializeObject);
            }else
            {
                return 1;
            }
        }

        /// <summary>
        /// The enum is written as its byte code, and the getter returns that code as an int for
        /// callers to cast back. The cached enum is not read by this class.
        /// </summary>
        public static void SetLeakageType(this MineSection section, CoefficientLakeTypes value)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }

            section.CustomFields[LeakageType] = ((byte)value).ToString(CultureInfo.InvariantCulture);
            section[LeakageType] = value;
        }

        /// <summary>
        /// An empty field gives 0, and non-numeric text makes Int32.Parse throw.
        /// </summary>
        public static int GetLeakageType(this MineSection section)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }

            var serializeObject = section.CustomFields[LeakageType];

            if (!string.IsNullOrEmpty(serializeObject))
            {
                return Int32.Parse(serializeObject);
            }

            return 0;
        }
        
        /// <summary>
        /// The enum is written as its int code, which GetCoefficientUnevennessType returns unparsed
        /// from the text.
        /// </summary>
        public static void SetCoefficientUnevennessType(this MineSection section, CoefficientUnevennessTypes value)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }

            section.CustomFields[CoefficientUnevennessType] = ((int) value).ToString(CultureInfo.InvariantCulture);
            section[CoefficientUnevennessType] = value;
        }

        /// <summary>
        /// Returns 0 when nothing is stored; non-numeric text throws.
        /// </summary>
        public static int GetCoefficientUnevennessType(this MineSection section)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }

            var serializeObject = section.CustomFields[CoefficientUnevennessType];

            if (!string.IsNullOrEmpty(serializeObject))
            {
                return Int32.Parse(serializeObject);
            }

            return 0;
        }

        public static void SetCoefficientUnevennessValue(this MineSection section, double value)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }

            section.CustomFields[CoefficientUnevennessValue] = value.ToString(CultureInfo.InvariantCulture);
            section[CoefficientUnevennessValue] = value;
        }
        
        /// <summary>
        /// Reads the text, not the cache; GetDouble turns absent or unparsable text into 0.
        /// </summary>
        public static double GetCoefficientUnevennessValue(this MineSection section)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }

            var customFields = section.CustomFields;

            return GetDouble((customFields)[CoefficientUnevennessValue]?.ToString());
        }
        
        public static void SetLeakageMainFanValue(this MineSection section, double value)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }

            section.CustomFields[LeakageMainFanValue] = value.ToString(CultureInfo.InvariantCulture);
            section[LeakageMainFanValue] = value;
        }

        /// <summary>
        /// Returns 0 for absent or unparsable text via GetDouble.
        /// </summary>
        public static double GetLeakageMainFanValue(this MineSection section)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }

            var customFields = section.CustomFields;
            
            return GetDouble((customFields)[LeakageMainFanValue]?.ToString());
        }

        /// <summary>
        /// Stored as the byte code of the enum, read back as an int by GetLeakageMainFanType.
        /// </summary>
        public static void SetLeakageMainFanType(this MineSection section, CoefficientLakeTypes value)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }

            section.CustomFields[LeakageMainFanType] = ((byte) value).ToString(CultureInfo.InvariantCulture);
            section[LeakageMainFanType] = value;
        }

        /// <summary>
        /// Returns 0 when nothing is stored; non-numeric text throws.
        /// </summary>
        public static int GetLeakageMainFanType(this MineSection section)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }

            var serializeObject = section.CustomFields[LeakageMainFanType];

            if (!string.IsNullOrEmpty(serializeObject))
            {
                return Int32.Parse(serializeObject);
            }

            return 0;
        }

        /// <summary>
        /// Only the exact text "True" reads as true; the default is false.
        /// </summary>
        public static bool MinQIsUserDefined(this MineSection mineSection)
        {
            return mineSection.PropertyValue(MinQIsUserDefinedAttr, str => str == "True", false);
        }

        public static void SetMinQIsUserDefined(this MineSection mineSection, bool isUserDefined)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException("mineSection");
            }
            mineSection.CustomFields[MinQIsUserDefinedAttr] = isUserDefined ? "True" : "False";
            mineSection[MinQIsUserDefinedAttr] = isUserDefined;
        }

        /// <summary>
        /// The default is 0.0. The setter stores only values of zero or more.
        /// </summary>
        public static double UserDefinedMinQ(this MineSection mineSection)
        {
            return mineSection.PropertyValue(UserDefinedMinQAttr,
                str => double.Parse(str, CultureInfo.InvariantCulture), 0.0);
        }

        public static void SetUserDefinedMinQ(this MineSection mineSection, double minQ)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException("mineSection");
            }
            if (minQ < 0.0)
            {
                return;
            }
            mineSection.CustomFields[UserDefinedMinQAttr] = minQ.ToString(CultureInfo.InvariantCulture);
            mineSection[UserDefinedMinQAttr] = minQ;
        }

        /// <summary>
        /// Not a stored value: each call runs a new MineSectionCalculation with false as its second
        /// argument and returns the MaxQ of the result. Nothing is cached, so repeated calls repeat
        /// the calculation.
        /// </summary>
        public static double MinQ(this MineSection mineSection)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException("mineSection");
            }
            
            var mineSectionCalculation = new MineSectionCalculation();
            
            var minQ = mineSectionCalculation.Calculate(mineSection, false);
            
            return minQ.MaxQ;
        }
        

        /// <summary>
        /// An empty or absent field reads as null, and non-Guid text makes Guid.Parse throw.
        /// Because a cached null is not a cache hit in PropertyValue, the text is checked again on
        /// each call while the id is unset.
        /// </summary>
        public static Guid? VentModeId(this MineSection section)
        {
            return section.PropertyValue(VentModeIdAttr, str => (Guid?)Guid.Parse(str), null);
        }

        public static void SetVentModeId(this MineSection mineSection, Guid? ventModeId)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException("mineSection");
            }
            // A null id is written as empty text, which PropertyValue treats as absent, so it
            // reads back as null.
            mineSection.CustomFields[VentModeIdAttr] = ventModeId.HasValue ? ventModeId.ToString() : "";
            mineSection[VentModeIdAttr] = ventModeId;
        }

        /// <summary>
        /// The default is true, so a section with no stored flag follows its parent's mode.
        /// </summary>
        public static bool VentModeIsInherited(this MineSection section)
        {
            return section.PropertyValue(VentModeIsInheritedAttr, str => str == "True", true);
        }

        public static void SetVentModeIsInherited(this MineSection section, bool isInherited)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            section.CustomFields[VentModeIsInheritedAttr] = isInherited.ToString();
            section[VentModeIsInheritedAttr] = isInherited;
        }

        /// <summary>
        /// Resolved recursively: while the inherit flag is set and a ParentId exists, the parent's
        /// mode is used. Example: a child inherits, its parent does not and stores id G, so the
        /// child gets the mode AirService returns for G. If ParentId is set but Parent() finds
        /// nothing, the result is null without falling back to the section's own id. A top-level
        /// section uses its own id even with the flag set.
        /// </summary>
        public static VentMode VentMode(this MineSection mineSection)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException("mineSection");
            }
            if (mineSection.VentModeIsInherited() && mineSection.ParentId.HasValue)
            {
                var parent = mineSection.Parent();
                if (parent != null)
                {
                    return parent.VentMode();
                }
                return null;
            }
            var ventModeId = mineSection.VentModeId();
            if (ventModeId != null)
            {
                return AirService.Default.VentMode(ventModeId.Value);
            }
            return null;
        }

        /// <summary>
        /// Reads the text only. An empty field gives Unknown, any integer is cast to the enum
        /// unchanged, even one with no named value, and non-numeric text throws.
        /// </summary>
        public static MineSectionTypes MineSectionType(this MineSection section)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            var attribute = section.CustomFields[MineSectionTypeAttr];
            if (!string.IsNullOrEmpty(attribute))
            {
                return (MineSectionTypes) Int32.Parse(attribute);
            }
            return MineSectionTypes.Unknown;
        }

        /// <summary>
        /// Lets callers tell an unset type apart from one explicitly stored as Unknown, which
        /// MineSectionType cannot distinguish.
        /// </summary>
        public static bool MineSectionTypeIsEmpty(this MineSection section)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            var attribute = section.CustomFields[MineSectionTypeAttr];
            return string.IsNullOrEmpty(attribute);
        }

        public static void SetMineSectionType(this MineSection mineSection, MineSectionTypes sectionType)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException("mineSection");
            }
            mineSection.CustomFields[MineSectionTypeAttr] = ((int) sectionType).ToString(CultureInfo.InvariantCulture);
            mineSection[MineSectionTypeAttr] = sectionType;
        }

        public static void SetSafetyFactorType(this MineSection mineSection, SafetyFactorTypes value)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException("mineSection");
            }
            
            mineSection.CustomFields[SafetyFactorType] = ((int)value).ToString(CultureInfo.InvariantCulture);
            mineSection[SafetyFactorType] = value;
        }

        /// <summary>
        /// Returns the stored int code, or 0 when nothing is stored; non-numeric text throws.
        /// </summary>
        public static int GetSafetyFactorType(this MineSection section)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }

            var attribute = section.CustomFields[SafetyFactorType];
            if (!string.IsNullOrEmpty(attribute))
            {
                return int.Parse(attribute);
            }
            
            return 0;
        }

        public static void SetSafetyFactorValue(this MineSection section, double value)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }

            section.CustomFields[SafetyFactorValue] = value.ToString(CultureInfo.InvariantCulture);
            section[SafetyFactorValue] = value;
        }

        /// <summary>
        /// Returns 0 for absent or unparsable text via GetDouble.
        /// </summary>
        public static double GetSafetyFactorValue(this MineSection section)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            // Reads the text field rather than the cached value, so a value stored in an earlier
            // session is found.
            var customFields = section.CustomFields[SafetyFactorValue];
            
            return GetDouble(customFields?.ToString());
        }

        /// <summary>
        /// Returns null when nothing is stored; non-Guid text throws.
        /// </summary>
        public static Guid? FanTemplateId(this MineSection mineSection)
        {
            return mineSection.PropertyValue(FanTemplateIdAttr, str => (Guid?) Guid.Parse(str), null);
        }

        public static void SetFanTemplateId(this MineSection mineSection, Guid? templateId)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException("mineSection");
            }
            // A null id writes null text, which PropertyValue treats as absent, so it reads back
            // as null.
            mineSection.CustomFields[FanTemplateIdAttr] = templateId.HasValue ? templateId.Value.ToString() : null;
            mineSection[FanTemplateIdAttr] = templateId;
        }

        public static Guid? FanCurveId(this MineSection mineSection)
        {
            // Returns null when nothing is stored, following the same rules as FanTemplateId.
            return mineSection.PropertyValue(FanCurveIdAttr, str => (Guid?) Guid.Parse(str), null);
        }

        public static void SetFanCurveId(this MineSection mineSection, Guid? curveId)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException("mineSection");
            }
            mineSection.CustomFields[FanCurveIdAttr] = curveId.HasValue ? curveId.Value.ToString() : null;
            mineSection[FanCurveIdAttr] = curveId;
        }

        /// <summary>
        /// The default is 0.0, and the setter drops negative speeds.
        /// </summary>
        public static double FanSpeed(this MineSection mineSection)
        {
            return mineSection.PropertyValue(FanSpeedAttr,
                str => double.Parse(str, CultureInfo.InvariantCulture), 0.0);
        }

        public static void SetFanSpeed(this MineSection mineSection, double speed)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException("mineSection");
            }
            if (speed < 0.0)
            {
                return;
            }
            mineSection.CustomFields[FanSpeedAttr] = speed.ToString(CultureInfo.InvariantCulture);
            mineSection[FanSpeedAttr] = speed;
        }

        /// <summary>
        /// The default is one fan. The text is parsed with the invariant culture.
        /// </summary>
        public static int FanCount(this MineSection mineSection)
        {
            return mineSection.PropertyValue(FanCountAttr,
                str => int.Parse(str, CultureInfo.InvariantCulture), 1);
        }

        /// <summary>
        /// Counts below 1 are ignored, so a stored count is at least one.
        /// </summary>
        public static void SetFanCount(this MineSection mineSection, int count)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException("mineSection");
            }
            if (count < 1)
            {
                return;
            }
            mineSection.CustomFields[FanCountAttr] = count.ToString(CultureInfo.InvariantCulture);
            mineSection[FanCountAttr] = count;
        }

        /// <summary>
        /// The default is 1.0, and the setter ignores values below 1.0.
        /// </summary>
        public static double FanLeakageK(this MineSection mineSection)
        {
            return mineSection.PropertyValue(FanLeakageKAttr,
                str => double.Parse(str, CultureInfo.InvariantCulture), 1.0);
        }

        public static void SetFanLeakageK(this MineSection mineSection, double leakageK)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException("mineSection");
            }
            if (leakageK < 1.0)
            {
                return;
            }
            mineSection.CustomFields[FanLeakageKAttr] = leakageK.ToString(CultureInfo.InvariantCulture);
            mineSection[FanLeakageKAttr] = leakageK;
        }

        /// <summary>
        /// With no vent mode, any positive Recirculation factor counts. With a vent mode,
        /// recirculation counts only if the mode allows it, and then its RecirculationType decides
        /// whether the factor or the quantity must be positive; other types give false. Example:
        /// the mode allows recirculation with type Quantity, RecirculationQ is 0 and Recirculation
        /// is 0.4, so the result is false.
        /// </summary>
        public static bool HasRecirculation(this MineSection section)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            VentMode ventMode = section.VentMode();
            bool result = false;
            if (ventMode == null && section.Recirculation() > 0)
            {
                result = true;
            }else if (ventMode != null && ventMode.AllowRecirculation)
            {
                switch (ventMode.RecirculationType)
                {
                    case RecirculationTypes.Factor:
                        result = section.Recirculation() > 0;
                        break;
                    case RecirculationTypes.Quantity:
                        result = section.RecirculationQ() > 0;
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// The shared reader for simple values. A non-null object in the indexer is cast to T and
        /// returned; otherwise the text is converted, or defaultValue is used when the text is null
        /// or empty, and the result is cached. The cached object must be of type T, which the
        /// matching setters ensure by storing the same type. A converter exception propagates and
        /// nothing is cached.
        /// </summary>
        private static T PropertyValue<T>(this MineSection section, string propertyName, Func<string, T> converter, T defaultValue)
        {
            // Because the test is against null, a cached null, as for an unset Guid?, is not a hit
            // and the text is read again.
            if (section[propertyName] != null)
            {
                return (T)section[propertyName];
            }
            T result = defaultValue;
            var stringValue = section.CustomFields[propertyName];
            if (!string.IsNullOrEmpty(stringValue))
            {
                result = converter(stringValue);
            }
            section[propertyName] = result;
            return result;
        }

        /// <summary>
        /// Before deserializing, every "$type" property anywhere in the JSON tree is resolved with
        /// Type.GetType and checked by IsSectionValueType. An unresolvable or disallowed name
        /// throws JsonSerializationException, so no object is created from it. Only then is the
        /// string read with TypeNameHandling.All.
        /// </summary>
        private static T DeserializeSectionValue<T>(string serializeObject)
        {
            // JToken.Parse throws on malformed JSON. A bare value such as "null" is not a
            // JContainer, so the scan is skipped and deserialization returns null.
            var root = JToken.Parse(serializeObject) as JContainer;
            if (root != null)
            {
                foreach (JProperty property in root.DescendantsAndSelf().OfType<JProperty>())
                {
                    if (property.Name == "$type"
                        && !IsSectionValueType(Type.GetType((string)property.Value, false), typeof(T)))
                    {
                        throw new JsonSerializationException("Type is not allowed here: " + property.Value);
                    }
                }
            }
            return JsonConvert.DeserializeObject<T>(serializeObject, _jsonSerializerSettings);
        }

        /// <summary>
        /// Accepts primitives, enums, string, decimal, Guid and DateTime, arrays of accepted types,
        /// and types from the assembly of the requested base type or of this class. A generic type
        /// passes when its definition is from one of those assemblies or shares the namespace of
        /// List&lt;&gt;, and every type argument is accepted. Example: a List of a type from this
        /// class's assembly passes, while a List of a type from an unrelated assembly fails.
        /// </summary>
        private static bool IsSectionValueType(Type type, Type baseType)
        {
            if (type == null)
            {
                return false;
            }
            if (type.IsArray)
            {
                return IsSectionValueType(type.GetElementType(), baseType);
            }
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(Guid) || type == typeof(DateTime))
            {
                return true;
            }
            // Assembly identity is the test, so any type in the same assembly as the requested
            // base type qualifies, not only its subclasses.
            bool isOwnType = type.Assembly == baseType.Assembly || type.Assembly == typeof(MineSectionProps).Assembly;
            if (type.IsGenericType)
            {
                Type definition = type.GetGenericTypeDefinition();
                return (isOwnType || definition.Namespace == typeof(List<>).Namespace)
                       && type.GetGenericArguments().All(a => IsSectionValueType(a, baseType));
            }
            return isOwnType;
        }

        /// <summary>
        /// Replaces both '.' and ',' with the current culture's currency decimal separator, then
        /// parses with the current culture, so the invariant text written by the setters reads back
        /// anywhere. Example: "2.5" under a culture whose separator is ',' becomes "2,5" and parses
        /// to 2.5. Text with both characters, such as "1,234.5", ends up with two separators and
        /// gives 0, as do empty and non-numeric text.
        /// </summary>
        private static double GetDouble(string value)
        {
            double result = 0;
            string decimalPont = System.Globalization.NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator;
            if (!double.TryParse(string.IsNullOrEmpty(value)
                                   ? string.Empty
                                   : value.Replace(".", decimalPont).Replace(",", decimalPont),
                out result))
            {
                return 0;
            }
            return result;
        }
    }
}
