/*
 * Wraps one mine-section display mode for binding in a panel, exposing its texts and an IsEnabled
 * flag that reads and writes the enabled state kept in IoC.MineSections under the mode's Id.
 * Setting the flag also asks the parent panel view model to update all its modes. Each scene
 * reload re-raises the IsEnabled notification so bound controls reread the shared state.
 */
namespace BRASAREX
{
    using BRASAREX.WelmeRen.Common;
    using System;


    internal class MineSectionDisplayModeVM : ViewModelBase
    {
        public MineSectionDisplayModeVM(IMineSectionDisplayMode displayMode, MineSectionPanelVM parentVM)
        {
            if (displayMode == null)
                throw new ArgumentNullException(nameof(displayMode));
            if (parentVM == null)
                throw new ArgumentNullException(nameof(parentVM));

            DisplayMode = displayMode;
            ParentVM = parentVM;

            // A scene reload can change which modes are enabled without going through the setter,
            // so the getter's current value is announced again here.
            IoC.Scene.SceneReloaded += (o, e) => { UpdateIsEnabled(); };
        }



        public MineSectionPanelVM ParentVM { get; private set; }
        public IMineSectionDisplayMode DisplayMode { get; private set; }


        public string DisplayName => DisplayMode.DisplayName;
        public string Description => DisplayMode.Description;
        public string CategoryName => DisplayMode.CategoryName;


        public bool IsEnabled
        {
            // There is no local field behind this flag: every read asks the shared MineSections
            // store, so the value matches changes made elsewhere.
            get => BRASAREX.WelmeRen.Common.IoC.MineSections.HasDisplayModeEnabled(DisplayMode.Id);
            set
            {
                if (value == true)
                {
                    BRASAREX.WelmeRen.Common.IoC.MineSections.EnabledDisplayMode(DisplayMode.Id);
                }
                else
                {
                    BRASAREX.WelmeRen.Common.IoC.MineSections.DisableDisplayMode(DisplayMode.Id);
                }

                RaisePropertyChanged(nameof(IsEnabled));
                // Sibling modes may depend on this one's state, so the whole panel refreshes after
                // each change.
                ParentVM.UpdateAllModes();                
            }
        }


        internal void UpdateIsEnabled()
        {
            RaisePropertyChanged(nameof(IsEnabled));
        }
    }
}
