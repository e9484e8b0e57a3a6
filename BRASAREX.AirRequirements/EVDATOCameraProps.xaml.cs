/*
 * Edits the volume of selected camera ribs while the EVDATO air method is active. IsApplicable
 * decides whether the section shows. Either Initialize overload fills the edit list and then binds
 * the volume text box to it. Save writes that box's value back into each listed item and persists
 * it, so Save acts on whatever the last Initialize loaded.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.AirRequirements
{
    internal partial class EVDATOCameraProps : IAirComponentPropsSection
    {
        #region Data

        public static readonly Guid IdValue = new Guid("a6b0fbb1-dafe-484a-b304-7ef6c4d77809");

        /// <summary>
        /// Refilled by each public Initialize and walked by Save, so it holds only what the last
        /// Initialize chose.
        /// </summary>
        private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();

        #endregion

        #region Constructor

        public EVDATOCameraProps()
        {
            InitializeComponent();
        }

        #endregion

        #region IVisualObjectPropertiesSection members

        public Guid Id => IdValue;

        public double OrderIndex => -1;

        public string DisplayName => IoC.LanguageIsEnglish ? "Service Camera" : "Технологическая камера";

        public Guid TabId => new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645");

        public string TabDisplayName => IoC.Language.Text(CommonUITextModule.CommonId);

        public double TabOrderIndex => 1;

        public System.Windows.FrameworkElement UI => this;

        public bool IsApplicable(IVisualObject visualObject)
        {
            // The active method's suppressed list is checked first, so it hides the section even
            // for a matching camera rib.
            if (AirService.Default.Method().SupressedPropsSectionIds.Contains(Id))
            {
                return false;
            }

            if (!(visualObject is IRibItem ribItem))
            {
                return false;
            }

            return IsApplicable(new RibItemComponent(ribItem));
        }

        /// <summary>
        /// Applies only to Camera components while the EVDATO method is the active one; switching
        /// methods hides the section for the same rib.
        /// </summary>
        public bool IsApplicable(IAirComponent component)
        {
            if (component == null)
            {
                throw new ArgumentNullException("component");
            }

            return component.TypeId == Camera.IdValue && AirService.Default.MethodId == EVDATOMethod.IdValue;
        }

        /// <summary>
        /// Filters the scene selection through IsApplicable, then keeps only rib items and wraps
        /// each one, so non-rib or non-camera objects never reach the edit list.
        /// </summary>
        public IEnumerable<RibItemComponent> SelectedComponents => IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>().Select(i => new RibItemComponent(i));

        public void RegisterEventHandlers()
        {
        }

        public void Initialize(IVisualObject visualObject)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException("visualObject");
            }

            // The passed object is only null-checked; the edit list comes from the whole current
            // selection, so one call covers a multi-selection.
            _editedItems.Clear();
            _editedItems.AddRange(SelectedComponents);

            Initialize();
        }

        public void Initialize(IAirComponent component, System.Windows.Window ownerWindow)
        {
            if (component == null)
            {
                throw new ArgumentNullException("component");
            }

            _editedItems.Clear();
            _editedItems.Add(component);

            Initialize();
        }

        private void Initialize()
        {
            // With nothing to edit, the volume box is left unconfigured.
            if (!_editedItems.Any())
            {
                return;
            }

            var component = _editedItems.First();

            UIControlHelpers.Configure(_tbVolume, RibVolumeQuantity.IdValue, _editedItems, i => AirComponentProps.RibVolume(i), 0.01);
        }

        public ISceneCommand Save()
        {
            for (int i = 0; i < _editedItems.Count; i++)
            {
                var component = _editedItems[i];
                
                // The same text box value is read once per item. The setter runs only when
                // ReadValue calls back, while SaveProperties below runs for every item either way.
                UIControlHelpers.ReadValue(_tbVolume, RibVolumeQuantity.IdValue, false, volume => AirComponentProps.SetRibVolume(component, volume.Value));

                AirComponentProps.SaveProperties(component);
            }

            // No scene command is produced for this edit.
            return null;
        }

        public bool PanelIsVisible { get; set; }

        public bool IsResizable => false;

        #endregion
    }
}
