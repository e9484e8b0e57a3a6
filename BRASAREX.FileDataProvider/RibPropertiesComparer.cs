/*
 * Compares two ribs over a fixed list of twelve fields, and creates a highlighted copy of a rib on
 * the scene to show it as added or deleted. CompareProperties returns CompareService's message,
 * which is empty when no listed field differs. AddNew builds the copy from new end nodes that copy
 * the source's location and elevation. It keeps the source Id, sets the copy on the current layer
 * level, adds the rib and both end nodes to the scene, and then copies the inner node locations.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;
using System;

namespace BRASAREX.FileDataProvider
{
    internal partial class RibPropertiesComparer : IVisualObjectPropertiesComparer
    {
        /// <summary>
        /// The tooltip language is fixed when the comparer is constructed.
        /// </summary>
        public readonly string ToolTipAdded = IoC.LanguageIsEnglish ? "New rib" : "Новая выработка";
        public readonly string ToolTipDeleted = IoC.LanguageIsEnglish ? "Rib was deleted" : "Выработка была удалена";

        /// <summary>
        /// Only the location of each inner node is copied, in the order the source lists them. A
        /// rib with no inner nodes returns at once.
        /// </summary>
        private static void CreateInnerNodes(IRib rib, IRib createdRib)
        {
            if (rib.InnerNodes.Count == 0)
            {
                return;
            }
            
            foreach (var innerNode in rib.InnerNodes)
            {
                createdRib.AddInnerNode(innerNode.Location);
            }
        }

        /// <summary>
        /// Any argument that is not an IRib, null included, throws ArgumentNullException.
        /// </summary>
        public string CompareProperties(IVisualObject oldObject, IVisualObject newObject)
        {
            if (oldObject is not IRib oldRib)
            {
                throw new ArgumentNullException(nameof(oldRib));
            }

            if (newObject is not IRib rib)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            return CompareService.Compare(oldRib, rib, new[]
            {
                ComparedFields.Name, ComparedFields.Number, ComparedFields.Layer, ComparedFields.Type,
                ComparedFields.RType, ComparedFields.Resistance, ComparedFields.Length, ComparedFields.Perimeter,
                ComparedFields.CrossSectionArea, ComparedFields.FrictionFactor, ComparedFields.HasPlumbing,
                ComparedFields.HasDuctwork
            }).Message;
        }

        /// <summary>
        /// The copy reuses the source rib's Id. This lets rib items copied later find this rib on
        /// the scene by that Id.
        /// </summary>
        public Guid AddNew(IVisualObject newObject, bool isDeleted = false)
        {
            if (newObject is not IRib rib)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            // New node objects are built so the copy does not share end nodes with the source rib.
            var fromNode = new RibEndNode
            {
                Location = rib.FromNode.Location,
                Elevation = rib.FromNode.Elevation
            } as IRibEndNode;

            var toNode = new RibEndNode
            {
                Location = rib.ToNode.Location,
                Elevation = rib.ToNode.Elevation
            } as IRibEndNode;

            var createdRib = new Rib
            {
                Id = rib.Id,
                AuraColor = isDeleted ? HighlightModes.Deleted : HighlightModes.Added,
                ToolTipInfo = isDeleted ? ToolTipDeleted : ToolTipAdded,
                FromNode = fromNode,
                ToNode = toNode
            };

            // The copy goes on the scene's current level, whatever level the source rib had.
            createdRib.SetLayerLevel(IoC.Scene.CurrentLayer.CurrentLevel);
            // The rib and its two end nodes are added to the scene one by one. Inner nodes are
            // added last, after both ends exist.
            IoC.Scene.AddVisualObject(createdRib);
            IoC.Scene.AddVisualObject(createdRib.FromNode);
            IoC.Scene.AddVisualObject(createdRib.ToNode);
            CreateInnerNodes(rib, createdRib);

            return createdRib.Id;
        }
    }
}
