using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Represents current schema. Scene allows to manipulate schema: add(remove) objects, switch visibility on and of. Contains all schema info.
    /// </summary>
    public interface IScene
    {
        /// <summary>
        /// When true, scene actions leave the current tab unchanged; compare
        /// ISceneCommand.NotChangeTab.
        /// </summary>
        bool SupressTabChange { get; set; }

        /// <summary>
        /// Suspends refresh firing until Action is finished. After that refresh is fired automatically.
        /// </summary>
        void PostponeRefresh(Action action);

        /// <summary>
        /// False while refresh is postponed.
        /// </summary>
        bool RefreshIsAllowed { get; }
        /// <summary>
        /// Refreshes after a load. raiseSceneReloaded fires SceneReloaded, and isMerged marks a
        /// merge load.
        /// </summary>
        void RefreshAfterLoading(bool raiseSceneReloaded, bool isMerged);

        /// <summary>
        /// Redraws only objects whose HasInvalidRendering flag is set.
        /// </summary>
        void RefreshObjectsWithInvalidRendering();

        /// <summary>
        /// Enables display mode with execution of ISceneDisplayMode.Apply of the mode
        /// </summary>
        /// <param name="displayModeId"></param>
        /// <exception cref="InvalidOperationException">display mode is not known in instance</exception>
        /// <returns></returns>
        bool EnableDisplayMode(Guid displayModeId);

        /// <summary>
        /// Disables display mode
        /// </summary>
        /// <param name="displayModeId"></param>
        /// <exception cref="InvalidOperationException">display mode is not known in instance</exception>
        void DisableDisplayMode(Guid displayModeId);

        /// <summary>
        /// Disables every mode that carries this exclusive token.
        /// </summary>
        void DisableDisplayModesByExclusiveToken(Guid exclusiveTokenId);

        /// <summary>
        /// Return enabled display mode id by exclusive token id
        /// </summary>
        Guid GetEnabledDisplayModeByExclusiveToken(Guid exclusiveTokenId);

        /// <summary>
        /// Usually invoked from editing panel
        /// </summary>
        void EnabledDisplayEditMode();

        /// <summary>
        /// Raised when a display mode is enabled or disabled.
        /// </summary>
        event EventHandler<DisplayModeChangedEventArgs> DisplayModeChanged;

        /// <summary>
        /// Indicates if display mode for nodes is enabled
        /// </summary>
        bool IsDisplayPipeNodeObjectsEnabled();

        /// <summary>
        /// Returns true if the given display mode is enabled
        /// </summary>
        bool HasDisplayModeEnabled(Guid displayModeId);

        /// <summary>
        /// Indicates if all layers are movable.
        /// Setting up of the value changes IsMovable property for the points and measured peaces in all layers
        /// </summary>
        bool IsAllLayersMovable { get; set; }

        /// <summary>
        /// Indicates if all layers are editable.
        /// Setting up of the value changes IsEditable property for the objects in all layers
        /// </summary>
        bool IsAllLayersEditable { get; set; }

        /// <summary>
        /// Indicates if all layers are visible.
        /// Setting up of the value changes IsVisible property for the objects in all layers
        /// </summary>
        bool IsAllLayersVisible { get; set; }

        /// <summary>
        /// Restores default options for the scene
        /// </summary>
        void SetDefaultOptions();

        //
        //  Category 2. Display mode management
        //

        /// <summary>
        /// Make instance of the display mode available in the scene
        /// </summary>
        ISceneDisplayMode RegisterDisplayMode(ISceneDisplayMode displayMode);

        /// <summary>
        /// Make display mode unawailable in the scene
        /// </summary>
        /// <param name="displayModeId"></param>
        void UnregisterDisplayMode(Guid displayModeId);

        /// <summary>
        /// Modes added through RegisterDisplayMode.
        /// </summary>
        IEnumerable<ISceneDisplayMode> DisplayModes { get; }

        /// <summary>
        /// List od disabled display modes. Used when display mode state is being switched to playback mode.
        /// </summary>
        List<Tuple<Guid, ISceneDisplayMode>> DisabledDisplayModes { get; set; }
        
        /// <summary>
        /// Indicator fields put aside while playback mode is active, keyed by Guid.
        /// </summary>
        List<Tuple<Guid, object>> DisabledIndicatorsField { get; set; }

        List<Tuple<Guid, object>> DisabledIndicatorsCustomField { get; set; }

        //
        // Category 3. Layers
        //

        /// <summary>
        /// Adds the given layer at the top of layer collection
        /// </summary>
        ILayer AddLayer(ILayer layer);

        /// <summary>
        /// Removes the layer from the scene's layer list.
        /// </summary>
        void RemoveLayer(ILayer layer);

        /// <summary>
        /// Raises when SceneLayer list is changed
        /// </summary>
        event EventHandler LayerListChanged;

        /// <summary>
        /// Clear and Add change the CurrentMineSections dictionary one call at a time.
        /// </summary>
        void ClearCurrentMineSections();
        void AddCurrentMineSection(MineSection mineSection);

        /// <summary>
        /// Current sections should correspond only to the current mechanism
        /// Currently it is of type DataQuery which depends on current mehcanism id
        /// </summary>
        void ChangeCurrentMineSections(IEnumerable<MineSection> mineSections);
        /// <summary>
        /// Raised after current mine sections change.
        /// </summary>
        event EventHandler CurrentMineSectionsChanged;

        /// <summary>
        /// Mine section which is shown in the mechanism display mode
        /// </summary>
        MineSection MineSectionShown { get; set; }

        /// <summary>
        /// Raises when mine section shown is changed
        /// </summary>
        event EventHandler MineSectionShownChanged;

        /// <summary>
        /// Adds the object to the scene.
        /// </summary>
        void AddVisualObject(IVisualObject visualObject);
        /// <summary>
        /// Returns the delete handlers that were used, so a caller can Restore them on undo.
        /// </summary>
        IEnumerable<IVisualObjectDeleteHandler> RemoveVisualObject(IVisualObject visualObject);

        /// <summary>
        /// Event holds information about changing the SceneNodeObjectCollection with new object
        /// added or changing set to the type of operation
        /// </summary>
        event EventHandler<VisualObjectEventArgs> VisualObjectAdded;

        /// <summary>
        /// Raises VisualObjectAdded event
        /// </summary>
        void RaiseVisualObjectAdded(params IVisualObject[] targetObjects);

        /// <summary>
        /// Event holds information about changing SceneNodeObjectCollection when any node is deleted
        /// </summary>
        event EventHandler<VisualObjectEventArgs> VisualObjectRemoved;

        /// <summary>
        /// Event holds information about changeing SceneNodeObjectCollection when changing any information in any node
        /// </summary>
        event EventHandler<VisualObjectEventArgs> VisualObjectChanged;

        /// <summary>
        /// Raises when schema was reloaded from local file or load from web service
        /// </summary>
        event EventHandler<SceneReloadedArgs> SceneReloaded;

        /// <summary>
        /// Suspend and Resume are used as a pair to batch change events.
        /// </summary>
        void RaiseVisualObjectChanged(params object[] targetObjects);
        void RaiseVisualObjectRemoved(params IVisualObject[] targetObjects);
        void SuspendVisualObjectChangedEvent();
        void ResumeVisualObjectEvents();
        /// <summary>
        /// AllObjects includes hidden objects, while VisibleObjects does not.
        /// </summary>
        IEnumerable<IVisualObject> AllObjects();
        IEnumerable<IVisualObject> VisibleObjects();

        /// <summary>
        /// Single-object lookups by Guid.
        /// </summary>
        IRib Rib(Guid ribId);
        IRibItem RibItem(Guid ribItemId);
        /// <summary>
        /// Ribs, VisibleRibs and AllRibs are separate views of the ribs.
        /// </summary>
        IList<IRib> Ribs();
        IList<IRib> VisibleRibs();
        IList<IRib> AllRibs();
        IEnumerable<INodeRefMark> RefMarks();
        IEnumerable<INode> Nodes();
        IList<INode> VisibleNodes();
        IList<INodeRefMark> VisibleRefMarks();
        IList<INode> InvisibleNodes();
        IList<INode> AllNodes();
        INode Node(Guid nodeId);
        IEnumerable<IRibItem> RibItems();
        IEnumerable<IRibItem> VisibleRibItems();
        /// <summary>
        /// Filters rib items by their integer code.
        /// </summary>
        IEnumerable<IRibItem> RibItems(int ribItemCode);
        IEnumerable<INode> Nodes(int nodeCode);
        IEnumerable<IRibEndNode> RibEndNodes();
        IList<IRibEndNode> VisibleRibEndNodes();
        IRibEndNode RibEndNode(Guid ribEndNodeId);
        /// <summary>
        /// Source of objects for text search.
        /// </summary>
        IEnumerable<ITextSearchable> TextSearchableObjects();

        /// <summary>
        /// Are the very last object which has been selected
        /// </summary>
        IVisualObject LastSelected { get; set; }

        /// <summary>
        /// Returns list of selected objects
        /// </summary>
        IEnumerable<IVisualObject> SelectedObjects { get; }

        /// <summary>
        /// Selection changes feed the SelectionChanged event.
        /// </summary>
        bool IsSelected(IVisualObject visualObject);
        void AddSelectedObject(params IVisualObject[] visualObjects);
        void RemoveSelectedObject(params IVisualObject[] visualObjects);
        void ClearSelection();


        /// <summary>
        /// Background images drawn under the scene.
        /// </summary>
        IEnumerable<IBackgroundImage> BackgroundImages { get; }

        IEnumerable<ILayer> Layers { get; }

        /// <summary>
        /// Ends of the layer stack; AddLayer puts new layers at the top.
        /// </summary>
        ILayer TopLayer { get; }
        ILayer BottomLayer { get; }

        /// <summary>
        /// Contains all minesections for all mechanisms with min and max minesecvalue for correct redrawing scene
        /// </summary>
        Dictionary<Guid, MineSection> CurrentMineSections { get; }

        /// <summary>
        /// Objects in the scene that are not ribs or nodes.
        /// </summary>
        IEnumerable<IVisualObject> OtherVisualObjects { get; }

        /// <summary>
        /// Objects that show messages on the scene.
        /// </summary>
        IEnumerable<IVisualObject> MessageVisualObjects { get; }

        /// <summary>
        /// Object is drawn when the layer is changed. Later for drawing this object OnLayerChange will be invoked.
        /// </summary>
        ILayer CurrentLayer { get; set; }

        /// <summary>
        /// Saved view frames that can be returned to.
        /// </summary>
        IEnumerable<IViewFrame> ViewFrames { get; }

        void AddViewFrame(IViewFrame viewFrame);
        void RemoveViewFrame(IViewFrame viewFrame);

        /// <summary>
        /// Raised through RaiseSelectionChanged.
        /// </summary>
        event EventHandler SelectionChanged;

        /// <summary>
        /// This method is used to suspend or postpone refreshing all displayed objects when it's logically really needed,
        /// for example, when all objects are being selected by way when refreshing would be done many times, ot it postpones refreshing to be one time.
        /// When while work of a method, seleection is changed multiple times(for example for each selected object), objects refreshing should be done at the very end, that is todo method "afterAction" methos is a postppaned method to be invoked to perfrom refreching
        /// </summary>
        /// <example>
        /// <code language="cs">
        /// public void SelectAll()
        /// {
        ///     PostponeSelectedObjectChanged(
        ///        () =>
        ///        {
        ///             foreach (IVisualObject visualObject in AllObjects())
        ///                 visualObject.IsSelected = (visualObject.IsVisible && visualObject.IsEnabled);
        ///             RaiseSelectionChanged();
        ///         })
        ///     );
        ///}
        /// </code>
        /// </example>
        void PostponeSelectedObjectChanged(Action afterAction);
        /// <summary>
        /// Raises SelectionChanged; inside PostponeSelectedObjectChanged it should run once at the
        /// end.
        /// </summary>
        void RaiseSelectionChanged();

        /// <summary>
        /// Scales rect to screen size
        /// </summary>
        Rect ScaleToScreenSize(Rect initialRect);

        /// <summary>
        /// Returns area around scene objects. Area is based on visual objects perimeters
        /// </summary>
        /// <param name="scaleToScreenSize">If value is true, then content area is scaled to screen size</param>
        /// <param name="onlyRibsAndPositions">If value is true, then area is built only basing on visual objects: Positions and Ribs</param>
        /// <example>
        /// [Pseudocode]
        ///        Rib content area.
        ///        Rib item content area.
        ///        Unite rects.
        ///        return ScaleToScreenSize( result );
        /// </example>
        Rect ContentArea(bool scaleToScreenSize = true, bool onlyRibsAndPositions = false);

        /// <summary>
        /// Returns area around specified objects
        /// </summary>
        /// <example>
        /// [Pseudocode]
        ///       Rib content area.
        ///       Rib item content area.
        ///       Unite rects.
        /// </example>
        Rect ContentArea(params IVisualObject[] visualObjects);

        /// <summary>
        /// Scrolls the view to the given location.
        /// </summary>
        void MoveToLocation(Point location);

        /// <summary>
        /// Refreshes visual rendering on the scene
        /// </summary>
        void Refresh();

        /// <summary>
        /// Clears scene
        /// </summary>
        /// <param name="saveDefaultLayer">Default layer must not be deleted at program initialization</param>
        /// <param name="raiseSceneReloaded">after load from file of webservice signals about it to the aux platform</param>
        void Clear(bool saveDefaultLayer = true, bool raiseSceneReloaded = false);

        /// <summary>
        /// Clears all backgrounds from scene
        /// </summary>
        void ClearBackgrounds();

        /// <summary>
        /// Draws the scene into dc, limited to rect.
        /// </summary>
        void Render(DrawingContext dc, Rect rect);

        /// <summary>
        /// True when changes exist that have not been saved.
        /// </summary>
        bool HasUnsavedChanges { get; }

        /// <summary>
        /// Rib end node ids queued for deletion.
        /// </summary>
        List<Guid> RibEndNodesForDeleting { get; set; }

        /// <summary>
        /// Set visible area when customized display is specified
        /// </summary>
        void SetVisibleArea(Rect rect);

        /// <summary>
        /// Visible area when customized display is specified. Is set by ISetVisibleArea setting property during initialization of the program
        /// </summary>
        Rect? VisibleArea { get; }

        /// <summary>
        /// Unset visible area when display is restored to initial mode
        /// </summary>
        void UnsetVisibleArea();

        /// <summary>
        /// CurrentMilestone and LastMilestone can differ when an earlier milestone is viewed.
        /// </summary>
        IMilestone CurrentMilestone { get; }

        IMilestone LastMilestone { get; }

        /// <summary>
        /// Selects a milestone by its string value.
        /// </summary>
        void SetCurrentMilestone(string value);

        IEnumerable<IMilestone> Milestones();

        /// <summary>
        /// Null means no vent mode is selected.
        /// </summary>
        Guid? CurrentVentModeId { get; set; }
        event EventHandler<VentModeChangedEventArgs> VentModeChanged;
        /// <summary>
        /// isPanel tells whether the change came from the panel.
        /// </summary>
        void SetVentMode(Guid? ventModeId, bool isPanel = false);

        /// <summary>
        /// Vent mode used by default.
        /// </summary>
        Guid DefaultVentMode { get; }

        /// <summary>
        /// Rebuilds Layers list
        /// </summary>
        void RebuildLayerList();

        /// <summary>
        /// Converts Scene visual representation to DrawingVisual
        /// </summary>
        DrawingVisual ConvertToVisual();

        /// <summary>
        /// Free-form named values; the indexer reads and writes the same store.
        /// </summary>
        void SetAttachedProperty(String propertyName, Object propertyValue);
        Object AttachedProperty(String propertyName);
        Object this[String propertyName] { get; set; }

        /// <summary>
        /// Recomputes indicator locations for the given layers only.
        /// </summary>
        void RefreshIndicatorsLocationInLayer(IEnumerable<ILayer> layers);
        /// <summary>
        /// Turns indicators off for one indicator field, or back on with TurnOnAllIndicators.
        /// </summary>
        void TurnOffAllIndicators(String indicatorsField);
        void TurnOnAllIndicators(String indicatorsField);
    }
}
