/*
 * Provides the property-panel section that edits VMin components while the Cyrerix calculation
 * method is active. The host checks IsApplicable and then calls one of the Initialize overloads.
 * Initialize fills _editedItems, either from the applicable selected rib items or from a single
 * component, and binds a new CyrerixVMinPropsVM over that list. Save first reads the area box's
 * text and then calls SaveProperties on each edited component.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.AirRequirements
{
    internal partial class CyrerixVMinProps : UserControl, IAirComponentPropsSection
    {
        public static readonly Guid IdValue = new Guid("eb09e6c2-58e4-4453-bb02-0939a7ba7544");
        /// <summary>
        /// The components the panel edits. Each public Initialize clears this list and refills it,
        /// and the list is then handed to the view model.
        /// </summary>
        readonly List<IAirComponent> _editedItems = new List<IAirComponent>();

        public CyrerixVMinProps()
        {
            InitializeComponent();
        }

        #region IAirComponentPropertiesSection interface
        public Guid Id => IdValue;

        public double OrderIndex => -1;

        public string DisplayName => IoC.LanguageIsEnglish ? "Minimum Air Velocity" : "Минимальная скорость воздуха";

        /// <summary>
        /// Same tab id as VMinDalnoraProps; the two never show together because each applies only
        /// under its own calculation method.
        /// </summary>
        public Guid TabId => new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645");

        public string TabDisplayName => IoC.Language.Text(CommonUITextModule.CommonId);

        public double TabOrderIndex => 1;

        public FrameworkElement UI => this;

        public bool IsApplicable(IVisualObject visualObject)
        {
            // A calculation method can hide this section by listing its id in
            // SupressedPropsSectionIds. This check comes before the type check.
            if (AirService.Default.Method().SupressedPropsSectionIds.Contains(Id))
                return false;
            IRibItem ribItem = visualObject as IRibItem;
            if (ribItem == null)
                return false;
            // The rib item is wrapped so that the component overload can test its type and the
            // active method.
            return IsApplicable(new RibItemComponent(ribItem));
        }

        public bool IsApplicable(IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Applies only to VMin components while the Cyrerix method is active.
            return component.TypeId == VMin.IdValue && AirService.Default.MethodId == CyrerixMethod.IdValue;
        }

        /// <summary>
        /// Only selected objects that pass IsApplicable and are rib items are wrapped, in selection
        /// order.
        /// </summary>
        public IEnumerable<RibItemComponent> SelectedComponents => IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>().Select(i => new RibItemComponent(i));

        public void RegisterEventHandlers()
        {
            // никакие события не регистрируются
        }

        public void Initialize(IVisualObject visualObject)
        {
            // The object is only null-checked. The edited set comes from the whole current
            // selection, not from this argument.
            if (visualObject == null)
                throw new ArgumentNullException("visualObject");
            _editedItems.Clear();
            _editedItems.AddRange(SelectedComponents);
            Initialize();
        }

        public void Initialize(IAirComponent component, Window ownerWindow)
        {
            if (component == null)
                throw new ArgumentNullException("component");
            _editedItems.Clear();
            // The owner window is not used. A single component becomes the whole edited set.
            _editedItems.Add(component);
            Initialize();
        }

        private void Initialize()
        {
            // With nothing to edit, the DataContext is left unchanged, so any earlier view model
            // stays bound.
            if (!_editedItems.Any())
                return;

            DataContext = new CyrerixVMinPropsVM(_editedItems);
        }

        public ISceneCommand Save()
        {
            // The area box's text is read before saving, so the value typed last is taken into
            // account.
            _tbCrossArea.ReadSelectedValueFromText();
            for (int i = 0; i < _editedItems.Count; i++)
                AirComponentProps.SaveProperties(_editedItems[i]);
            // No scene command is returned.
            return null;
        }

        public bool PanelIsVisible { get; set; }

        public bool IsResizable => false;
        #endregion IAirComponentPropertiesSection interface
    }
}
