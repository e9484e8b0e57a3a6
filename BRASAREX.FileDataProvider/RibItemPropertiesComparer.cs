/*
 * Compares two rib items that act as fans or bulkheads and returns a change message, and puts a
 * highlighted copy of an item on the scene to mark it as added or deleted. CompareProperties
 * chooses the set of fields from the old item's template: fan, seal bulkhead, or bulkhead with a
 * vent window. Each helper passes its list to CompareService.Compare and returns the result's
 * Message. Items whose template has neither the fan nor the bulkhead flag give an empty string,
 * which callers treat as unchanged. AddNew places the copy on the scene rib that has the source
 * rib's Id.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.FileDataProvider
{
    internal class RibItemPropertiesComparer : IVisualObjectPropertiesComparer
    {
        /// <summary>
        /// The language flag is read once, when the comparer is constructed, so both tooltip texts
        /// keep that language for the life of the instance.
        /// </summary>
        public readonly string ToolTipAdded = IoC.LanguageIsEnglish ? "New object" : "Новый объект";
        public readonly string ToolTipDeleted = IoC.LanguageIsEnglish ? "Object was deleted" : "Объект был удален";

        /// <summary>
        /// Only the old item's template picks the branch; the new item's template is never checked.
        /// The fan flag is tested first, so a template with both the fan and bulkhead flags is
        /// compared as a fan.
        /// </summary>
        public string CompareProperties(IVisualObject oldObject, IVisualObject newObject)
        {
            // Any argument that is not an IRibItem, null included, throws ArgumentNullException
            // naming the pattern variable.
            if (oldObject is not IRibItem oldRibItem)
            {
                throw new ArgumentNullException(nameof(oldRibItem));
            }

            if (newObject is not IRibItem ribItem)
            {
                throw new ArgumentNullException(nameof(ribItem));
            }

            if (oldRibItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsFanProperty))
            {
                return CompareFanProperties(oldRibItem, ribItem);
            }

            // The seal check happens only inside the bulkhead branch, so a template with the seal
            // flag but no bulkhead flag falls through to the empty result.
            if (oldRibItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsBulkheadProperty))
            {
                return oldRibItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsSealProperty)
                    ? CompareSealProperties(oldRibItem, ribItem)
                    : CompareBulkheadWithVentWindowProperties(oldRibItem, ribItem);
            }

            return string.Empty;
        }

        /// <summary>
        /// isDeleted picks both the highlight mode and the tooltip. Only the segment offset and
        /// ItemCode are copied from the source item, and the returned Id is the one the caller
        /// records for the copy.
        /// </summary>
        public Guid AddNew(IVisualObject newObject, bool isDeleted = false)
        {
            if (newObject is not IRibItem ribItem)
            {
                throw new ArgumentNullException(nameof(ribItem));
            }

            var createdRibItem = new RibItem
            {
                RibSegmentOffset = ribItem.RibSegmentOffset,
                AuraColor = isDeleted ? HighlightModes.Deleted : HighlightModes.Added,
                ToolTipInfo = isDeleted ? ToolTipDeleted : ToolTipAdded,
                ItemCode = ribItem.ItemCode
            };
            // This is called after ItemCode has been set, so the refresh runs on the copied code.
            createdRibItem.RefreshTemplate();

            // The host rib is looked up on the scene by the source rib's Id. Rib copies keep that
            // Id, so a rib added earlier in the same comparison can be found here.
            var createdRib = IoC.Scene.Rib(ribItem.Rib.Id);
            var segmentIndex = ribItem.RibSegment.Index;
            // For example, a source item in segment 3 of a rib that has only 2 segments on the
            // scene goes to segment 0. First() throws if the rib has no segments at all.
            var ribSegment = createdRib.Segments.Count > segmentIndex ? createdRib.Segments[segmentIndex] : createdRib.Segments.First();
            ribSegment.AddItem(createdRibItem, true);
            // The cast is needed to read the Id through IObjectWithId.
            return (createdRibItem as IObjectWithId).Id;
        }

        /// <summary>
        /// The fan type and template are always compared. Curves and speed are compared only when
        /// both items use PressureCurve, and pressure only when both use FixedPressure. So a change
        /// from FixedPressure to PressureCurve compares just the type and template, and values that
        /// belong to different modes are never set against each other.
        /// </summary>
        private string CompareFanProperties(IRibItem oldRibItem, IRibItem ribItem)
        {
            var oldFanType = FanProperties.FanType(oldRibItem);
            var fanType = FanProperties.FanType(ribItem);
            var fieldsToCompare = new List<ComparedFields>()
            {
                ComparedFields.FanType,
                ComparedFields.FanTemplate
            };
            if (oldFanType == FanTypes.PressureCurve && fanType == FanTypes.PressureCurve)
            {
                fieldsToCompare.Add(ComparedFields.FanCurves);
                fieldsToCompare.Add(ComparedFields.FanSpeed);
            }
            if (oldFanType == FanTypes.FixedPressure && fanType == FanTypes.FixedPressure)
            {
                fieldsToCompare.Add(ComparedFields.FanPressure);
            }
            return CompareService.Compare(oldRibItem, ribItem, fieldsToCompare.ToArray()).Message;
        }

        /// <summary>
        /// The resistance calculation type and the bulkhead resistance are compared for every seal.
        /// </summary>
        private string CompareSealProperties(IRibItem oldRibItem, IRibItem ribItem)
        {
            var oldSealType = BulkheadProperties.RCalculationType(oldRibItem);
            var sealType = BulkheadProperties.RCalculationType(ribItem);
            var fieldsToCompare = new List<ComparedFields>
            {
                ComparedFields.RType,
                ComparedFields.BulkheadR
            };
            // Permeability is compared only when both seals use the design calculation.
            if (oldSealType == AirRCalculationTypes.ByDesign && sealType == AirRCalculationTypes.ByDesign)
            {
                fieldsToCompare.Add(ComparedFields.AirPermeability);
            }
            return CompareService.Compare(oldRibItem, ribItem, fieldsToCompare.ToArray()).Message;
        }

        /// <summary>
        /// Uses the same resistance checks as CompareSealProperties, but the extra design-only
        /// field here is the vent window area instead of permeability.
        /// </summary>
        private string CompareBulkheadWithVentWindowProperties(IRibItem oldRibItem, IRibItem ribItem)
        {
            var oldSealType = BulkheadProperties.RCalculationType(oldRibItem);
            var sealType = BulkheadProperties.RCalculationType(ribItem);
            var fieldsToCompare = new List<ComparedFields>()
            {
                ComparedFields.RType,
                ComparedFields.BulkheadR
            };
            // The window area is compared only when both sides use the design resistance
            // calculation.
            if (oldSealType == AirRCalculationTypes.ByDesign && sealType == AirRCalculationTypes.ByDesign)
            {
                fieldsToCompare.Add(ComparedFields.VentWindowArea);
            }
            return CompareService.Compare(oldRibItem, ribItem, fieldsToCompare.ToArray()).Message;
        }
    }
}
