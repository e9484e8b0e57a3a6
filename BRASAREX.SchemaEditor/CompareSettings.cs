/*
 * Shared static state for scheme comparison: the ids of ribs and rib items created for it, and the
 * display modes switched off while it runs. The setters replace the stored id lists.
 * DeleteTemporaryObjects deletes those objects in one registered container command, clears the
 * lists and strips the highlight and tooltip text from every visible rib and rib item.
 * SaveAndDisableDisplayModes and EnableDisplayModes work as a pair: the first records the enabled
 * mode behind each of eight exclusive tokens and disables the modes, and the second re-enables the
 * recorded modes and forgets them. Because the state is static, only one set of comparison data is
 * held at a time.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal static class CompareSettings
    {
        public static bool IsOriginalSchema { get; set; }

        /// <summary>
        /// Replaces rather than appends, so a second call discards the ids from the first.
        /// </summary>
        public static void SetCreatedRibsIds(IEnumerable<Guid> createdRibsIds)
        {
            _createdRibsIds.Clear();
            _createdRibsIds.AddRange(createdRibsIds);
        }

        public static void SetCreatedRibItemsIds(IEnumerable<Guid> createdRibItemsIds)
        {
            _createdRibItemsIds.Clear();
            _createdRibItemsIds.AddRange(createdRibItemsIds);
        }

        public static void DeleteTemporaryObjects()
        {
            // All deletions share one container, so they execute and register as a single command.
            var deleteContainerCommand = new ContainerCommand();
            // Rib items are queued before ribs. Ids that no longer resolve to a scene object are
            // skipped.
            foreach (var ribItemId in _createdRibItemsIds)
            {
                var ribItem = IoC.Scene.RibItem(ribItemId);
                if (ribItem == null)
                    continue;

                deleteContainerCommand.Add(new DeleteCommand(ribItem));
            }

            foreach (var ribId in _createdRibsIds)
            {
                var rib = IoC.Scene.Rib(ribId);
                if (rib == null)
                    continue;

                deleteContainerCommand.Add(new DeleteCommand(rib));
            }
            // Executed and registered even when the container is empty, for example when every id
            // was already gone.
            deleteContainerCommand.Execute();
            deleteContainerCommand.Register();

            _createdRibItemsIds.Clear();
            _createdRibsIds.Clear();

            // Resets every visible rib and rib item, not only the created ones; hidden objects
            // keep their highlight and tooltip text.
            foreach (var rib in IoC.Scene.VisibleRibs())
            {
                rib.AuraColor = HighlightModes.None;
                rib.ToolTipInfo = string.Empty;
            }

            foreach (var ribItem in IoC.Scene.VisibleRibItems())
            {
                ribItem.AuraColor = HighlightModes.None;
                ribItem.ToolTipInfo = string.Empty;
            }
        }
        
        /// <summary>
        /// Re-enables the modes in recorded order and then clears the list, so a repeated call does
        /// nothing until modes are saved again.
        /// </summary>
        public static void EnableDisplayModes()
        {
            foreach (var displayMode in _displayModes)
            {
                IoC.Scene.EnableDisplayMode(displayMode);
            }
            _displayModes.Clear();
        }

        /// <summary>
        /// Tokens used to look up and disable display modes. Each token contributes at most one
        /// recorded mode.
        /// </summary>
        private static readonly Guid RibsFillsExclusiveTokenId = new Guid("117e56ee-d26f-4436-9cf5-45d852a12b87");
        private static readonly Guid RibEndNodesFillsExclusiveTokenId = new Guid("5946559f-014a-4ecc-851b-31ed5d67b367");
        private static readonly Guid RibEndNodesAuraExclusiveTokenId = new Guid("753dbdc0-6cc5-4433-9ee2-98ae293814f3");
        private static readonly Guid StationsAuraExclusiveTokenId = new Guid("9515cd5f-0b6f-408a-a26b-823a38c3a163");
        private static readonly Guid BulkheadsAuraExclusiveTokenId = new Guid("437dcc70-d07b-4f59-b2c5-c526b276d31f");
        private static readonly Guid ControlModeAuraExclusiveTokenId = new Guid("778e9cb1-94e8-4022-9dda-4b688ad4915f");
        private static readonly Guid FansAuraExclusiveTokenId = new Guid("d40562fc-40e7-4fb3-830d-5d7b498cb9be");
        private static readonly Guid AirflowsAuraExclusiveTokenId = new Guid("5f266992-2859-43d3-bc13-7f0705eb3521");
        private static readonly List<Guid> _createdRibsIds = new List<Guid>();
        private static readonly List<Guid> _createdRibItemsIds = new List<Guid>();
        private static readonly List<Guid> _displayModes = new List<Guid>();

        /// <summary>
        /// Records the token's enabled mode only if there is one; Guid.Empty means none was enabled
        /// and nothing is recorded. All modes of the token are disabled either way.
        /// </summary>
        private static void SaveAndDisableDisplayMode(Guid exclusiveTokenId)
        {
            var displayModeId = IoC.Scene.GetEnabledDisplayModeByExclusiveToken(exclusiveTokenId);
            if (displayModeId != Guid.Empty)
                _displayModes.Add(displayModeId);
            IoC.Scene.DisableDisplayModesByExclusiveToken(exclusiveTokenId);
        }
        
        /// <summary>
        /// The order of these calls is the order in which EnableDisplayModes later restores the
        /// modes.
        /// </summary>
        public static void SaveAndDisableDisplayModes()
        {
            SaveAndDisableDisplayMode(RibsFillsExclusiveTokenId);
            SaveAndDisableDisplayMode(RibEndNodesFillsExclusiveTokenId);
            SaveAndDisableDisplayMode(RibEndNodesAuraExclusiveTokenId);
            SaveAndDisableDisplayMode(StationsAuraExclusiveTokenId);
            SaveAndDisableDisplayMode(BulkheadsAuraExclusiveTokenId);
            SaveAndDisableDisplayMode(ControlModeAuraExclusiveTokenId);
            SaveAndDisableDisplayMode(FansAuraExclusiveTokenId);
            SaveAndDisableDisplayMode(AirflowsAuraExclusiveTokenId);
        }
    }
}
