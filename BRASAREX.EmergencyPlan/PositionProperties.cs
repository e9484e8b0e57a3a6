/*
 * Stores the settings of an emergency-plan position as text custom fields on scene nodes and reads
 * them back. Almost every getter and setter first resolves the main position, so copies share one
 * set of values held on the node they point to. Rib, escapeway and rescue-route links are kept as
 * strings such as "id#value;id#value" and parsed into collections that are cached as attached
 * properties under the same key. Each mutator rewrites the string and then sets the cache to null,
 * so the next read parses again. Import methods copy a JSON-derived position into these fields,
 * precautions and routes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Media;
using BRASAREX.AirflowProperties;
using BRASAREX.EmergencyPlan;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Services.Visual_Objects.Node.Responsible_Persons;
using BRASAREX.WelmeRen.Core;
using BRASAREX.EmergencyPlan.UI.Accidents.Services.Responsible_Persons;
using System.Windows;

namespace BRASAREX.EmergencyPlan
{
    using Sensors = BRASAREX.WelmeRen.Common.Sensors;

    internal static class PositionProperties
    {
        public static readonly Guid NodeCategoryIdValue = new Guid("27d6c811-c0de-43f2-8759-05748f28de2a");

        /// <summary>
        /// These keys have two roles: the custom-field entry holds the persisted text, and the
        /// attached property under the same key caches the parsed collection.
        /// </summary>
        public const string RibsField = "PlanPosition.PositionRibs";
        /// <summary>
        /// Attached property on a rib rather than on a position; AddRib sets it and RemoveRib
        /// removes it.
        /// </summary>
        public const string PaintingPositionField = "MainPositionLink";
        public const string EscapewaysField = "PlanPosition.PositionEscapeRibs";
        public const string RescueRoutesField = "PlanPosition.RescueWays";
        /// <summary>
        /// Read and written only through the node's attached-property indexer, not through
        /// CustomFields.
        /// </summary>
        public const string IsApplicableField = "Position.IsDangerous";
        public const string IsForAllRibsField = "Position.IsAppliedToAllRibs";
        public const string NameField = "PlanPosition.Name";
        public const string ScenarioField = "PlanPosition.ScenarioNumber";
        public const string DescriptionField = "PlanPosition.Description";
        public const string AccidentPathsField = "PlanPosition.AccidentPaths";
        public const string AdditionalInfoField = "PlanPosition.AccidentAdditionalInfo";
        /// <summary>
        /// Its stored value is "1" for Regular and "2" for Reversed, as SetVentType writes it.
        /// </summary>
        public const string VentTypeField = "PlanPosition.BorderCount";
        public const string BorderColorField = "PlanPosition.BorderColor";
        public const string BackgroundField = "PlanPosition.BackgroundColor";
        public const string SameBackgroundField = "PlanPosition.SameBackground";
        public const string FontFamilyField = "PlanPosition.FontFamily";
        /// <summary>
        /// Set on copies to point at the node whose fields they share; MainPosition follows it.
        /// </summary>
        public const string MainPositionIdField = "PlanPositionShadow.MainPositionId";
        public const string RadiusField = "PlanPosition.Radius";
        public const string AccidentTypeField = "Position.AccidentType";

        private const string VentModeField = "Position.VentMode";
        private const bool IsForAllRibsDefault = false;

        public static bool IsApplicable(this INode node)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            // A missing value reads as false; a present value must be a boxed bool or the cast
            // throws.
            object isDangerous = node.MainPosition()[IsApplicableField];
            if (isDangerous == null)
                return false;
            return (bool)isDangerous;
        }

        /// <summary>
        /// Writes to the main position, so a value set through a copy is seen by IsApplicable.
        /// </summary>
        public static void SetIsApplicable(this INode node, bool isDangerous)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            node.MainPosition()[IsApplicableField] = isDangerous;
        }

        public static List<INode> Copies(this INode node)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            // The match is against this node's own Id, so pass the main position to get all of its
            // copies; called on a copy, it finds only nodes that point straight at that copy.
            return IoC.Scene.Nodes(PositionCopy.CodeValue)
                .Where(p => p.MainPosition().Id == node.Id)
                .ToList();
        }

        public static bool IsForAllRibs(this INode node)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            var mainPosition = node.MainPosition();
            // HasField guards bool.Parse against a missing entry; text other than "True"/"False"
            // (any case) makes it throw.
            return mainPosition.CustomFields.HasField(IsForAllRibsField) && bool.Parse(mainPosition.CustomFields[IsForAllRibsField]);
        }

        public static void SetIsForAllRibs(this INode node, bool isAppliedToAllRibs)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            var position = node.MainPosition();
            position.CustomFields[IsForAllRibsField] = isAppliedToAllRibs.ToString();
        }

        public static string Name(this INode node)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            // An unset name reads as "1".
            return node.MainPosition().CustomFields[NameField] ?? "1";
        }

        public static void SetName(this INode node, string value)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            node.MainPosition().CustomFields[NameField] = value;
            // Copies show the name of the main position, so every visible copy is re-rendered to
            // pick up the new name.
            RenderAllDuplicate();
        }

        private static void RenderAllDuplicate()
        {
            // The list is taken first, and each visible node is then checked by item code so only
            // copies are rendered.
            var all = IoC.Scene.VisibleNodes().ToList();
            foreach (var pos in all)
            {
                if (pos.ItemCode == PositionCopy.CodeValue)
                {
                    pos.Render(false);
                }
            }
        }

        public static string FullName(this INode node)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            var scenario = node.ScenarioNumber();
            // Joins name and scenario with a dot, e.g. name "3" and scenario "2" give "3.2"; with
            // no scenario it is just "3".
            return !string.IsNullOrEmpty(scenario) ? $"{node.Name()}.{node.ScenarioNumber()}" : node.Name();
        }

        public static string ScenarioNumber(this INode node)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            var cfValue = node.MainPosition().CustomFields[ScenarioField];
            // Both null and empty come back as "", so callers never see null.
            return !string.IsNullOrEmpty(cfValue) ? cfValue : "";
        }

        public static void SetScenarioNumber(this INode node, string value)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            node.MainPosition().CustomFields[ScenarioField] = value ?? "";
        }

        public static UserVentMode VentMode(this INode node, SmartCollection<UserVentMode> ventModes)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            var position = node.MainPosition();
            var ventMode = position.CustomFields[VentModeField];
            // An empty field gives the first mode, and so does a stored id that no mode matches;
            // First throws if ventModes is empty, and Guid.Parse throws on a malformed id.
            return string.IsNullOrEmpty(ventMode)
                ? ventModes.First()
                : ventModes.FirstOrDefault(v => v.Id == Guid.Parse(ventMode)) ?? ventModes.First();
        }

        public static void SetVentMode(this INode node, Guid ventMode, SmartCollection<UserVentMode> ventModes)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            var position = node.MainPosition();
            // An id not found in ventModes is stored as the first mode's id, so the field only
            // ever names a listed mode.
            UserVentMode userVentMode = ventModes.FirstOrDefault(v => v.Id == ventMode);
            position.CustomFields[VentModeField] = userVentMode?.Id.ToString() ?? ventModes.First().Id.ToString();
        }

        public static string Description(this INode node)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            return node.MainPosition().CustomFields[DescriptionField] ?? string.Empty;
        }

        public static void SetDescription(this INode node, string value)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            node.MainPosition().CustomFields[DescriptionField] = value;
        }

        public static string AccidentPaths(this INode node)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            return node.MainPosition().CustomFields[AccidentPathsField] ?? string.Empty;
        }

        public static string AccidentAdditionalInfo(this INode node)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            return node.MainPosition().CustomFields[AdditionalInfoField] ?? string.Empty;
        }

        public static void SetAccidentPaths(this INode node, string value)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            node.MainPosition().CustomFields[AccidentPathsField] = value;
        }

        public static void SetAccidentAdditionalInfo(this INode node, string value)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            node.MainPosition().CustomFields[AdditionalInfoField] = value;
        }

        public static VentTypes VentType(this INode node)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            var typeCfValue = node.MainPosition().CustomFields[VentTypeField];
            // Only the number 2 means Reversed; any other number, or an empty field, is Regular;
            // non-numeric text makes int.Parse throw.
            return !string.IsNullOrEmpty(typeCfValue)
                ? int.Parse(typeCfValue, CultureInfo.InvariantCulture) == 2 ? VentTypes.Reversed : VentTypes.Regular
                : VentTypes.Regular;
        }

        public static void SetVentType(this INode node, VentTypes type)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            node.MainPosition().CustomFields[VentTypeField] = type == VentTypes.Regular ? "1" : "2";
        }

        public static Color BorderColor(this INode node)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            var cfValue = node.MainPosition().CustomFields[BorderColorField];
            // The colour is kept as the decimal text of its ARGB integer; an empty field gives the
            // configured default border colour.
            return !string.IsNullOrEmpty(cfValue)
                ? ColorExtensions.FromArgb(int.Parse(cfValue))
                : PositionOptions.Default.DefaultBorderColor;
        }

        public static void SetBorderColor(this INode node, Color value)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            var position = node.MainPosition();
            position.CustomFields[BorderColorField] = ColorExtensions.ToArgb(value).ToString(CultureInfo.InvariantCulture);
        }

        public static Color Background(this INode node)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            // When SameBackground is on, the colour lives on the main position; when it is off,
            // each copy keeps its own.
            var position = node.SameBackground() ? node.MainPosition() : node;
            var cfValue = position.CustomFields[BackgroundField];
            if (!string.IsNullOrEmpty(cfValue)) return ColorExtensions.FromArgb(int.Parse(cfValue));
            // A missing colour is filled with the default and written back, so a getter call can
            // change the stored fields.
            var defaultColor = Position.DefaultColor();
            position.SetBackground(defaultColor);
            return defaultColor;
        }

        public static void SetBackground(this INode node, Color value)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            // Uses the same choice of node as Background, so flipping SameBackground changes which
            // node's field is read and written.
            var position = node.SameBackground() ? node.MainPosition() : node;
            position.CustomFields[BackgroundField] = ColorExtensions.ToArgb(value).ToString(CultureInfo.InvariantCulture);
        }

        public static bool SameBackground(this INode node)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            var cfValue = node.MainPosition().CustomFields[SameBackgroundField];
            // An unset flag counts as true; any text other than "True" counts as false.
            return string.IsNullOrEmpty(cfValue) || cfValue == bool.TrueString;
        }

        public static void SetSameBackground(this INode node, bool sameBackground)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            node.MainPosition().CustomFields[SameBackgroundField] = sameBackground ? bool.TrueString : bool.FalseString;
        }

        public static string FontFamily(this INode node)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            var cfValue = node.MainPosition().CustomFields[FontFamilyField];
            // Both null and empty fall back to the configured default font family.
            return !string.IsNullOrEmpty(cfValue) ? cfValue : PositionOptions.Default.DefaultFontFamily;
        }

        public static void SetFontFamily(this INode node, string fontFamily)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            var position = node.MainPosition();
            position.CustomFields[FontFamilyField] = fontFamily;
        }

        /// <summary>
        /// Возвращает исходную позицию с учетом копий
        /// </summary>
        public static INode MainPosition(this INode node)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            // Follows MainPositionId links one step at a time, e.g. copy B -> copy A -> main M,
            // and stops at the first node without a link. If a link points to an id the scene
            // cannot resolve, the last node that did resolve is returned.
            var mainPosition = node;
            Guid? mainPositionId;
            while ((mainPositionId = mainPosition.MainPositionId()) != null)
            {
                var newMainPosition = IoC.Scene.Node(mainPositionId.Value);
                if (newMainPosition is null)
                    break;
                mainPosition = newMainPosition;
            }

            return mainPosition;
        }

        /// <summary>
        /// Возвращает идентификатор основной позиции
        /// </summary>
        public static Guid? MainPositionId(this INode node)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            // Guid.Parse throws if the field holds text that is not a GUID.
            return node.CustomFields.HasField(MainPositionIdField)
                ? Guid.Parse(node.CustomFields[MainPositionIdField])
                : (Guid?)null;
        }

        /// <summary>
        /// Устанавливает идентификатор основной позиции
        /// </summary>
        public static void SetMainPositionId(this INode node, Guid mainPositionId)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            node.CustomFields[MainPositionIdField] = mainPositionId.ToString();
        }

        public static IEnumerable<PositionRib> Ribs(this INode node)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            var position = node.MainPosition();
            // A non-null attached property is the cached dictionary from an earlier parse; every
            // mutator sets it to null so the next call parses again.
            if (position[RibsField] != null)
                return ((Dictionary<Guid, PositionRib>)position[RibsField]).Values;
            var links = new Dictionary<Guid, PositionRib>();
            if (!string.IsNullOrEmpty(position.CustomFields[RibsField]))
            {
                // Each item is "ribId#hasColor". Items with fewer than two parts are skipped, and
                // a repeated rib id keeps its first entry. For example "a#True;b#False;a#False"
                // gives a with colour and b without.
                var items = position.CustomFields[RibsField].Split(';');
                foreach (var item in items)
                {
                    var parts = item.Split('#');
                    if (parts.Length >= 2)
                    {
                        var ribId = Guid.Parse(parts[0]);
                        if (!links.ContainsKey(ribId))
                        {
                            links.Add(ribId, new PositionRib
                            {
                                Position = position,
                                RibId = ribId,
                                HasPositionColor = bool.Parse(parts[1])
                            });
                        }
                    }
                }
            }
            // The parsed dictionary is cached on the main position, and its Values collection is
            // handed out, not a copy.
            position[RibsField] = links;
            return links.Values;
        }

        public static PositionRib Rib(this INode node, Guid ribId)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            var position = node.MainPosition();
            if (position[RibsField] != null)
            {
                var links = (Dictionary<Guid, PositionRib>)position[RibsField];
                // Reads straight from the cache, which avoids building the Values sequence that
                // Ribs returns.
                return links.ContainsKey(ribId) ? links[ribId] : null;
            }
            return position.Ribs().FirstOrDefault(l => l.RibId == ribId);
        }

        private static void RemovePaintingFromRib(this INode position, Guid ribId)
        {
            if (position == null)
                throw new ArgumentNullException(nameof(position));
            var p = position.MainPosition();
            // Works on a list copy, because the cache is set to null inside the loop.
            var links = p.Ribs().ToList();
            foreach (var link in links)
            {
                // Only a link to this rib that carries the colour flag is rewritten; a position
                // that doesn't colour the rib is left unchanged.
                if (link.RibId != ribId || !link.HasPositionColor)
                    continue;
                var value = new StringBuilder();
                for (var i = 0; i < links.Count; i++)
                {
                    var l = links[i];
                    if (value.Length != 0)
                        value.Append(';');
                    value.Append(l.RibId);
                    value.Append('#');
                    // The link to the rib is kept but its colour flag becomes False; the other
                    // links keep their flags.
                    value.Append(l.RibId != link.RibId && l.HasPositionColor);
                }
                p.CustomFields[RibsField] = value.ToString();
                p[RibsField] = null;
            }
        }

        public static void AddRib(this INode node, IRib rib, bool withColor = true)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            if (rib == null)
                throw new ArgumentNullException(nameof(rib));
            var position = node.MainPosition();
            var links = position.Ribs().ToList();
            // A rib that is already linked is left unchanged, including its colour flag, even when
            // withColor differs.
            if (links.Any(l => l.RibId == rib.Id))
                return;
            if (withColor)
            {
                // Before this position takes the colour, the colour flag is cleared from the rib
                // in every position node, so only one position colours a given rib.
                var allPositions = IoC.Scene.Nodes(Position.CodeValue).ToList();
                for (var i = 0; i < allPositions.Count; i++)
                    RemovePaintingFromRib(allPositions[i], rib.Id);
            }
            // The rib also keeps a reference back to the position that owns it, so rib-side code
            // can find it.
            rib[PaintingPositionField] = new PositionRib
            {
                Position = position,
                HasPositionColor = withColor,
                RibId = rib.Id
            };
            var value = position.CustomFields[RibsField] ?? string.Empty;
            if (value != string.Empty) value += ";";
            // The new link is appended in the same "ribId#bool" form that Ribs parses, e.g.
            // "a#True" plus rib b without colour gives "a#True;b#False".
            value += $"{rib.Id}#{withColor}";
            position.CustomFields[RibsField] = value;
            // Clears the cache so the next Ribs call includes the new link.
            position[RibsField] = null;
        }

        /// <summary>
        /// Writes links in the form Ribs parses, "ribId#True;ribId#False", with no separator before
        /// the first item.
        /// </summary>
        private static string SerializePositionRibs(IEnumerable<PositionRib> links)
        {
            var array = links.ToArray();
            var value = new StringBuilder();
            for (var i = 0; i < array.Length; i++)
            {
                var l = array[i];
                if (value.Length != 0)
                    value.Append(';');
                value.Append(l.RibId);
                value.Append('#');
                value.Append(l.HasPositionColor);
            }
            return value.ToString();
        }

        public static void RemoveRib(this INode node, Guid ribId)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            var position = node.MainPosition();
            var links = position.Ribs().ToList();
            var targetLink = links.FirstOrDefault(l => l.RibId == ribId);
            if (targetLink == null)
                return;
            // Rewrites the field from the still-cached links minus the target, then clears the
            // cache.
            position.CustomFields[RibsField] = SerializePositionRibs(position.Ribs().Where(l => l.RibId != targetLink.RibId));
            position[RibsField] = null;
            // The back-reference on the rib is removed only if the rib is still in the scene.
            var rib = IoC.Scene.Rib(targetLink.RibId);
            if (rib is not null)
                rib.RemoveAttachedProperty(PaintingPositionField);
        }

        public static IEnumerable<PositionEscapeWay> Escapeways(this INode node)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            var position = node.MainPosition();
            if (position[EscapewaysField] != null)
                return ((Dictionary<Guid, PositionEscapeWay>)position[EscapewaysField]).Values;
            var escapeways = new Dictionary<Guid, PositionEscapeWay>();
            if (!string.IsNullOrEmpty(position.CustomFields[EscapewaysField]))
            {
                // Each item is "ribId#type", where the type text is mapped by EscapewayType; a
                // repeated rib id keeps its first entry.
                var items = position.CustomFields[EscapewaysField].Split(';');
                foreach (var item in items)
                {
                    var parts = item.Split('#');
                    if (parts.Length >= 2)
                    {
                        var ribId = Guid.Parse(parts[0]);
                        if (!escapeways.ContainsKey(ribId))
                        {
                            var isReserveStr = parts[1];
                            escapeways.Add(ribId, new PositionEscapeWay
                            {
                                Position = position,
                                RibId = ribId,
                                Type = EscapewayType(isReserveStr)
                            });
                        }
                    }
                }
            }
            position[EscapewaysField] = escapeways;
            return escapeways.Values;
        }

        public static PositionEscapeWay Escapeway(this INode node, Guid ribId)
        {
            // Does not check node for null; a null node fails inside MainPosition with
            // ArgumentNullException.
            var position = node.MainPosition();
            if (position[EscapewaysField] != null)
            {
                var escapeways = (Dictionary<Guid, PositionEscapeWay>)position[EscapewaysField];
                return escapeways.ContainsKey(ribId) ? escapeways[ribId] : null;
            }
            return position.Escapeways().FirstOrDefault(l => l.RibId == ribId);
        }

        private static string EscapewayTypeStr(EscapewayTypes type)
        {
            // Reserve is written as "True" and Main as "False", the same text that
            // AddEscapeway(bool) writes; any other value, including combined flags, is written as
            // "Both".
            return type switch
            {
                EscapewayTypes.Reserve => bool.TrueString,
                EscapewayTypes.Main => bool.FalseString,
                _ => "Both"
            };
        }

        private static EscapewayTypes EscapewayType(string typeStr)
        {
            // The match is case-sensitive, so "true" or any unknown text reads back as Both.
            return typeStr switch
            {
                "True" => EscapewayTypes.Reserve,
                "False" => EscapewayTypes.Main,
                _ => EscapewayTypes.Both
            };
        }

        public static void AddEscapeway(this INode node, IRib rib, bool isReserve = false)
        {
            AddEscapeway(node, rib, isReserve ? EscapewayTypes.Reserve : EscapewayTypes.Main);
        }

        public static void AddEscapeway(this INode node, IRib rib, EscapewayTypes type)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            if (rib == null)
                throw new ArgumentNullException(nameof(rib));
            var position = node.MainPosition();
            // If the rib is already an escapeway, the new type is ORed with the existing one and
            // stored through SetEscapewayType instead of adding a second entry.
            var escapeway = position.Escapeways().ToList().FirstOrDefault(l => l.RibId == rib.Id);
            if (escapeway != null)
            {
                node.SetEscapewayType(rib, type | escapeway.Type);
                return;
            }
            var value = position.CustomFields[EscapewaysField] ?? string.Empty;
            if (value != string.Empty) value += ";";
            var typeStr = EscapewayTypeStr(type);
            value += $"{rib.Id}#{typeStr}";
            position.CustomFields[EscapewaysField] = value;
            // Any type other than plain Main marks the rib as having reserved escapeways.
            if (type != EscapewayTypes.Main)
            {
                rib.SetHasReservedEscapeways(true);
            }
            position[EscapewaysField] = null;
        }

        public static void SetEscapewayType(this INode node, IRib rib, EscapewayTypes type)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            if (rib == null)
                throw new ArgumentNullException(nameof(rib));
            var position = node.MainPosition();
            var link = position.Escapeways().ToList().FirstOrDefault(l => l.RibId == rib.Id);
            if (link == null)
            {
                // A rib that is not yet linked is added; AddEscapeway also sets the reserved flag,
                // so the flag is set twice here.
                node.AddEscapeway(rib, type);
                if (type != EscapewayTypes.Main)
                {
                    rib.SetHasReservedEscapeways(true);
                }
                return;
            }
            // An unchanged type leaves the field and the cache as they are.
            if (link.Type == type)
                return;
            var value = new StringBuilder();
            var links = position.Escapeways().ToList();
            for (var i = 0; i < links.Count; i++)
            {
                var l = links[i];
                if (value.Length != 0)
                    value.Append(';');
                value.Append(l.RibId);
                value.Append('#');
                // Only the matching rib gets the new type; the others are written back with their
                // parsed types, which turns any unrecognised text into "Both".
                if (l.RibId == rib.Id)
                    value.Append(EscapewayTypeStr(type));
                else
                    value.Append(EscapewayTypeStr(l.Type));
            }
            position.CustomFields[EscapewaysField] = value.ToString();
            if (type != EscapewayTypes.Main)
            {
                rib.SetHasReservedEscapeways(true);
            }
            position[EscapewaysField] = null;
        }

        public static void RemoveEscapeway(this INode node, Guid ribId)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            var position = node.MainPosition();
            var link = position.Escapeways().ToList().FirstOrDefault(l => l.RibId == ribId);
            if (link != null)
            {
                // Always set inside the loop, because link was found in the same cached list.
                EscapewayTypes? deletedEscapewayValue = null;
                var value = new StringBuilder();
                var links = position.Escapeways().ToList();
                for (var i = 0; i < links.Count; i++)
                {
                    var l = links[i];
                    if (l.RibId != link.RibId)
                    {
                        if (value.Length != 0)
                            value.Append(';');
                        value.Append(l.RibId);
                        value.Append('#');
                        value.Append(EscapewayTypeStr(l.Type));
                    }
                    else
                    {
                        deletedEscapewayValue = l.Type;
                    }
                }
                position.CustomFields[EscapewaysField] = value.ToString();

                // Removing a reserve or combined escapeway clears the rib's reserved flag to null;
                // removing a Main one leaves the flag alone.
                if (deletedEscapewayValue != EscapewayTypes.Main)
                {
                    var rib = IoC.Scene.Rib(ribId);
                    if (rib != null)
                        rib.SetHasReservedEscapeways(null);
                }
                position[EscapewaysField] = null;
            }
        }

        public static IEnumerable<PositionRescueRoute> RescueRoutes(this INode node)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            var position = node.MainPosition();
            // Rescue routes are cached as a list rather than a dictionary, because one rib can
            // carry several routes for different rescue parties.
            if (position[RescueRoutesField] != null)
                return (List<PositionRescueRoute>)position[RescueRoutesField];
            var links = new List<PositionRescueRoute>();
            if (!string.IsNullOrEmpty(position.CustomFields[RescueRoutesField]))
            {
                var items = position.CustomFields[RescueRoutesField].Split(';');
                foreach (var item in items)
                {
                    var parts = item.Split('#');
                    if (parts.Length >= 2)
                    {
                        var ribId = Guid.Parse(parts[0]);
                        var rescueRoute = new PositionRescueRoute
                        {
                            Position = position,
                            RibId = ribId,
                            RescuePartyId = parts[1]
                        };
                        links.Add(rescueRoute);
                        // Every party id read from the field is registered with the rescue party
                        // service on each fresh parse.
                        RescuePartyService.Default.RegisterRescuePartyId(rescueRoute.RescuePartyId);
                    }
                }
            }
            position[RescueRoutesField] = links;
            return links;
        }

        public static void AddRescueRoute(this INode node, IRib rib, string rescuePartyId)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            if (rib == null)
                throw new ArgumentNullException(nameof(rib));
            if (rescuePartyId == null)
                throw new ArgumentNullException(nameof(rescuePartyId));
            var position = node.MainPosition();
            var routes = position.RescueRoutes().ToList();
            // Only an exact rib and party pair counts as a duplicate; the same rib with another
            // party is added.
            if (routes.Any(l => l.RibId == rib.Id && l.RescuePartyId == rescuePartyId))
                return;
            RescuePartyService.Default.RegisterRescuePartyId(rescuePartyId);
            var value = position.CustomFields[RescueRoutesField] ?? string.Empty;
            if (value != string.Empty) value += ";";
            value += $"{rib.Id}#{rescuePartyId}";
            position.CustomFields[RescueRoutesField] = value;
            position[RescueRoutesField] = null;
        }

        public static void RemoveRescueRoute(this INode node, Guid ribId, string rescuePartyId)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            if (rescuePartyId == null)
                throw new ArgumentNullException(nameof(rescuePartyId));
            var position = node.MainPosition();
            var route = position.RescueRoutes().ToList().FirstOrDefault(l => l.RibId == ribId && l.RescuePartyId == rescuePartyId);
            if (route != null)
            {
                var value = new StringBuilder();
                // Every entry matching the rib and party pair is left out, so duplicates stored in
                // the text are removed together.
                foreach (var l in position.RescueRoutes())
                {
                    if (l.RibId == route.RibId && l.RescuePartyId == rescuePartyId)
                        continue;
                    if (value.Length != 0)
                        value.Append(';');
                    value.Append(l.RibId);
                    value.Append('#');
                    value.Append(l.RescuePartyId);
                }
                position.CustomFields[RescueRoutesField] = value.ToString();
                position[RescueRoutesField] = null;
            }
        }

        public static double Radius(this INode node)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            var position = node.MainPosition();
            var radius = position.CustomFields[RadiusField];
            // Stored with the invariant culture, so "2.5" is read the same under any UI culture.
            if (!string.IsNullOrEmpty(radius))
                return double.Parse(radius, CultureInfo.InvariantCulture);
            // A missing radius is filled with the configured default and written back on first
            // read.
            var radiusValue = PositionOptions.Default.DefaultRadius;
            position.SetRadius(radiusValue);
            return radiusValue;
        }

        public static void SetRadius(this INode node, double value)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            // Zero or negative values are ignored, so the stored radius stays positive.
            if (value <= 0)
                return;
            var position = node.MainPosition();
            position.CustomFields[RadiusField] = value.ToString(CultureInfo.InvariantCulture);
        }

        public static AccidentTypes AccidentType(this INode node)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            var position = node.MainPosition();
            var cfValue = position.CustomFields[AccidentTypeField];
            return !string.IsNullOrEmpty(cfValue)
                ? (AccidentTypes)int.Parse(cfValue, CultureInfo.InvariantCulture)
                : AccidentTypes.Fire;
        }

        public static void SetAccidentType(this INode node, AccidentTypes accidentType)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            var position = node.MainPosition();
            position.CustomFields[AccidentTypeField] = ((int)accidentType).ToString(CultureInfo.InvariantCulture);
        }

        public static void RenderWithCopies(this INode position)
        {
            if (position == null)
                throw new ArgumentNullException(nameof(position));
            // Copies matches on this node's Id, so called on the main position this renders it and
            // every copy that points straight at it.
            var copies = position.Copies();
            position.Render(false);
            for (var i = 0; i < copies.Count; i++)
                copies[i].Render(false);
        }

        public static void ImportOperatingPart(this INode position, ImportFromJsonPosition positionSource)
        {
            // Base fields come first, and they include SetName, which re-renders copies before the
            // precautions and routes are replaced.
            ImportBaseFieldsFromJson(position, positionSource);
            ImportPrecautionsFromJson(position, positionSource);
            position.SetAccidentPaths(positionSource.WaysOut);
            ImportRouteSettingsJson(position, positionSource);
        }

        private static void ImportPrecautionsFromJson(this INode position, ImportFromJsonPosition positionSource)
        {
            // Precautions and Routes are changed on the node passed in, not on its main position.
            position.Precautions.Clear();

            // A null guide leaves the precautions empty rather than keeping the old ones.
            if (positionSource.Guide == null) return;

            var responsiblePersonService = ResponsiblePersonsService.Default;
            var responsiblePersonIndex = responsiblePersonService.Persons.ToDictionary(rp => rp.Id);

            var orderedGuide = positionSource.Guide;
            if (positionSource.GuideOrderBy != null)
            {
                // Keys are sorted by their index in GuideOrderBy, and keys missing from it get -1
                // and sort first. For example, with keys "b","c","a" and order ["a","b"], the
                // result is c, a, b.
                orderedGuide = orderedGuide.OrderBy(p => positionSource.GuideOrderBy.IndexOf(p.Key)).ToDictionary(p => p.Key, p => p.Value);
            }

            foreach (var sg in orderedGuide)
            {
                var guide = sg.Value;
                var responsible = guide.Responsible;
                // A bad entry throws partway through, and precautions added before it stay in the
                // list.
                if (responsible == null) throw new ArgumentNullException("guide.responsible");
                if (responsible.Id == Guid.Empty) throw new ArgumentNullException("guide.responsible.id");
                if (string.IsNullOrEmpty(responsible.Position)) throw new ArgumentNullException("guide.responsible.position");

                // A responsible person unknown to the service is created and added to the service
                // and the local index; a known one gets the imported position text.
                if (!responsiblePersonIndex.ContainsKey(responsible.Id))
                {
                    var newPerson = new ResponsiblePersonModel { Id = responsible.Id, PersonPosition = responsible.Position };
                    responsiblePersonService.AddPerson(newPerson);
                    responsiblePersonIndex.Add(newPerson.Id, newPerson);
                }
                else
                {
                    var newPerson = responsiblePersonIndex[responsible.Id];
                    if (!string.IsNullOrEmpty(responsible.Position))
                        newPerson.PersonPosition = responsible.Position;
                }

                var person = responsiblePersonIndex[responsible.Id];
                var responsibles = new List<ResponsiblePerson>
                {
                    new ResponsiblePerson
                    {
                        Id = person.Id,
                        PersonPosition = person.PersonPosition,
                    }
                };
                position.Precautions.Add(new PrecautionsData
                {
                    Executors = responsibles,
                    PrecautionNumber = position.Precautions.Count + 1,
                    PrecautionAccept = guide.WaitForResponsibleNotified,
                    PrecautionComment = guide.Label,
                    Sensors = new List<Sensors>(),
                });
            }
        }

        private static void ImportBaseFieldsFromJson(this INode position, ImportFromJsonPosition positionSource)
        {
            // Description and additional info are always overwritten, even with null, while the
            // name changes only when a non-empty one is given.
            position.SetDescription(positionSource.Title);
            position.SetAccidentAdditionalInfo(positionSource.AdditionalInfo);

            if (!string.IsNullOrEmpty(positionSource.Name))
                position.SetName(positionSource.Name);

            // Only the exact text "NonReversible" gives Regular; any other text, or null, gives
            // Reversed.
            var ventType = positionSource.Type == "NonReversible" ? VentTypes.Regular : VentTypes.Reversed;
            position.SetVentType(ventType);

            if (!string.IsNullOrEmpty(positionSource.Color))
            {
                // Uses the WPF colour converter, so "#FF0000" or "Red" both work; text it cannot
                // parse throws.
                var color = (Color)ColorConverter.ConvertFromString(positionSource.Color);
                position.SetBackground(color);
            }

            if (!string.IsNullOrEmpty(positionSource.BorderColor))
            {
                var borderColor = (Color)ColorConverter.ConvertFromString(positionSource.BorderColor);
                position.SetBorderColor(borderColor);
            }


            // Values 0 to 2 are mapped (1 Fire, 2 Flood, 0 Other); values outside that range keep
            // the stored accident type.
            if (positionSource.AccidentType >= 0 && positionSource.AccidentType <= 2)
            {
                var accidentType = positionSource.AccidentType switch
                {
                    1 => AccidentTypes.Fire,
                    2 => AccidentTypes.Flood,
                    _ => AccidentTypes.Other
                };
                position.SetAccidentType(accidentType);
            }
        }

        private static void ImportRouteSettingsJson(this INode position, ImportFromJsonPosition positionSource)
        {
            position.Routes.Clear();

            if (positionSource.MissionsMineRescuers == null) return;

            var rescuePartyService = RescuePartyService.Default;

            foreach (var missionsKeyValue in positionSource.MissionsMineRescuers)
            {
                // The party list is read again on each pass, so a party added for an earlier
                // mission is found by a later one with the same department id.
                var rescueParties = rescuePartyService.RescueParties.OrderBy(p => p.DisplayName).ToList();
                if (missionsKeyValue.Value.Department == null) throw new ArgumentNullException("department");
                if (missionsKeyValue.Value.Department.Id == Guid.Empty) throw new ArgumentNullException("department.id");
                if (string.IsNullOrEmpty(missionsKeyValue.Value.Department.Name)) throw new ArgumentNullException("department.name");

                var rescueId = missionsKeyValue.Value.Department.Id.ToString();
                // An unknown department id becomes a new rescue party; a known one has its display
                // name replaced by the imported name.
                if (!rescueParties.Exists(r => r.Id == rescueId))
                {
                    rescuePartyService.AddRescueParty(new RescueParty { Id = rescueId, DisplayName = missionsKeyValue.Value.Department.Name });
                }
                else
                {
                    RescuePartyService.Default.RescueParty(rescueId).DisplayName = missionsKeyValue.Value.Department.Name;
                }
                // Each route links the mission id and description to the rescue party by the
                // department id text.
                position.Routes.Add(new RouteSettings { Id = missionsKeyValue.Value.Id, Route = missionsKeyValue.Value.Description, RescueParty = rescueId });
            }
        }
    }
}
