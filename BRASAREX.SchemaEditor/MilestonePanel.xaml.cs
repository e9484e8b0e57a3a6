/*
 * Implements the left-panel milestone view. Its constructor also stores itself as the static
 * Default, so the instance built by XAML is the one that other code reaches through Default.
 * Initialize binds the shared MilestonePanelVM. Activate refreshes that view model and subscribes
 * to scene and shell events, and Deactivate removes the same handlers, so the two calls must be
 * paired or handlers pile up. Each handler forwards to a view-model update.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{

    //Default
    internal partial class MilestonePanel : IShellPanel
    {
        public static readonly Guid PanelId = new Guid("5a067aa0-f5d5-4a90-8726-887fe5e1949e");
        private static readonly Guid VentModesChangedEventId = new Guid("266e0794-2221-4001-bae7-fb325a507404");

        private static MilestonePanel _default;
        /// <summary>
        /// Gets default MilestonePanel
        /// </summary>
        public static MilestonePanel Default => _default ?? (_default = new MilestonePanel());

        /// <summary>
        /// Instantiate default MilestonePanel
        /// </summary>
        public MilestonePanel()
        {
            InitializeComponent();
            _tbEmpty.Text = IoC.Language.Text(MilestonePanelTextModule.MilestonesIsEmptyId);
            // MilestonePanelVM.Update and UpdateVentModes do nothing unless this flag is true.
            PanelIsVisible = true;
            // Overwrites any earlier Default, so the most recently constructed panel is the one
            // the view model checks.
            _default = this;
        }
    }

    //View Model
    internal partial class MilestonePanel
    {
        public MilestonePanelVM ViewModel
        {
            get => DataContext as MilestonePanelVM;

            // Stays null until Initialize runs, which is why the handlers call it with ?.
            private set => this.DataContext = value;
        }
    }

    //Implementation of IShellPanel
    internal partial class MilestonePanel
    {
        public Guid Id => PanelId;

        public string ContainerName => "LeftPanel";

        public string ShortHeader => IoC.LanguageIsEnglish ? "Milestones" : "Этапы развития";

        public double OrderIndex => 13;

        public FrameworkElement UI => this;

        public bool PanelIsVisible { get; set; }

        public bool IsForEditModeOnly => true;

        public void Initialize()
        {
            ViewModel = MilestonePanelVM.Default;
        }

        public void Activate()
        {
            ViewModel?.Update();

            IoC.Scene.SceneReloaded += ReloadScene;
            IoC.Scene.VisualObjectRemoved += ChangeVisualObjects;
            IoC.Scene.VisualObjectAdded += ChangeVisualObjects;
            IoC.Scene.DisplayModeChanged += ChangeDisplayMode;
            IoC.Scene.VentModeChanged += ChangeVentMode;
            
            IoC.Shell.OnShellEvent += OnShellEvent;
        }

        private void OnShellEvent(object sender, ShellEventArgs e)
        {
            if (e.EventId == VentModesChangedEventId)
                ViewModel?.UpdateVentModes();
        }

        public void Deactivate()
        {
            IoC.Scene.SceneReloaded -= ReloadScene;
            IoC.Scene.VisualObjectRemoved -= ChangeVisualObjects;
            IoC.Scene.VisualObjectAdded -= ChangeVisualObjects;
            IoC.Scene.DisplayModeChanged -= ChangeDisplayMode;
            IoC.Scene.VentModeChanged -= ChangeVentMode;

            IoC.Shell.OnShellEvent -= OnShellEvent;
        }

        #region Event Handlers

        private void ReloadScene(object o, SceneReloadedArgs e)
        {
            // Clears the scene's milestone before rebuilding, so after a reload
            // SetCurrentMilestone finds none and every row is left unselected.
            IoC.Scene.SetCurrentMilestone(null);
            ViewModel?.Update();
        }

        private void ChangeVisualObjects(object o, VisualObjectEventArgs e)
        {
            // Only additions or removals that involve a rib or a rib item rebuild the milestone
            // list.
            if (System.Linq.Enumerable.Any(e.TargetObjects, obj => obj is IRib || obj is IRibItem))
                ViewModel?.Update();
        }

        private void ChangeDisplayMode(object sender, DisplayModeChangedEventArgs e)
        {
            // Switching into milestone display mode reselects the row whose Date matches the
            // scene's current milestone.
            if (e.ModeId == ViewMilestoneMode.ModeId)
                ViewModel?.SetCurrentMilestone();
        }

        private void ChangeVentMode(object sender, VentModeChangedEventArgs e)
        {
            // Vent-mode changes flagged IsPanel are ignored; all others trigger a full rebuild.
            if (!e.IsPanel) ViewModel?.Update();
        }
        #endregion
    }
}
