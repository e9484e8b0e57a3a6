/*
 * Holds the whole drawable model of a schema as a WPF Canvas: background images, ordered layers
 * with their levels, free-standing, foreground and message objects, plus selection, display modes,
 * milestones and the visible area. Objects enter through AddVisualObject, which routes each one to
 * a child collection or to a layer level. They leave through RemoveVisualObject, which first
 * deselects them and runs the applicable delete handlers. Query methods walk the layers and their
 * levels on demand and build fresh lists, filtered by visibility, the current visible area and,
 * for ribs, the current milestone. Display-mode changes trigger Refresh, which queues idle
 * re-rendering unless PostponeRefresh is holding it off, and the mine-section set is static, so it
 * is common to every Scene instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX.WelmeRen.Core
{
    /// <summary>
    /// Derives from Canvas, so the child collections added in the constructor are laid out and
    /// drawn by WPF, while Render can also draw the same content into any DrawingContext.
    /// </summary>
    public class Scene : Canvas, IScene
    {
        /// <summary>
        /// Backing field of Default; it is created on first access and never reset here.
        /// </summary>
        private static Scene _instance;

        /// <summary>
        /// Static, so every Scene instance sees and edits the same mine-section set;
        /// CurrentMineSections hands out this same dictionary object rather than a copy.
        /// </summary>
        private static readonly Dictionary<Guid, MineSection> _currentMineSections = new Dictionary<Guid, MineSection>();
        
        /// <summary>
        /// Fixed ids that this class looks up in _displayModes; the checks that use them return
        /// true only after a mode with a matching Id has been registered through
        /// RegisterDisplayMode and enabled.
        /// </summary>
        public static readonly Guid EditModeId = new Guid("f605b07f-66ac-43fc-81cd-b15f0b183cc7");
        public static readonly Guid ViewMilestoneModeId = new Guid("df881a70-aac5-4362-8e63-0e0eeddf8638");
        public static readonly Guid DisplayConsumersModeId = new Guid("64375e42-5985-4f7e-863c-e3d68c80fb9c");
        public static readonly Guid DisplayTanksModeId = new Guid("cd701e25-dccb-46f2-9c2d-9b9099dc5b7d");

        /// <summary>
        /// Keyed by object Id, so selecting the same object twice keeps a single entry.
        /// </summary>
        private readonly Dictionary<Guid, IVisualObject> _selectedObjects = new Dictionary<Guid, IVisualObject>();
        /// <summary>
        /// When false, Refresh returns at once; only PostponeRefresh changes it, through the
        /// private setter.
        /// </summary>
        private bool _refreshIsAllowed = true;
        private MineSection _mineSectionShown;
        /// <summary>
        /// Free-form store behind the string indexer; a missing key reads as null.
        /// </summary>
        private readonly Dictionary<string, object> _attachedProperties = new Dictionary<string, object>();
        /// <summary>
        /// Each of these collections is also a Canvas child, and SetVisibleArea sets its Filter
        /// from the visible rectangle.
        /// </summary>
        private readonly FilteredVisualCollection<BackgroundImage> _backgrounds = new FilteredVisualCollection<BackgroundImage>();
        private readonly FilteredVisualCollection<Layer> _layers = new FilteredVisualCollection<Layer>();
        private readonly FilteredVisualCollection<VisualObject> _otherObjects = new FilteredVisualCollection<VisualObject>();
        private readonly FilteredVisualCollection<VisualObject> _messageObjects = new FilteredVisualCollection<VisualObject>();
        private readonly FilteredVisualCollection<VisualObject> _foregroundObjects = new FilteredVisualCollection<VisualObject>();
        /// <summary>
        /// Registered display modes keyed by their Id; a second registration with the same Id is
        /// ignored.
        /// </summary>
        private readonly Dictionary<Guid, ISceneDisplayMode> _displayModes = new Dictionary<Guid, ISceneDisplayMode>();
        private readonly List<IViewFrame> _viewFrames = new List<IViewFrame>();
        private ILayer _currentLayer;
        /// <summary>
        /// One switch that mutes the added, removed and changed events together;
        /// SuspendVisualObjectChangedEvent sets it and ResumeVisualObjectEvents clears it.
        /// </summary>
        private bool _visualObjectChangedIsSuspended;
        /// <summary>
        /// Null means no visible area is set, and the Visible* queries then skip their area test.
        /// </summary>
        private Rect? _visibleArea;
        /// <summary>
        /// Set by SetCurrentMilestone; it takes effect through CurrentMilestone only while the
        /// milestone view mode is enabled.
        /// </summary>
        private IMilestone _lastMilestone;
        /// <summary>
        /// ClearSelection nulls it, and RemoveSelectedObject replaces it when this object is
        /// deselected.
        /// </summary>
        private IVisualObject _lastSelectedObject;

        public bool SupressTabChange { get; set; }

        /// <summary>
        /// Puts the three layer flags back to their initial value of true.
        /// </summary>
        public void SetDefaultOptions()
        {
            IsAllLayersMovable = true;
            IsAllLayersEditable = true;
            IsAllLayersVisible = true;
        }

        /// <summary>
        /// Filled by TurnOffAllIndicators with the indicator display modes it switched off, and
        /// read by TurnOnAllIndicators to switch them back on.
        /// </summary>
        public List<Tuple<Guid, ISceneDisplayMode>> DisabledDisplayModes { get; set; } 
            = new List<Tuple<Guid, ISceneDisplayMode>>();

        /// <summary>
        /// Saved indicator field values keyed by object Id, stored by TurnOffAllIndicators and
        /// written back by TurnOnAllIndicators.
        /// </summary>
        public List<Tuple<Guid, object>> DisabledIndicatorsField { get; set; } 
            = new List<Tuple<Guid, object>>();

        /// <summary>
        /// Same as DisabledIndicatorsField, but for the CustomFields entry of the same name; it is
        /// restored as a string.
        /// </summary>
        public List<Tuple<Guid, object>> DisabledIndicatorsCustomField { get; set; }
            = new List<Tuple<Guid, object>>();

        public bool IsAllLayersMovable { get; set; } = true;
        public bool IsAllLayersEditable { get; set; } = true;
        public bool IsAllLayersVisible { get; set; } = true;

        public Dictionary<Guid, MineSection> CurrentMineSections { get; } = _currentMineSections;

        public List<Guid> RibEndNodesForDeleting { get; set; }  = new List<Guid>();

        /// <summary>
        /// Child order sets the stacking, since later Canvas children draw above earlier ones:
        /// backgrounds lowest, then other objects, layers, foreground objects, and message objects
        /// on top. ClipToBounds false keeps content outside the canvas bounds visible.
        /// </summary>
        public Scene()
        {
            ClipToBounds = false;
            Children.Add(_backgrounds);
            Children.Add(_otherObjects);
            Children.Add(_layers);
            Children.Add(_foregroundObjects);
            Children.Add(_messageObjects);
        }
        
        #region ViewFrames

        public IEnumerable<IViewFrame> ViewFrames => _viewFrames;

        /// <summary>
        /// Uses the list's Contains, so a frame already present is not added twice; a null frame
        /// throws.
        /// </summary>
        public void AddViewFrame(IViewFrame viewFrame)
        {
            if (viewFrame == null)
            {
                throw new ArgumentNullException(nameof(viewFrame));
            }
            if (!_viewFrames.Contains(viewFrame))
            {
                _viewFrames.Add(viewFrame);
            }
        }

        /// <summary>
        /// Removing a frame that is not in the list does nothing; null throws.
        /// </summary>
        public void RemoveViewFrame(IViewFrame viewFrame)
        {
            if (viewFrame == null)
            {
                throw new ArgumentNullException(nameof(viewFrame));
            }
            if (_viewFrames.Contains(viewFrame))
            {
                _viewFrames.Remove(viewFrame);
            }
        }

        #endregion

        #region Events

        public event EventHandler<VisualObjectEventArgs> VisualObjectAdded;
        /// <summary>
        /// Throws on a null array but not on null elements. While events are suspended it returns
        /// silently, and nothing is queued for later.
        /// </summary>
        public void RaiseVisualObjectAdded(params IVisualObject[] targetObjects)
        {
            if (targetObjects == null)
            {
                throw new ArgumentNullException(nameof(targetObjects));
            }
            if (_visualObjectChangedIsSuspended)
                return;
            VisualObjectAdded?.Invoke(this, new VisualObjectEventArgs(targetObjects));
        }
        public event EventHandler<VisualObjectEventArgs> VisualObjectRemoved;
        /// <summary>
        /// Same rules as RaiseVisualObjectAdded: null throws, and suspension drops the event.
        /// </summary>
        public void RaiseVisualObjectRemoved(params IVisualObject[] targetObjects)
        {
            if (targetObjects == null)
            {
                throw new ArgumentNullException(nameof(targetObjects));
            }
            if (_visualObjectChangedIsSuspended)
                return;
            VisualObjectRemoved?.Invoke(this, new VisualObjectEventArgs(targetObjects));
        }
        public event EventHandler<VisualObjectEventArgs> VisualObjectChanged;

        public event EventHandler<SceneReloadedArgs> SceneReloaded;
        /// <summary>
        /// Clear passes isCreated true, and RefreshAfterLoading passes false with the caller's
        /// merge flag.
        /// </summary>
        private void RaiseSceneReloaded(bool isCreated, bool isMerged)
        {
            SceneReloaded?.Invoke(this, new SceneReloadedArgs(isCreated, isMerged));
        }

        #endregion

        public ILayer CurrentLayer
        {
            get
            {
                // Falls back to the first entry of the internal collection, which RebuildLayerList
                // keeps in ascending OrderIndex, and stores it, so reading the getter can change
                // state.
                if (_currentLayer == null && _layers.ItemCount > 0)
                {
                    _currentLayer = _layers[0];
                }
                return _currentLayer;
            }
            set
            {
                // Null picks the first layer instead of clearing the field, so the property stays
                // null only when there are no layers.
                if (value == null)
                {
                    _currentLayer = _layers.Items.FirstOrDefault();
                    return;
                }
                // A layer whose Id is not in this scene is ignored, and the current layer is kept.
                if (!_layers.Contains(value.Id))
                {
                    return;
                }
                _currentLayer = value;
            }
        }

        #region Display modes

        /// <summary>
        /// Duplicate ids are ignored and the passed object is returned as is, even when a different
        /// instance with that Id is registered. On first registration, both activation and
        /// deactivation of the mode trigger Refresh. A mode marked enabled by default is switched
        /// on at once, which raises DisplayModeChanged.
        /// </summary>
        public ISceneDisplayMode RegisterDisplayMode(ISceneDisplayMode displayMode)
        {
            if (displayMode == null)
            {
                throw new ArgumentNullException(nameof(displayMode));
            }
            if (!_displayModes.ContainsKey(displayMode.Id))
            {
                _displayModes.Add(displayMode.Id, displayMode);
                displayMode.OnActivation += (o, arg) => { Refresh(); };
                displayMode.OnDeactivation += (o, arg) => { Refresh(); };
                if (displayMode.IsEnabledByDefault)
                {
                    EnableDisplayMode(displayMode.Id);
                }
            }
            return displayMode;
        }

        /// <summary>
        /// Only drops the dictionary entry; the Refresh handlers attached at registration stay on
        /// the mode object.
        /// </summary>
        public void UnregisterDisplayMode(Guid displayModeId)
        {
            if (_displayModes.ContainsKey(displayModeId))
            {
                _displayModes.Remove(displayModeId);
            }
        }

        public IEnumerable<ISceneDisplayMode> DisplayModes => _displayModes.Values;

        /// <summary>
        /// True when the consumers mode or the tanks mode is both registered and enabled; an
        /// unregistered mode counts as off.
        /// </summary>
        public bool IsDisplayPipeNodeObjectsEnabled()
        {
            return (_displayModes.ContainsKey(DisplayConsumersModeId) &&
                       _displayModes[DisplayConsumersModeId].IsEnabled)
                   || (_displayModes.ContainsKey(DisplayTanksModeId) &&
                       _displayModes[DisplayTanksModeId].IsEnabled);
        }
        /// <summary>
        /// An unregistered id counts as disabled rather than throwing.
        /// </summary>
        public bool HasDisplayModeEnabled(Guid displayModeId)
        {
            return _displayModes.ContainsKey(displayModeId) && _displayModes[displayModeId].IsEnabled;
        }

        public bool RefreshIsAllowed
        {
            get { return _refreshIsAllowed; }
            // Only a real change does anything. Switching back to true re-renders the objects
            // flagged with invalid rendering, which catches up on work skipped while refresh was
            // off.
            private set
            {
                if (_refreshIsAllowed == value)
                {
                    return;
                }
                _refreshIsAllowed = value;
                if (_refreshIsAllowed)
                {
                    RefreshObjectsWithInvalidRendering();
                }
            }
        }

        /// <summary>
        /// Runs the action with Refresh turned off, then turns it back on. That first re-renders
        /// invalid objects through the RefreshIsAllowed setter and then runs a full Refresh. A null
        /// action still produces both refreshes.
        /// </summary>
        public void PostponeRefresh(Action action)
        {
            RefreshIsAllowed = false;
            if (action != null)
            {
                action();
            }
            RefreshIsAllowed = true;
            Refresh();
        }

        /// <summary>
        /// Sets IsEnabled and raises DisplayModeChanged even when the mode was already on; an
        /// unregistered id returns false and raises nothing.
        /// </summary>
        public bool EnableDisplayMode(Guid displayModeId)
        {
            if (_displayModes.ContainsKey(displayModeId))
            {
                _displayModes[displayModeId].IsEnabled = true;
                RaiseDisplayModeChanged(displayModeId);
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Raises DisplayModeChanged even when the mode was already off; unknown ids are ignored.
        /// </summary>
        public void DisableDisplayMode(Guid displayModeId)
        {
            if (_displayModes.ContainsKey(displayModeId))
            {
                _displayModes[displayModeId].IsEnabled = false;
                RaiseDisplayModeChanged(displayModeId);
            }
        }

        /// <summary>
        /// Disables each enabled mode that carries the token. DisableDisplayMode changes only a
        /// mode's IsEnabled and never adds or removes dictionary entries, so iterating
        /// _displayModes while calling it leaves the enumerated collection unchanged.
        /// </summary>
        public void DisableDisplayModesByExclusiveToken(Guid exclusiveTokenId)
        {
            foreach (var kvp in _displayModes.Where(m => m.Value.ExclusiveTokenId == exclusiveTokenId))
            {
                if (kvp.Value.IsEnabled)
                {
                    DisableDisplayMode(kvp.Key);
                }
            }
        }

        public Guid GetEnabledDisplayModeByExclusiveToken(Guid exclusiveTokenId)
        {
            // Takes the first enabled mode with the token; when none matches, FirstOrDefault
            // yields a default KeyValuePair, and its Key is returned.
            return _displayModes.Where(m => m.Value.ExclusiveTokenId == exclusiveTokenId && m.Value.IsEnabled).FirstOrDefault().Key;
        }

        /// <summary>
        /// Works through IoC.Scene rather than this instance. Milestone viewing is switched off
        /// before edit mode is switched on, and each step raises its own DisplayModeChanged.
        /// </summary>
        public void EnabledDisplayEditMode()
        {
            IoC.Scene.DisableDisplayMode(Scene.ViewMilestoneModeId);
            IoC.Scene.EnableDisplayMode(Scene.EditModeId);
        }

        public event EventHandler<DisplayModeChangedEventArgs> DisplayModeChanged;
        private void RaiseDisplayModeChanged(Guid modeId)
        {
            DisplayModeChanged?.Invoke(this, new DisplayModeChangedEventArgs(modeId));
        }

        #endregion

        #region Object lists

        public IEnumerable<IBackgroundImage> BackgroundImages => _backgrounds.Items;

        /// <summary>
        /// Ordered highest OrderIndex first, so TopLayer has the highest index and BottomLayer the
        /// lowest; this is the reverse of the internal order that the index-based loops over
        /// _layers follow.
        /// </summary>
        public IEnumerable<ILayer> Layers => _layers.Items.OfType<ILayer>().OrderByDescending(l => l.OrderIndex);

        public ILayer TopLayer => Layers.FirstOrDefault();

        public ILayer BottomLayer => Layers.LastOrDefault();

        /// <summary>
        /// Other objects are listed before foreground objects, matching their stacking order.
        /// </summary>
        public IEnumerable<IVisualObject> OtherVisualObjects => _otherObjects.Items.Concat(_foregroundObjects.Items);

        /// <summary>
        /// Yields each message object once.
        /// </summary>
        public IEnumerable<IVisualObject> MessageVisualObjects => _messageObjects.Items;

        /// <summary>
        /// Searches layers in internal order (ascending OrderIndex) and their levels, returning the
        /// first level hit or null.
        /// </summary>
        public IRib Rib(Guid ribId)
        {
            for (int i = 0; i < _layers.ItemCount; i++)
            {
                var lvLst = _layers[i].Levels.ToList();
                for (int j = 0; j < lvLst.Count; j++)
                {
                    var rib = lvLst[j].Rib(ribId);
                    if (rib != null)
                    {
                        return rib;
                    }
                }
            }
            return null;
        }

        public IRibItem RibItem(Guid ribItemId)
        {
            for (int i = 0; i < _layers.ItemCount; i++)
            {
                var lvLst = _layers[i].Levels.ToList();
                for (int j = 0; j < lvLst.Count; j++)
                {
                    var ribItem = lvLst[j].RibItem(ribItemId);
                    if (ribItem != null)
                    {
                        return ribItem;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Collects every level's rib items with no visibility, area or milestone test.
        /// </summary>
        public IEnumerable<IRibItem> RibItems()
        {
            var ribItemList = new List<IRibItem>();
            for (int i = 0; i < _layers.ItemCount; i++)
            {
                var lvLst = _layers[i].Levels.ToList();
                for (int j = 0; j < lvLst.Count; j++)
                {
                    ribItemList.AddRange(lvLst[j].RibItems);
                }
            }
            return ribItemList;
        }

        /// <summary>
        /// Builds on VisibleRibs, so the ribs pass its visibility, area and milestone tests. Then
        /// only items whose own IsVisible is true are kept; the items themselves are not tested
        /// against the visible area.
        /// </summary>
        public IEnumerable<IRibItem> VisibleRibItems()
        {
            var ribItemList = new List<IRibItem>();
            var visibleRibs = VisibleRibs().ToList();
            for (int i = 0, len = visibleRibs.Count; i < len; i++)
            {
                var items = visibleRibs[i].Items.ToList();
                for (int j = 0, lenItems = items.Count; j < lenItems; j++)
                {
                    var items_j = items[j];
                    {
                        if (items_j.IsVisible)
                        {
                            ribItemList.Add(items_j);
                        }
                    }
                }
            }
            return ribItemList;
        }

        /// <summary>
        /// Each level does the code match through FilterRibItems; results are concatenated in
        /// internal layer order.
        /// </summary>
        public IEnumerable<IRibItem> RibItems(int ribItemCode)
        {
            var ribItemList = new List<IRibItem>();
            for (int i = 0; i < _layers.ItemCount; i++)
            {
                var lvLst = _layers[i].Levels.ToList();
                for (int j = 0; j < lvLst.Count; j++)
                {
                    ribItemList.AddRange(lvLst[j].FilterRibItems(ribItemCode));
                }
            }
            return ribItemList;
        }

        #endregion

        #region Selection

        public IEnumerable<IVisualObject> SelectedObjects => _selectedObjects.Values;

        public bool IsSelected(IVisualObject visualObject)
        {
            // Membership is decided by Id in the selection dictionary, not by the object's own
            // IsSelected flag.
            return _selectedObjects.ContainsKey(visualObject.Id);
        }

        /// <summary>
        /// An object is selectable when it is visible and, if it sits on a layer, that layer is
        /// editable; a layer-level object with no layer passes.
        /// </summary>
        private bool VisualObjectCanBeSelected(IVisualObject visualObject)
        {
            if (!visualObject.IsVisible)
            {
                return false;
            }

            var layerObj = visualObject as ILayerLevelObject;
            if (layerObj != null)
            {
                var layer = layerObj.Layer;
                if (layer != null)
                {
                    if (!layer.IsEditable)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Skips objects that cannot be selected and adds the rest once by Id. Only objects whose
        /// IsSelected flag actually changes are re-rendered. _lastSelectedObject ends as the last
        /// accepted object of the array. SelectionChanged is raised once per call, even when
        /// nothing was added, unless suppressed.
        /// </summary>
        public void AddSelectedObject(params IVisualObject[] visualObjects)
        {
            if (visualObjects == null)
            {
                throw new ArgumentNullException(nameof(visualObjects));
            }
            for (int i = visualObjects.Length, j = 0; j < i; j++)
            {
                var visualObject = visualObjects[j];
                if (!VisualObjectCanBeSelected(visualObject))
                {
                    continue;
                }
                if (!_selectedObjects.ContainsKey(visualObject.Id))
                {
                    _selectedObjects.Add(visualObject.Id, visualObject);
                }
                
                if (!visualObject.IsSelected)
                {
                    visualObject.IsSelected = true;
                    visualObject.Render(false);
                }
                _lastSelectedObject = visualObject;
            }
            RaiseSelectionChanged();
        }

        /// <summary>
        /// Removes by Id and re-renders only objects that were flagged selected. When the
        /// last-selected object is among them, its replacement is whichever remaining value the
        /// dictionary enumerates last, or null when none remain.
        /// </summary>
        public void RemoveSelectedObject(params IVisualObject[] visualObjects)
        {
            if (visualObjects == null)
            {
                throw new ArgumentNullException(nameof(visualObjects));
            }
            var lastWasSelected = false;
            for (int i = 0; i < visualObjects.Length; i++)
            {
                var visualObject = visualObjects[i];
                if (_selectedObjects.ContainsKey(visualObject.Id))
                {
                    _selectedObjects.Remove(visualObject.Id);
                }
                if (visualObject.IsSelected)
                {
                    visualObject.IsSelected = false;
                    if (_lastSelectedObject == visualObject)
                    {
                        lastWasSelected = true;
                    }
                    visualObject.Render(false);
                }
            }
            if (lastWasSelected)
            {
                _lastSelectedObject = _selectedObjects.Values.LastOrDefault();
            }
            RaiseSelectionChanged();
        }

        public void ClearSelection()
        {
            // The values are copied before the loop so the dictionary is cleared only after
            // enumeration ends.
            var objects = _selectedObjects.Values.ToArray();
            var needToRaise = false;
            foreach (var visualObject in objects)
            {
                if (visualObject.IsSelected)
                {
                    visualObject.IsSelected = false;
                    visualObject.Render(false);
                    needToRaise = true;
                }
            }
            _selectedObjects.Clear();
            // Also deselects and re-renders the last-selected object even when it is no longer in
            // the dictionary. SelectionChanged is raised only if some dictionary entry still had
            // IsSelected set.
            if (_lastSelectedObject != null)
            {
                _lastSelectedObject.IsSelected = false;
                _lastSelectedObject.Render(false);
            }
            _lastSelectedObject = null;
            if (needToRaise)
            {
                RaiseSelectionChanged();
            }
        }

        /// <summary>
        /// Setting this runs one selection change with SelectionChanged suppressed until the end.
        /// Example: with {A, B} selected and no Control, setting C clears and selects C alone,
        /// while setting A keeps A and B and makes A the last selected.
        /// </summary>
        public IVisualObject LastSelected
        {
            get { return _lastSelectedObject; }
            set
            {
                SelectedObjectChangedIsDisabled = true;
                // Control counts as pressed only when ControlIsPressed is exactly true. With
                // Control held, an already selected object is deselected and the setter returns;
                // any other object is added to the selection.
                if (IoC.Navigator.ControlIsPressed == true)
                {
                    if ((value != null) && (_selectedObjects.ContainsKey(value.Id)))
                    {
                        RemoveSelectedObject(value);
                        // The flag is cleared before raising, so this early return still reports
                        // the change.
                        SelectedObjectChangedIsDisabled = false;
                        RaiseSelectionChanged();
                        return;
                    }
                }
                else
                {
                    // Without Control, a new object or null clears the selection first; re-setting
                    // an already selected object keeps the multi-selection.
                    if (((value != null) && (!_selectedObjects.ContainsKey(value.Id))) || (value == null))
                    {
                        ClearSelection();
                    }
                }
                if (value != null)
                {
                    AddSelectedObject(value);
                    // Same test AddSelectedObject applies, so an object it refused does not move
                    // the current layer or level.
                    if (VisualObjectCanBeSelected(value))
                    {
                        if (value is ILayerLevelObject)
                        {
                            var obj = (ILayerLevelObject) value;
                            // A layer-level object with both a layer and a level makes that layer
                            // current and its level the layer's current level.
                            if (obj.Layer != null && obj.LayerLevel != null)
                            {
                                CurrentLayer = obj.Layer;
                                CurrentLayer.CurrentLevel = obj.LayerLevel;
                            }
                        }
                    }
                }

                SelectedObjectChangedIsDisabled = false;
                RaiseSelectionChanged();
            }
        }
        
        public event EventHandler SelectionChanged;
     
        /// <summary>
        /// Read only by RaiseSelectionChanged; it is set around batched selection edits so
        /// listeners hear a single event at the end.
        /// </summary>
        private bool SelectedObjectChangedIsDisabled { get; set; }

        /// <summary>
        /// Runs the action with SelectionChanged suppressed, then raises it once; a null action
        /// still raises.
        /// </summary>
        public void PostponeSelectedObjectChanged(Action afterAction)
        {
            SelectedObjectChangedIsDisabled = true;
            if (afterAction != null)
            {
                afterAction();
            }
            SelectedObjectChangedIsDisabled = false;
            RaiseSelectionChanged();
        }

        public void RaiseSelectionChanged()
        {
            if (SelectedObjectChangedIsDisabled)
            {
                return;
            }
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Drawing

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public static Scene Default => _instance ?? (_instance = new Scene());

        /// <summary>
        /// Draws the layers visible on the schema from lowest to highest OrderIndex, then other and
        /// foreground objects, then message objects, so later groups paint over earlier ones. Free
        /// objects are drawn only if they are inside rect; layers receive rect unfiltered. Each
        /// group is copied to a list or array first, so the loops work on fixed snapshots.
        /// </summary>
        public void Render(DrawingContext dc, Rect rect)
        {
            if (dc == null)
            {
                throw new ArgumentNullException(nameof(dc));
            }

            var visibleLayers = Layers.Where(l => l.IsVisibleOnSchema).OrderBy(l => l.OrderIndex).ToList();
            for (int i = 0; i < visibleLayers.Count; i++)
            {
                visibleLayers[i].Render(dc, rect);
            }
            
            var visualObjects = OtherVisualObjects.ToList();
            for (int i = 0; i < visualObjects.Count; i++)
            {
                var visualObject = visualObjects[i];
                if (visualObject.IsInside(rect, false))
                {
                    visualObject.Render(dc);
                }
            }
            foreach (var visualObject in MessageVisualObjects.ToArray())
            {
                if (visualObject.IsInside(rect, false))
                {
                    visualObject.Render(dc);
                }
            }
        }

        /// <summary>
        /// Gathers ribs, nodes, rib items, rib end nodes and reference marks, plus the nodes in the
        /// visible area. Ribs still pass the current-milestone filter through Ribs().
        /// </summary>
        public IEnumerable<IVisualObject> AllObjects()
        {
            var ret = new List<IVisualObject>();
            ret.AddRange(Ribs());
            ret.AddRange(Nodes());
            ret.AddRange(RibItems());
            ret.AddRange(RibEndNodes());
            ret.AddRange(RefMarks());
            ret.AddRange(VisibleNodes());
            return ret;
        }

        /// <summary>
        /// Same kinds of object, but only visible ones and, when a visible area is set, only those
        /// inside it; rib items come from visible ribs.
        /// </summary>
        public IEnumerable<IVisualObject> VisibleObjects()
        {
            var ret = new List<IVisualObject>();
            ret.AddRange(VisibleRibs());
            ret.AddRange(VisibleNodes());
            ret.AddRange(VisibleRefMarks());
            ret.AddRange(VisibleRibItems());
            ret.AddRange(VisibleRibEndNodes());
            return ret;
        }

        #endregion

        /// <summary>
        /// Produces an image of the scene without selection highlights. The selection is remembered
        /// and cleared, and the scene is drawn clipped to the visible area or, if none is set, to
        /// the unscaled full content area. Then the remembered objects are selected again.
        /// Reselection goes through AddSelectedObject, so objects that stopped being selectable are
        /// dropped, and SelectionChanged fires for both steps.
        /// </summary>
        public DrawingVisual ConvertToVisual()
        {
            var selection = SelectedObjects.ToList();
            ClearSelection();
            var rect = VisibleArea.HasValue ? VisibleArea.Value : ContentArea(false, false);
            var drawingVisual = new DrawingVisual();
            using (var dc = drawingVisual.RenderOpen())
            {
                dc.PushClip(new RectangleGeometry(rect));
                Render(dc, rect);
                dc.Pop();
            }
            AddSelectedObject(selection.ToArray());
            return drawingVisual;
        }

        #region Attached properties

        /// <summary>
        /// A null name throws; a null value is stored. The indexer assignment overwrites any
        /// existing value.
        /// </summary>
        public void SetAttachedProperty(string propertyName, object propertyValue)
        {
            if (propertyName == null)
            {
                throw new ArgumentNullException(nameof(propertyName));
            }
            if (!_attachedProperties.ContainsKey(propertyName))
            {
                _attachedProperties.Add(propertyName, propertyValue);
            }
            _attachedProperties[propertyName] = propertyValue;
        }

        /// <summary>
        /// A missing name and a stored null both read as null, so callers cannot tell them apart.
        /// </summary>
        public object AttachedProperty(string propertyName)
        {
            if (propertyName == null)
            {
                throw new ArgumentNullException(nameof(propertyName));
            }
            if (!_attachedProperties.ContainsKey(propertyName))
            {
                return null;
            }
            return _attachedProperties[propertyName];
        }

        public object this[string propertyName]
        {
            get => AttachedProperty(propertyName);
            set => SetAttachedProperty(propertyName, value);
        }

        #endregion

        #region Layers

        /// <summary>
        /// Returns early, raising nothing, when a layer with the same Id is present. The layer must
        /// be a concrete Layer, because the cast throws InvalidCastException for other ILayer
        /// types.
        /// </summary>
        public ILayer AddLayer(ILayer layer)
        {
            if (layer == null)
            {
                throw new ArgumentNullException(nameof(layer));
            }
            if (_layers.Contains(layer.Id))
            {
                return layer;
            }
            if (_layers.Items.Any(l => l.OrderIndex == layer.OrderIndex))
            {
                // A clashing OrderIndex is moved past the current maximum on the caller's object:
                // with indexes 0, 1 and 2 present, a new layer with 1 becomes 3.
                layer.OrderIndex = _layers.Items.Max(l => l.OrderIndex)+1;
            }
            _layers.Add((Layer)layer);
            RebuildLayerList();
            RaiseLayerListChanged();
            return layer;
        }

        /// <summary>
        /// Refills the collection in ascending OrderIndex, so _layers[0] and the index loops over
        /// _layers follow that order. Changing a layer's OrderIndex later does not reorder anything
        /// until this runs again. Raises LayerListChanged.
        /// </summary>
        public void RebuildLayerList()
        {
            var layers = new List<Layer>();
            // The items are copied out first because the collection is cleared before they are put
            // back.
            _layers.Items.ToList().ForEach(l => layers.Add(l));
            _layers.Clear();
            layers.OrderBy(l => l.OrderIndex).ToList().ForEach(l => _layers.Add(l));
            RaiseLayerListChanged();
        }

        /// <summary>
        /// Casts to Layer as AddLayer does. When the removed layer was current, the top layer
        /// (highest OrderIndex) becomes current, or null if no layers remain.
        /// </summary>
        public void RemoveLayer(ILayer layer)
        {
            if (layer == null)
            {
                throw new ArgumentNullException(nameof(layer));
            }
            var l = (Layer) layer;
            _layers.Remove(l);
            if (CurrentLayer == layer)
            {
                CurrentLayer = Layers.FirstOrDefault();
            }
            RebuildLayerList();
            RaiseLayerListChanged();
        }

        public event EventHandler LayerListChanged;
        private void RaiseLayerListChanged()
        {
            LayerListChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Current mine sections (lineage)

        /// <summary>
        /// Clears the static set that every Scene shares, without raising
        /// CurrentMineSectionsChanged.
        /// </summary>
        public void ClearCurrentMineSections()
        {
            _currentMineSections.Clear();
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException when a section with the same Id is already
        /// present, and a null section throws on the Id read; no event is raised.
        /// </summary>
        public void AddCurrentMineSection(MineSection mineSection)
        {
            _currentMineSections.Add(mineSection.Id, mineSection);
        }

        /// <summary>
        /// Replaces the whole set and raises CurrentMineSectionsChanged once. A duplicate Id in the
        /// input throws part way through, leaving the sections added up to that point.
        /// </summary>
        public void ChangeCurrentMineSections(IEnumerable<MineSection> mineSections)
        {
            ClearCurrentMineSections();
            foreach (var mineSection in mineSections)
            {
                AddCurrentMineSection(mineSection);
            }
            RaiseCurrentMineSectionsChanged();
        }

        public event EventHandler CurrentMineSectionsChanged;
        private void RaiseCurrentMineSectionsChanged()
        {
            CurrentMineSectionsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Compares by Id, so another object with the same Id is ignored and two nulls count as
        /// equal. Clearing to null stores the value but raises no MineSectionShownChanged; only a
        /// change to a non-null section is reported.
        /// </summary>
        public MineSection MineSectionShown
        {
            get { return _mineSectionShown; }
            set
            {
                if (_mineSectionShown?.Id == value?.Id)
                {
                    return;
                }
                _mineSectionShown = value;
                if (value != null)
                {
                    RaiseMineSectionShownChanged();
                }
            }
        }

        public event EventHandler MineSectionShownChanged;
        private void RaiseMineSectionShownChanged()
        {
            MineSectionShownChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Visible area

        /// <summary>
        /// Queues an idle re-render of each background and an idle Refresh of each layer. Each
        /// foreach iteration has its own loop variable, so each queued lambda acts on its own item.
        /// Returns at once while PostponeRefresh holds refresh off.
        /// </summary>
        public void Refresh()
        {
            if (!RefreshIsAllowed)
            {
                return;
            }
            foreach (var backgroundImage in BackgroundImages)
            {
                UIHelpers.InvokeOnIdle(() => backgroundImage.Render(false));
            }
            foreach (var layer in Layers)
            {
                UIHelpers.InvokeOnIdle(() => layer.Refresh());
            }
        }

        /// <summary>
        /// Catch-up pass run when refresh is turned back on, and it does not check RefreshIsAllowed
        /// itself. It covers backgrounds flagged with invalid rendering and each layer's own
        /// invalid objects. Then, in one idle callback, every other, foreground and message object
        /// is re-rendered through IoC.Scene.
        /// </summary>
        public void RefreshObjectsWithInvalidRendering()
        {
            foreach (var backgroundImage in _backgrounds.Items.Where(i => i.HasInvalidRendering))
            {
                UIHelpers.InvokeOnIdle(() => backgroundImage.Render(false));
            }
            foreach (var layer in Layers)
            {
                UIHelpers.InvokeOnIdle(() => layer.RefreshObjectsWithInvalidRendering());
            }
            UIHelpers.InvokeOnIdle(() =>
            {
                foreach (var visualObject in IoC.Scene.OtherVisualObjects.ToArray())
                {
                    visualObject.Render(false);
                }
                foreach (var visualObject in IoC.Scene.MessageVisualObjects.ToArray())
                {
                    visualObject.Render(false);
                }
            });
        }

        /// <summary>
        /// Applies one rectangle everywhere: stored as VisibleArea for the Visible* queries, pushed
        /// to every level of every layer, used as the filter of the four free collections, and set
        /// as the navigator's clip when a navigator exists. Rect is a value type, so each filter
        /// lambda keeps its own copy.
        /// </summary>
        public void SetVisibleArea(Rect rect)
        {
            VisibleArea = rect;
            foreach (var level in Layers.SelectMany(layer => layer.Levels, (layer, l) => l))
            {
                level.VisibleArea = rect;
            }
            _backgrounds.Filter = elem => elem.IsInside(rect, false);
            _otherObjects.Filter = elem => elem.IsInside(rect, false);
            _foregroundObjects.Filter = elem => elem.IsInside(rect, false);
            _messageObjects.Filter = elem => elem.IsInside(rect, false);
            if (IoC.Navigator != null)
            {
                IoC.Navigator.ClipArea = new RectangleGeometry(rect);
            }
        }

        public Rect? VisibleArea
        {
            // Only SetVisibleArea and UnsetVisibleArea change it.
            get { return _visibleArea; }
            private set { _visibleArea = value; }
        }

        /// <summary>
        /// Undoes SetVisibleArea on the same targets, so every Visible* query and collection filter
        /// covers the whole scene again.
        /// </summary>
        public void UnsetVisibleArea()
        {
            VisibleArea = null;
            foreach (var level in Layers.SelectMany(layer => layer.Levels, (layer, l) => l))
            {
                level.VisibleArea = null;
            }
            _backgrounds.Filter = null;
            _otherObjects.Filter = null;
            _messageObjects.Filter = null;
            _foregroundObjects.Filter = null;
            if (IoC.Navigator != null)
            {
                IoC.Navigator.ClipArea = null;
            }
        }

        #endregion

        #region Milestones

        /// <summary>
        /// Null unless the milestone view mode is enabled, so Ribs and VisibleRibs skip their date
        /// filter whenever that mode is off.
        /// </summary>
        public IMilestone CurrentMilestone => HasDisplayModeEnabled(ViewMilestoneModeId) ? _lastMilestone : null;

        public IMilestone LastMilestone => _lastMilestone;

        /// <summary>
        /// Null or empty text clears the milestone; any other text becomes a new Milestone as
        /// given.
        /// </summary>
        public void SetCurrentMilestone(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                _lastMilestone = null;
                return;
            }
            _lastMilestone = new Milestone(value);
        }

        /// <summary>
        /// Builds the milestone list from all ribs, hidden ones included, since it uses AllRibs.
        /// Each rib adds its start and end. Each rib item adds its own start and end when they fall
        /// within the rib's range, or the rib's own date otherwise. Example: a rib from S to E
        /// whose item ends after E adds E once more, raising E's count. The result is sorted by the
        /// date text using the default string ordering.
        /// </summary>
        public IEnumerable<IMilestone> Milestones()
        {
            var milestones = new Dictionary<string, IMilestone>();
            foreach (var rib in AllRibs())
            {
                AddMilestone(milestones, rib.StartDate);
                AddMilestone(milestones, rib.EndDate);
                var startDateRib = CommonUtils.StringToDatetime(rib.StartDate);
                var endDateRib = CommonUtils.StringToDatetime(rib.EndDate);
                foreach (var ribItem in rib.Items)
                {
                    var startDateRibItem = CommonUtils.StringToDatetime(ribItem.StartDate);
                    var endDateRibItem = CommonUtils.StringToDatetime(ribItem.EndDate);
                    AddMilestone(milestones, CommonUtils.IsDateInRange(startDateRibItem, startDateRib, endDateRib) ? ribItem.StartDate : rib.StartDate);
                    AddMilestone(milestones, CommonUtils.IsDateInRange(endDateRibItem, startDateRib, endDateRib) ? ribItem.EndDate : rib.EndDate);
                }
            }
            return milestones.OrderBy(m => m.Key).Select(m => m.Value).ToList();
        }

        /// <summary>
        /// Null or empty dates are skipped; a date already present increments that milestone's
        /// Count instead of adding a second entry.
        /// </summary>
        private static void AddMilestone(IDictionary<string, IMilestone> milestones, string date)
        {
            if (string.IsNullOrEmpty(date))
            {
                return;
            }
            if (milestones.ContainsKey(date))
            {
                milestones[date].Count++;
            }
            else
            {
                milestones.Add(date, new Milestone(date));
            }
        }
        #endregion

        #region Ventilation modes

        /// <summary>
        /// A new Guid with the same value is built on every read, so compare it by value.
        /// </summary>
        public Guid DefaultVentMode => new Guid("aaf4d8bb-16cb-4d0c-9db0-cbeb4da5327c");
        
        public event EventHandler<VentModeChangedEventArgs> VentModeChanged;
        public Guid? CurrentVentModeId { get; set; }

        /// <summary>
        /// Stores the id, null allowed, and raises VentModeChanged every time, even when the id is
        /// unchanged; the event carries only the isPanel flag.
        /// </summary>
        public void SetVentMode(Guid? ventModeId, bool isPanel)
        {
            CurrentVentModeId = ventModeId;
            VentModeChanged?.Invoke(this, new VentModeChangedEventArgs(isPanel));
        }

        #endregion

        #region Scene content

        /// <summary>
        /// Bounding box of the visible objects whose Perimeter is not Rect.Empty. Example:
        /// perimeters (0,0,10,10) and (20,5,10,10) give minX 0, maxX 30, minY 0 and maxY 15, so the
        /// result is Rect(0,0,30,15).
        /// </summary>
        public Rect ContentArea(params IVisualObject[] visualObjects)
        {
            if (visualObjects == null)
            {
                throw new ArgumentNullException(nameof(visualObjects));
            }
            if (visualObjects.Length == 0)
            {
                // An empty array gives a 300 by 300 rectangle at the origin. This differs from the
                // case where every object is skipped, which returns a zero-size rectangle at the
                // origin.
                return new Rect {Width = 300, Height = 300};
            }

            var minX = double.MaxValue;
            var maxX = double.MinValue;
            var minY = double.MaxValue;
            var maxY = double.MinValue;
            var vLen = visualObjects.Length;
            var counted = 0;
            for (int i = 0; i < vLen; i++)
            {
                var visualObject = visualObjects[i];
                if (!visualObject.IsVisible)
                {
                    continue;
                }
                var rect = visualObject.Perimeter();
                if (rect == Rect.Empty)
                {
                    continue;
                }
                if (rect.Left < minX)
                {
                    minX = rect.Left;
                }
                if (rect.Right > maxX)
                {
                    maxX = rect.Right;
                }
                if (rect.Top < minY)
                {
                    minY = rect.Top;
                }
                if (rect.Bottom > maxY)
                {
                    maxY = rect.Bottom;
                }
                counted++;
            }

            return counted > 0 ? new Rect(minX, minY, maxX - minX, maxY - minY) : new Rect();
        }

        /// <summary>
        /// Grows initialRect around its centre to match the canvas aspect ratio, using the actual
        /// size once laid out and the set size otherwise. navHeight is height divided by width, so
        /// an 800 by 400 canvas gives 0.5. A 100 by 100 rect (ratio 1, above 0.5) becomes 200 wide
        /// with X moved 50 left. A 200 by 50 rect (ratio 0.25) becomes 100 high with Y moved 25 up.
        /// </summary>
        public Rect ScaleToScreenSize(Rect initialRect)
        {
            var result = initialRect;
            var ratio = (ActualWidth > 0 ? ActualWidth : Width);
            var navHeight = ((ActualHeight > 0 ? ActualHeight : Height) / ratio);
            if (result.Height / result.Width > navHeight)
            {
                var initialWidth = initialRect.Width;
                result.Width = result.Height / navHeight;
                result.X -= (result.Width - initialWidth)/2;
            }
            else
            {
                var initialHeight = result.Height;
                result.Height = result.Width * navHeight;
                result.Y -= (result.Height - initialHeight) / 2;
            }
            return result;
        }
        
        /// <summary>
        /// Collects objects and bounds them with the array overload; scaling to screen aspect is on
        /// by default. The ribs used are those the current milestone allows. Objects reached twice,
        /// such as nodes from Nodes() and from level.AllObjects, leave the bounding box unchanged.
        /// </summary>
        public Rect ContentArea(bool scaleToScreenSize = true, bool onlyRibsAndPositions = false)
        {
            var visualObjects = new List<IVisualObject>();
                visualObjects.AddRange(Ribs());
            // With onlyRibsAndPositions and at least one rib, only ribs and position nodes count;
            // with no ribs it falls back to the full set.
            if (!onlyRibsAndPositions || visualObjects.Count == 0)
            {
                visualObjects.AddRange(Nodes());
                visualObjects.AddRange(OtherVisualObjects);
                foreach (var layer in IoC.Scene.Layers)
                {
                    foreach (var level in layer.Levels)
                    {
                        visualObjects.AddRange(level.AllObjects);
                    }
                }
                visualObjects.AddRange(MessageVisualObjects);
            }
            else
            {
                visualObjects.AddRange(Nodes().Where(n => n.IsPosition()));
                foreach (var layer in IoC.Scene.Layers)
                {
                    foreach (var level in layer.Levels)
                    {
                        visualObjects.AddRange(level.Nodes.Where(n => n.IsPosition()));
                    }
                }
            }
            var rect = ContentArea(visualObjects.ToArray());
            return scaleToScreenSize ? ScaleToScreenSize(rect) : rect;
        }

        /// <summary>
        /// Centres the navigator viewport on location and keeps its size. Example: a 200 by 100
        /// viewport and location (500,300) give a top-left corner of (400,250). Does nothing when
        /// no navigator is bound.
        /// </summary>
        public void MoveToLocation(Point location)
        {
            var navigator = IoC.Default.TryGet<INavigator>();
            if (navigator == null)
            {
                return;
            }
            var p = new Point(location.X - navigator.Viewport.Width/2, location.Y - navigator.Viewport.Height/2);
            navigator.Viewport = new Rect(p, navigator.Viewport.Size);
        }
        #endregion

        /// <summary>
        /// Removes background images only; layers, free objects and display modes are untouched.
        /// </summary>
        public void ClearBackgrounds()
        {
            _backgrounds.Clear();
        }

        /// <summary>
        /// Empties the backgrounds, the static mine-section set, view frames, layers and the three
        /// free-object collections. Registered display modes and attached properties are kept.
        /// Selection, visible area, data provider, window title and algorithm are then reset, and
        /// SceneReloaded is raised with isCreated true only on request.
        /// </summary>
        public void Clear(bool saveDefaultLayer = true, bool raiseSceneReloaded = false)
        {
            ClearBackgrounds();
            ClearCurrentMineSections();
            _viewFrames.Clear();
            _layers.Clear();
            _otherObjects.Clear();
            _foregroundObjects.Clear();
            _messageObjects.Clear();
            if (saveDefaultLayer)
            {
                // With saveDefaultLayer, a fresh layer with OrderIndex 0 and one level with
                // OrderIndex 0 is added and made current. Since the collection is empty at this
                // point, AddLayer keeps index 0.
                var l = new Layer { OrderIndex = 0 };
                AddLayer(l);
                CurrentLayer = l;
                var ll = new LayerLevel { OrderIndex = 0, Layer = l };
                l.EnsureLevel(ll);
                l.CurrentLevel = ll;
                CurrentLayer = l;
            }
            else
            {
                CurrentLayer = null;
            }
            // Runs after the layers are gone, yet still deselects and re-renders the objects held
            // in the selection dictionary.
            ClearSelection();
            UnsetVisibleArea();
            if (IoC.Shell != null)
            {
                IoC.Shell.SetDefaultDataProvider();
                if (IoC.Language != null)
                {
                    // Picks one of two fixed titles by IoC.LanguageIsEnglish.
                    IoC.Shell.WindowTitle = IoC.LanguageIsEnglish ? "New Schema" : "Новая сеть";
                }
            }
            if (IoC.Algorithm != null)
            {
                IoC.Algorithm.SetDefaultAlgorithm();
            }
            if (raiseSceneReloaded)
            {
                RaiseSceneReloaded(true, false);
            }
        }

        /// <summary>
        /// Collects every reference mark of every level, whether visible or not.
        /// </summary>
        public IEnumerable<INodeRefMark> RefMarks()
        {
            var refMarks = new List<INodeRefMark>();
            foreach (var level in Layers.ToList().SelectMany(layer => layer.Levels))
            {
                refMarks.AddRange(level.NodeRefMarks);
            }
            return refMarks;
        }

        /// <summary>
        /// Reaches reference marks through each level's nodes and keeps the visible ones that lie
        /// inside the visible area when one is set; layers are walked in internal ascending order.
        /// </summary>
        public IList<INodeRefMark> VisibleRefMarks()
        {
            var refMarks = new List<INodeRefMark>();
            var visibleArea = VisibleArea;
            for (int i = 0; i < _layers.ItemCount; i++)
            {
                foreach (var refMark in _layers[i].Levels.ToList()
                    .SelectMany(layerLevel => layerLevel.Nodes
                    .SelectMany(n => n.RefMarks), (layerLevel, refMark) => new
                    {
                        layerLevel,
                        refMark
                    })
                    .Where(a => a.refMark.IsVisible)
                    .Select(a => a.refMark))
                {
                    if (!visibleArea.HasValue || refMark.IsInside(visibleArea.Value, false))
                    {
                        refMarks.Add(refMark);
                    }
                }
            }
            return refMarks;
        }

        /// <summary>
        /// All ribs of all levels, minus those disabled at the current milestone date while
        /// milestone viewing is on.
        /// </summary>
        public IList<IRib> Ribs()
        {
            var ribs = new List<IRib>();
            foreach (var level in Layers.ToList().SelectMany(layer => layer.Levels))
            {
                if (CurrentMilestone != null)
                {
                    ribs.AddRange(level.Ribs.Where(rib => !CommonUtils.VisualObjectIsDisabled(CurrentMilestone.DateTime, rib.StartDate, rib.EndDate)));
                }
                else
                {
                    ribs.AddRange(level.Ribs);
                }
            }
            return ribs;
        }

        /// <summary>
        /// Keeps ribs that are visible, inside the visible area when one is set, and not disabled
        /// at the current milestone.
        /// </summary>
        public IList<IRib> VisibleRibs()
        {
            var ribs = new List<IRib>();
            var visibleArea = VisibleArea;
            for (int i = 0; i < _layers.ItemCount; i++)
            {
                var lvLst = _layers[i].Levels.ToList();
                for (int j = 0; j < lvLst.Count; j++)
                {
                    var rLst = lvLst[j].Ribs.ToList();
                    for (int k = 0; k < rLst.Count; k++)
                    {
                        var rib = rLst[k];
                        if (rib.IsVisible)
                        {
                            if (!visibleArea.HasValue || rib.IsInside(visibleArea.Value, false))
                            {
                                if (CurrentMilestone == null || !CommonUtils.VisualObjectIsDisabled(CurrentMilestone.DateTime, rib.StartDate, rib.EndDate))
                                {
                                    ribs.Add(rib);
                                }
                            }
                        }
                    }
                }
            }
            return ribs;
        }

        /// <summary>
        /// Every rib with no milestone or visibility filter, so hidden ribs still count for
        /// Milestones.
        /// </summary>
        public IList<IRib> AllRibs()
        {
            var ribs = new List<IRib>();
            foreach (var level in Layers.ToList().SelectMany(layer => layer.Levels))
            {
                ribs.AddRange(level.Ribs);
            }
            return ribs;
        }

        /// <summary>
        /// Collects inside a delegate passed to UIHelpers.InvokeOnUiThread and returns the list
        /// filled there; the order follows Layers, highest OrderIndex first.
        /// </summary>
        public IEnumerable<INode> Nodes()
        {
            var nodes = new List<INode>();
            UIHelpers.InvokeOnUiThread(() =>
            {
                foreach (var level in Layers.SelectMany(layer => layer.Levels))
                {
                    nodes.AddRange(level.Nodes);
                }
            });
            return nodes;
        }

        /// <summary>
        /// Nodes whose IsVisible is false; when a visible area is set, they must still lie inside
        /// it.
        /// </summary>
        public IList<INode> InvisibleNodes()
        {
            var nodes = new List<INode>();
            var visibleArea = VisibleArea;
            for (int i = 0; i < _layers.ItemCount; i++)
            {
                var lvLst = _layers[i].Levels.ToList();
                for (int j = 0; j < lvLst.Count; j++)
                {
                    var nLst = lvLst[j].Nodes.ToList();
                    for (int k = 0; k < nLst.Count; k++)
                    {
                        var node = nLst[k];
                        if (!node.IsVisible)
                        {
                            if (!visibleArea.HasValue || node.IsInside(visibleArea.Value, false))
                            {
                                nodes.Add(node);
                            }
                        }
                    }
                }
            } 
            return nodes;
        }

        /// <summary>
        /// Visible nodes, limited to the visible area when one is set.
        /// </summary>
        public IList<INode> VisibleNodes()
        {
            var nodes = new List<INode>();
            var visibleArea = VisibleArea;
            for (int i = 0; i < _layers.ItemCount; i++)
            {
                var lvLst = _layers[i].Levels.ToList();
                for (int j = 0; j < lvLst.Count; j++)
                {
                    var nLst = lvLst[j].Nodes.ToList();
                    for (int k = 0; k < nLst.Count; k++)
                    {
                        var node = nLst[k];
                        if (node.IsVisible)
                        {
                            if (!visibleArea.HasValue || node.IsInside(visibleArea.Value, false))
                            {
                                nodes.Add(node);
                            }
                        }
                    }
                }
            }
            return nodes;
        }

        /// <summary>
        /// Visible rib end nodes, limited to the visible area when one is set.
        /// </summary>
        public IList<IRibEndNode> VisibleRibEndNodes()
        {
            var nodes = new List<IRibEndNode>();
            var visibleArea = VisibleArea;
            for (int i = 0; i < _layers.ItemCount; i++)
            {
                var lvLst = _layers[i].Levels.ToList();
                for (int j = 0; j < lvLst.Count; j++)
                {
                    var nLst = lvLst[j].RibEndNodes.ToList();
                    for (int k = 0; k < nLst.Count; k++)
                    {
                        var node = nLst[k];
                        if (node.IsVisible)
                        {
                            if (!visibleArea.HasValue || node.IsInside(visibleArea.Value, false))
                            {
                                nodes.Add(node);
                            }
                        }
                    }
                }
            }
            return nodes;
        }

        /// <summary>
        /// Visible nodes followed by invisible ones. With a visible area set, both halves are
        /// limited to it, so nodes outside the area are not included.
        /// </summary>
        public IList<INode> AllNodes()
        {
            return VisibleNodes().Concat(InvisibleNodes()).ToList();
        }

        /// <summary>
        /// The first level, walking Layers from the highest OrderIndex, that returns a node for the
        /// id wins; null when none does.
        /// </summary>
        public INode Node(Guid nodeId)
        {
            foreach (var layer in Layers)
            {
                foreach (var node in layer.Levels.Select(level => level.Node(nodeId)).Where(node => node != null))
                {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// Each level matches the code through FilterNodes, and results follow Layers order.
        /// </summary>
        public IEnumerable<INode> Nodes(int nodeCode)
        {
            var nodes = new List<INode>();
            foreach (var layer in Layers)
            {
                foreach (var level in layer.Levels)
                {
                    nodes.AddRange(level.FilterNodes(nodeCode));
                }
            }
            return nodes;
        }

        public IEnumerable<IRibEndNode> RibEndNodes()
        {
            var nodes = new List<IRibEndNode>();
            foreach (var layer in Layers)
            {
                foreach (var level in layer.Levels)
                {
                    nodes.AddRange(level.RibEndNodes);
                }
            }
            return nodes;
        }

        /// <summary>
        /// The first level, walking Layers from the highest OrderIndex, that returns a rib end node
        /// for the id wins; null when none does.
        /// </summary>
        public IRibEndNode RibEndNode(Guid ribEndNodeId)
        {
            foreach (var layer in Layers)
            {
                foreach (var node in layer.Levels.Select(level => level.RibEndNode(ribEndNodeId)).Where(node => node != null))
                {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// Ribs pass the milestone filter, nodes are all nodes, and rib items are only the visible
        /// ones.
        /// </summary>
        public IEnumerable<ITextSearchable> TextSearchableObjects()
        {
            var list = new List<ITextSearchable>();
            list.AddRange(Ribs());
            list.AddRange(Nodes());
            list.AddRange(VisibleRibItems());
            return list;
        }

        /// <summary>
        /// Returns silently when suspended or when no targets are passed; only a null array throws.
        /// </summary>
        public void RaiseVisualObjectChanged(params object[] targetObjects)
        {
            if (targetObjects == null)
            {
                throw new ArgumentNullException(nameof(targetObjects));
            }
            if (_visualObjectChangedIsSuspended)
                return;
            if (targetObjects.Length == 0)
            {
                return;
            }
            VisualObjectChanged?.Invoke(this, new VisualObjectEventArgs(targetObjects));
        }

        /// <summary>
        /// Also mutes VisualObjectAdded and VisualObjectRemoved, since they share the flag; nothing
        /// is queued while suspended.
        /// </summary>
        public void SuspendVisualObjectChangedEvent()
        {
            _visualObjectChangedIsSuspended = true;
        }

        /// <summary>
        /// Clears the shared flag; no catch-up events are raised for changes made while events were
        /// suspended.
        /// </summary>
        public void ResumeVisualObjectEvents()
        {
            _visualObjectChangedIsSuspended = false;
        }

        #region Visual objects
        
        /// <summary>
        /// Routes the object by type. Background images go to the background collection and
        /// layer-level objects to a level. Text labels go to the message collection, the foreground
        /// element types to the foreground collection, and anything else to the other collection.
        /// VisualObjectAdded is raised at the end in every case, including when the object was
        /// already present. Free objects must derive from VisualObject because of the casts.
        /// </summary>
        public void AddVisualObject(IVisualObject visualObject)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }
            if (visualObject is BackgroundImage)
            {
                var imageObject = (BackgroundImage)visualObject;
                if (!BackgroundImages.Contains(imageObject))
                {
                    _backgrounds.Add(imageObject);
                }
            }
            else if (visualObject is ILayerLevelObject)
            {
                var obj = (ILayerLevelObject)visualObject;
                // An object with no level goes to a current level: a reference mark whose node has
                // a layer joins that layer's current level, and anything else joins the current
                // level of the current layer. An object that already has a level is added to it.
                // With no level and no current level, none of these branches places the object.
                if (obj.LayerLevel == null && CurrentLayer != null && CurrentLayer.CurrentLevel != null)
                {
                    var nodeRefMark = obj as INodeRefMark;
                    if (nodeRefMark != null && nodeRefMark.Node.Layer != null)
                    {
                        nodeRefMark.Node.Layer.CurrentLevel.AddVisualObject(obj);
                    }
                    else
                    {
                        CurrentLayer.CurrentLevel.AddVisualObject(obj);
                    }
                }
                else if (obj.LayerLevel != null)
                {
                    obj.LayerLevel.AddVisualObject(obj);
                }
            }
            else if (!MessageVisualObjects.Contains(visualObject) && (visualObject is TextLabel))
            {
                var openObj = (VisualObject) visualObject;
                _messageObjects.Add(openObj);
            }
            else if (!OtherVisualObjects.Contains(visualObject))
            {
                var openObj = (VisualObject)visualObject;
                if (CheckVisualObjectIsForeground(visualObject))
                {
                    _foregroundObjects.Add(openObj);
                }
                else
                {
                    _otherObjects.Add(openObj);
                }
            }
            RaiseVisualObjectAdded(visualObject);
        }

        /// <summary>
        /// These element types go to the foreground collection, which draws above layers; every
        /// other free object sits below layers in the other collection.
        /// </summary>
        private static bool CheckVisualObjectIsForeground(IVisualObject visualObject)
        {
            return visualObject is FireElement || visualObject is ExplosionElement || visualObject is PlusElement || visualObject is CircleElement;
        }

        /// <summary>
        /// Deselects first, so the selection does not keep a removed object. Then every delete
        /// handler from IoC that is not for inner selection and accepts the object runs before the
        /// object is detached from its collection or level. Those handlers are returned to the
        /// caller, and VisualObjectRemoved is raised.
        /// </summary>
        public IEnumerable<IVisualObjectDeleteHandler> RemoveVisualObject(IVisualObject visualObject)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }
            if (_selectedObjects.ContainsKey(visualObject.Id))
            {
                RemoveSelectedObject(visualObject);
            }
            var handlers = new List<IVisualObjectDeleteHandler>();
            handlers
                .AddRange(IoC.DeleteHandlers().Where(h => !h.IsForInnerSelection)
                .Where(h => h.IsApplicable(visualObject)));
            foreach (var handler in handlers)
            {
                handler.Delete(visualObject);
            }
            if (visualObject is BackgroundImage)
            {
                var imageObject = (BackgroundImage)visualObject;
                if (BackgroundImages.Contains(imageObject))
                {
                    _backgrounds.Remove(imageObject);
                }
            }
            else if (visualObject is ILayerLevelObject)
            {
                var obj = (ILayerLevelObject)visualObject;
                if (obj.LayerLevel != null)
                {
                    obj.LayerLevel.RemoveVisualObject(obj);
                }
            }
            else
            {
                var obj = (VisualObject)visualObject;
                // A text label is removed from the message collection and then also goes through
                // the foreground or other branch below.
                if (obj is TextLabel)
                {
                    _messageObjects.Remove(obj);
                }
                if (CheckVisualObjectIsForeground(visualObject))
                {
                    _foregroundObjects.Remove(obj);
                }
                else
                {
                    _otherObjects.Remove(obj);
                }
            }
            RaiseVisualObjectRemoved(visualObject);
            return handlers;
        }

        /// <summary>
        /// For each level of each given layer, refreshes indicator positions on the layer's ribs
        /// and their end nodes and recalculates rib item locations. It then refreshes the
        /// indicators of the layer's rib items, cast to VisualObjectWithIndicators. The work goes
        /// through level.Layer, so it covers the whole layer each time one of its levels is
        /// visited.
        /// </summary>
        public void RefreshIndicatorsLocationInLayer(IEnumerable<ILayer> layers)
        {
            foreach (var layer in layers)
            {
                foreach (var level in layer.Levels)
                {
                    foreach (var rib in level.Layer.Ribs())
                    {
                        rib.RefreshIndicatorsLocation();
                        rib.FromNode?.RefreshIndicatorsLocation();
                        rib.ToNode?.RefreshIndicatorsLocation();
                        foreach (var item in rib.Items)
                        {
                            item.RecalculateLocation();
                        }
                    }
                    foreach (var item in level.Layer.AllObjects().Where(w => w is IRibItem).Select(s => s as VisualObjectWithIndicators).ToArray())
                    {
                        item.RefreshIndicatorsLocation();
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Post-load sequence: restore the last view (merge-aware), make the top layer current,
        /// refresh every node's template and optionally raise SceneReloaded with isCreated false.
        /// Only after the refresh does it resume the visual-object events.
        /// </summary>
        public void RefreshAfterLoading(bool raiseSceneReloaded, bool isMerged)
        {
            LastSceneViewService.Default.RestoreLastView(isMerged);
            CurrentLayer = Layers.FirstOrDefault();
            var nodes = Nodes().ToList();
            for (int i = 0; i < nodes.Count; i++)
            {
                nodes[i].RefreshTemplate();
            }
            if (raiseSceneReloaded)
            {
                RaiseSceneReloaded(false, isMerged);
            }
            Refresh();
            ResumeVisualObjectEvents();
        }

        /// <summary>
        /// Reports content beyond a single empty layer: more than one layer, more than one level in
        /// the first layer, or any object on its first level. The first layer and level are taken
        /// in internal order, lowest OrderIndex first. One layer with one empty level gives false;
        /// a second layer gives true even if it is empty.
        /// </summary>
        public bool HasUnsavedChanges
        {
            get
            {
                if (_layers.ItemCount > 1)
                {
                    return true;
                }
                if (_layers.ItemCount > 0 && _layers.Items.ElementAt(0).Levels.Count() > 1)
                {
                    return true;
                }
                return _layers.ItemCount > 0
                       && _layers.Items.ElementAt(0).Levels.Any()
                       && _layers.Items.ElementAt(0).Levels.ElementAt(0).AllObjects.Any();
            }
        }

        /// <summary>
        /// Clears the saved lists, then disables every enabled indicator display mode and remembers
        /// it. For each object with indicators, it records the field value and the same-named
        /// custom field when both are non-null, then clears that object's indicators.
        /// TurnOnAllIndicators with the same field name reverses this.
        /// </summary>
        public void TurnOffAllIndicators(string indicatorsField)
        {
            DisabledDisplayModes.Clear();
            DisabledIndicatorsField.Clear();
            DisabledIndicatorsCustomField.Clear();

            foreach (var displayMode in DisplayModes)
            {
                if (displayMode.IsForIndicator)
                {
                    if (displayMode.IsEnabled)
                    {
                        DisabledDisplayModes.Add(new Tuple<Guid, ISceneDisplayMode>(displayMode.Id, displayMode));
                        DisableDisplayMode(displayMode.Id);
                    }
                }
            }

            foreach (var visualObjectWithIndicators in AllObjects().OfType<IVisualObjectWithIndicators>().ToList())
            {
                if (visualObjectWithIndicators != null &&
                    visualObjectWithIndicators[indicatorsField] != null &&
                    visualObjectWithIndicators.CustomFields[indicatorsField] != null)
                {
                    DisabledIndicatorsField.Add(new Tuple<Guid, object>(visualObjectWithIndicators.Id, visualObjectWithIndicators[indicatorsField]));
                    DisabledIndicatorsCustomField.Add(new Tuple<Guid, object>(visualObjectWithIndicators.Id, visualObjectWithIndicators.CustomFields[indicatorsField]));
                }

                visualObjectWithIndicators.ClearIndicators();
            }
        }

        /// <summary>
        /// Re-enables the remembered modes and writes the saved values back, matching objects by Id
        /// and taking the first saved entry; objects with nothing saved are left as they are. The
        /// saved lists are not cleared here, so a repeat call restores the same values again.
        /// </summary>
        public void TurnOnAllIndicators(string indicatorsField)
        {
            foreach (var displayMode in DisabledDisplayModes.Select(s => s.Item2))
            {
                if (displayMode.IsForIndicator)
                {
                    EnableDisplayMode(displayMode.Id);
                }
            }

            foreach (var visualObjectWithIndicators in AllObjects().OfType<IVisualObjectWithIndicators>().ToList())
            {
                Guid objectId;
                if (visualObjectWithIndicators != null)
                {
                    objectId = visualObjectWithIndicators.Id;
                    var indicatorFieldArr = DisabledIndicatorsField.FirstOrDefault(f => f.Item1.Equals(objectId))?.Item2;
                    if (indicatorFieldArr != null)
                    {
                        visualObjectWithIndicators[indicatorsField] = indicatorFieldArr;
                    }
                    var indicatorFieldCustom = DisabledIndicatorsCustomField.FirstOrDefault(f => f.Item1.Equals(objectId))?.Item2;
                    if (indicatorFieldCustom != null)
                    {
                        // Written back as a string, since the value was saved from CustomFields.
                        visualObjectWithIndicators.CustomFields[indicatorsField] = (string)indicatorFieldCustom;
                    }
                }
            }
        }
    }
}
