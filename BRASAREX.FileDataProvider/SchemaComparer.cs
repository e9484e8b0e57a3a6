/*
 * Diffs a schema DTO against the visible ribs and rib items on the scene and marks the
 * differences. Compare converts the DTO, switches the projection to the schema's options, compares
 * ribs and then the allowed rib items, and then restores the projection captured when the comparer
 * was constructed. isOriginal sets the direction. When it is false, the schema is the newer side:
 * scene objects missing from it are marked deleted, and schema-only objects are copied onto the
 * scene as added. When it is true, the schema is the original: scene-only objects are marked
 * added, and schema-only objects are copied onto the scene as deleted. The Ids of the copies are
 * collected in the two lists.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.FileDataProvider
{
    internal class SchemaComparer
    {
        /// <summary>
        /// Both lists grow across Compare calls on the same instance, and nothing here clears them.
        /// </summary>
        public List<Guid> CreatedRibsIds { get; }= new List<Guid>();
        public List<Guid> CreatedRibItemsIds { get; } = new List<Guid>();
        /// <summary>
        /// These fields are captured in the constructor. The projection restored after each Compare
        /// is the one active when this instance was created, not when Compare was called.
        /// </summary>
        private readonly ProjectionTypes _projectionType;
        private readonly double _northAngle;
        private readonly double _xoyAngle;
        private readonly double _yDistortion;
        private readonly double _zAngle;
        private readonly double _zDistortion;

        public SchemaComparer()
        {
            _projectionType = IoC.Geolocation.ProjectionType;
            _northAngle = IoC.Geolocation.GroundRotationAngle;
            _xoyAngle = IoC.Geolocation.OYAngle;
            _yDistortion = IoC.Geolocation.OYDistortion;
            _zAngle = IoC.Geolocation.OverheadAngle;
            _zDistortion = IoC.Geolocation.OZDistortion;
        }

        /// <summary>
        /// Keeps only items whose template has the fan, bulkhead or seal flag. The same filter is
        /// applied to the scene items and the schema items, so other item kinds never show up as
        /// added or deleted.
        /// </summary>
        private static IEnumerable<IRibItem> AllowedRibItems(IEnumerable<IRibItem> ribItems)
        {
            return ribItems.Where(i => (i.Template.HasPropertyEnabled(RibItemTemplateBase.IsFanProperty)
                            || i.Template.HasPropertyEnabled(RibItemTemplateBase.IsBulkheadProperty)
                            || i.Template.HasPropertyEnabled(RibItemTemplateBase.IsSealProperty)));
        }

        /// <summary>
        /// Only the value "1" gives Oblique. Any other value, or a missing option, gives Parallel.
        /// </summary>
        private static ProjectionTypes GetProjectionType(List<SchemaOptionDto> options, string name)
        {
            return options.Find(o => o.Name == name)?.Value == "1" ? ProjectionTypes.Oblique : ProjectionTypes.Parallel;
        }

        private static double GetDoubleOption(List<SchemaOptionDto> options, string name)
        {
            return CommonUtils.StringToDouble(options.Find(o => o.Name == name)?.Value);
        }

        /// <summary>
        /// Options are looked up by exact name, and the first match is used.
        /// </summary>
        private static void ApplyProjectionSettings(SchemaDto schema)
        {
            var options = schema.Options.ToList();
            var projectionType = GetProjectionType(options, "ProjectionType");
            var northAngle = GetDoubleOption(options, "AngleBetweenNorthAndVertical");
            var xoyAngle = GetDoubleOption(options, "OYAngle");
            var yDistortion = GetDoubleOption(options, "OYDistortion");
            var zAngle = GetDoubleOption(options, "OverheadAngle");
            var zDistortion = GetDoubleOption(options, "OZDistortion");
            IoC.MessageMediator.Send(new BRASAREX.WelmeRen.Common.Shell.Services.MessageService.Messages.ApplyProjectionSettingsMessage(
                projectionType,
                northAngle,
                xoyAngle,
                yDistortion,
                zAngle,
                zDistortion
            ));
        }

        private void RestoreProjectionSettings()
        {
            IoC.MessageMediator.Send(new BRASAREX.WelmeRen.Common.Shell.Services.MessageService.Messages.ApplyProjectionSettingsMessage(
                _projectionType,
                _northAngle,
                _xoyAngle,
                _yDistortion,
                _zAngle,
                _zDistortion
            ));
        }

        /// <summary>
        /// RestoreProjectionSettings runs only if both comparisons finish. An exception in between
        /// leaves the schema's projection applied.
        /// </summary>
        public void Compare(SchemaDto schema, bool isOriginal = false)
        {
            var converter = new DtoConverter();
            // The third element of the tuple is not used.
            var (dataRibs, dataRibItems, _) = converter.ConvertFromDtoToData(schema);

            ApplyProjectionSettings(schema);
            // Ribs are compared before items, so any rib copy already exists on the scene when
            // RibItemPropertiesComparer.AddNew looks up the host rib. ToDictionary throws if two
            // schema ribs share an Id.
            CompareRibs(dataRibs.ToDictionary(r => r.Id), isOriginal);
            CompareRibItems(AllowedRibItems(dataRibItems).ToDictionary(ri => ri.Id), isOriginal);
            RestoreProjectionSettings();
        }

        /// <summary>
        /// Objects are matched by Id. For example, with isOriginal false, a rib only on the scene
        /// is marked deleted, a rib only in the schema is copied onto the scene as added, and a rib
        /// in both with a differing field gets the change message.
        /// </summary>
        private void CompareRibs(IDictionary<Guid, IRib> ribs, bool isOriginal = false)
        {
            var comparer = new RibPropertiesComparer();
            var sceneRibs = IoC.Scene.VisibleRibs().ToDictionary(r => r.Id);
            var originalRibs = isOriginal ? ribs : sceneRibs;
            var newRibs = isOriginal ? sceneRibs : ribs;

            foreach (var originalRib in originalRibs.Values)
            {
                // This object has no match on the new side.
                if (!newRibs.ContainsKey(originalRib.Id))
                {
                    // When the scene is the original side, the scene rib itself is marked. When
                    // the schema is the original, the rib is not on the scene, so a deleted copy
                    // is added instead.
                    if (!isOriginal)
                    {
                        originalRib.AuraColor = HighlightModes.Deleted;
                        originalRib.ToolTipInfo = comparer.ToolTipDeleted;
                    }
                    else
                    {
                        var ribId = comparer.AddNew(originalRib, true);
                        CreatedRibsIds.Add(ribId);
                    }

                    continue;
                }

                var newRib = newRibs[originalRib.Id];
                var message = comparer.CompareProperties(originalRib, newRib);
                // An empty message means no compared field differs.
                if (string.IsNullOrEmpty(message))
                {
                    continue;
                }

                // The highlight always goes to whichever of the pair is on the scene: originalRib
                // when the scene is the original, newRib otherwise.
                if (!isOriginal)
                {
                    originalRib.AuraColor = HighlightModes.Changed;
                    originalRib.ToolTipInfo = message;
                }
                else
                {
                    newRib.AuraColor = HighlightModes.Changed;
                    newRib.ToolTipInfo = message;
                }
            }

            // This second pass finds objects that exist only on the new side.
            foreach (var newRib in newRibs.Values)
            {
                if (originalRibs.ContainsKey(newRib.Id))
                {
                    continue;
                }

                // Here a schema-only rib is not on the scene, so a copy is added. In the other
                // direction, the rib is already on the scene and is only marked.
                if (!isOriginal)
                {
                    var ribId = comparer.AddNew(newRib);
                    CreatedRibsIds.Add(ribId);
                }
                else
                {
                    newRib.AuraColor = HighlightModes.Added;
                    newRib.ToolTipInfo = comparer.ToolTipAdded;
                }   
            }
        }

        /// <summary>
        /// Follows the same matching rules as CompareRibs for the filtered rib items. Seal items
        /// without the bulkhead flag always give an empty message here, so they are only ever
        /// reported as added or deleted.
        /// </summary>
        private void CompareRibItems(IDictionary<Guid, IRibItem> ribItems, bool isOriginal = false)
        {
            var comparer = new RibItemPropertiesComparer();
            var sceneRibItems = AllowedRibItems(IoC.Scene.VisibleRibItems()).ToDictionary(ri => ri.Id);
            var originalRibItems = isOriginal ? ribItems : sceneRibItems;
            var newRibItems = isOriginal ? sceneRibItems : ribItems;
            foreach (var originalRibItem in originalRibItems.Values)
            {
                if (!newRibItems.ContainsKey(originalRibItem.Id))
                {
                    if (!isOriginal)
                    {
                        originalRibItem.AuraColor = HighlightModes.Deleted;
                        originalRibItem.ToolTipInfo = comparer.ToolTipDeleted;
                    }
                    else
                    {
                        var ribItemId = comparer.AddNew(originalRibItem, true);
                        CreatedRibItemsIds.Add(ribItemId);
                    }

                    continue;
                }

                var newRibItem = newRibItems[originalRibItem.Id];
                var message = comparer.CompareProperties(originalRibItem, newRibItem);
                if (string.IsNullOrEmpty(message))
                {
                    continue;
                }

                if (!isOriginal)
                {
                    originalRibItem.AuraColor = HighlightModes.Changed;
                    originalRibItem.ToolTipInfo = message;
                }
                else
                {
                    newRibItem.AuraColor = HighlightModes.Changed;
                    newRibItem.ToolTipInfo = message;
                }
            }

            foreach (var newRibItem in newRibItems.Values)
            {
                if (originalRibItems.ContainsKey(newRibItem.Id))
                {
                    continue;
                }

                if (!isOriginal)
                {
                    var ribItemId = comparer.AddNew(newRibItem);
                    CreatedRibItemsIds.Add(ribItemId);
                    // The continue skips the marking below, which applies only to items already on
                    // the scene.
                    continue;
                }

                newRibItem.AuraColor = HighlightModes.Added;
                newRibItem.ToolTipInfo = comparer.ToolTipAdded;
            }
        }
    }
}
