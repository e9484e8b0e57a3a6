using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements {
	
	/// <summary>
	/// Interaction logic for PrineRiaDrillingProps.xaml
	/// </summary>
	internal partial class PrineRiaDrillingProps : UserControl, IAirComponentPropsSection, IVisualObjectPropertiesSection {
		
		/// <summary>
		/// Constructor
		/// </summary>
		public PrineRiaDrillingProps() {
			
			InitializeComponent();
		}
		
#region IAirComponentPropsSection

		
		/// <summary>
		/// The value which is returned by the Id property. It is public to be used by the
		/// IoC in identifying any components that need to be suppressed.
		/// </summary>
		public static readonly Guid IdValue = new Guid("302bf0b6-f537-48a9-9166-85cccc96b940");
		
		/// <summary>
		/// The unique identifier of this section
		/// </summary>
		public Guid Id { get { return IdValue; } }
		
		/// <summary>
		/// A fractional order index used to determine where to display this section
		/// </summary>
		public double OrderIndex { get { return -1; } }
		
		/// <summary>
		/// The name of this section as displayed in the UI
		/// </summary>
		public string DisplayName {
			get {
				return IoC.LanguageIsEnglish ? "Drilling" : "Буровые работы";
			}
		}
		
		/// <summary>
		/// The Id of the tab on which this properties section appears
		/// </summary>
		public Guid TabId { get { return new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645"); } }
		
		/// <summary>
		/// The name of this tab as displayed in the UI
		/// </summary>
		public string TabDisplayName { get { return IoC.Language.Text(CommonUITextModule.CommonId); } }
		
		/// <summary>
		/// A fractional order index used to determine where to display this tab
		/// </summary>
		public double TabOrderIndex { get { return 1; } }
		
		/// <summary>
		/// The UI element that, if not null, will be displayed as a tab containing this section
		/// </summary>
		public FrameworkElement UI { get { return this; } }
		
		/// <summary>
		/// IsApplicable
		/// </summary>
		/// <param name="visualObject">visualObject (IVisualObject)</param>
		/// <returns>IsApplicable (bool)</returns>
		public bool IsApplicable(IVisualObject visualObject) {
			
			// The active method's suppression list is checked first, so a method can hide this
			// section even for a drilling item.
			if (AirService.Default.Method().SupressedPropsSectionIds.Contains(this.Id))
				return false;
			
			var ribItem = visualObject as IRibItem;
			
			if (ribItem == null) return false;
			
			return IsApplicable(new RibItemComponent(ribItem));
		}
		
		/// <summary>
		/// IsApplicable
		/// </summary>
		/// <param name="component">component (IAirComponent)</param>
		/// <returns>IsApplicable (bool)</returns>
		public bool IsApplicable(IAirComponent component) {
			
			if (component == null) throw new ArgumentNullException("component");
			
			// Both the component type and the active calculation method must match, so switching
			// methods hides this section for every item.
			return component.TypeId == Drilling.IdValue && AirService.Default.MethodId == PrineRiaMethod.IdValue;
		}
		
		/// <summary>
		/// An enumerable list of the currently selected items
		/// </summary>
		public IEnumerable<RibItemComponent> SelectedComponents {
			get {
				// Objects failing IsApplicable are dropped before OfType, so every object that
				// reaches OfType is already an IRibItem.
				return IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>().Select(i => new RibItemComponent(i));
			}
		}
		
		/// <summary>
		/// RegisterEventHandlers
		/// </summary>
		public void RegisterEventHandlers() {
		}
		
		
		/// <summary>
		/// List of items being edited
		/// </summary>
		private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();
		
		/// <summary>
		/// Initialize
		/// </summary>
		/// <param name="visualObject">visualObject (IVisualObject)</param>
		public void Initialize(IVisualObject visualObject) {
			
			if (visualObject == null) throw new ArgumentNullException("visualObject");
			
			// Clearing first keeps items from an earlier selection from being saved with this one.
			_editedItems.Clear();
			
			_editedItems.AddRange(SelectedComponents);
			
			Initialize();
		}
		
		/// <summary>
		/// Initialize
		/// </summary>
		/// <param name="component">component (IAirComponent)</param>
		/// <param name="ownerWindow">ownerWindow (Window)</param>
		public void Initialize(IAirComponent component, Window ownerWindow) {
			
			if (component == null) throw new ArgumentNullException("component");
			
			_editedItems.Clear();
			
			_editedItems.Add(component);
			
			Initialize();
				
		}
		
		/// <summary>
		/// Initialize
		/// </summary>
		private void Initialize() {
			
			// With nothing to edit, the controls keep whatever they showed before.
			if (!_editedItems.Any()) return;
			
			// shows no value or and indeterminate value if the items being edited don't all have the same values
			var firstItem = _editedItems.First();
			
			if (_editedItems.All(i => AirComponentProps.WaterContent(i) == AirComponentProps.WaterContent(firstItem))) {
				
				// A value outside these three cases leaves the combo box at its previous index.
				switch(AirComponentProps.WaterContent(firstItem)) {
					
					// These indexes must follow the ComboBoxItem order in the XAML: None,
					// Irrigation, Strong.
					case WaterContents.None: _cbWaterContent.SelectedIndex = 0; break;
						
					case WaterContents.Irrigation: _cbWaterContent.SelectedIndex = 1; break;
						
					case WaterContents.Strong: _cbWaterContent.SelectedIndex = 2; break;
				}
				
			} else {
				
				// Index -1 shows a blank box when the edited items disagree.
				_cbWaterContent.SelectedIndex = -1;
			}
			
			if (_editedItems.All(i => AirComponentProps.DrillingDirection(i) == AirComponentProps.DrillingDirection(firstItem))) {
				
				switch (AirComponentProps.DrillingDirection(firstItem)) {
						
					// These indexes must follow the XAML item order: Horizontal, Up, Down.
					case DrillingDirections.Horizontal: _cbDrillingDirection.SelectedIndex = 0; break;
						
					case DrillingDirections.Up: _cbDrillingDirection.SelectedIndex = 1; break;
						
					case DrillingDirections.Down: _cbDrillingDirection.SelectedIndex = 2; break;
				}
				
			} else {
				
				_cbDrillingDirection.SelectedIndex = -1;
			}
			
			if (_editedItems.All(i => AirComponentProps.RigCount(i) == AirComponentProps.RigCount(firstItem))) {
				_tbRigCount.SetSelectedValue(AirComponentProps.RigCount(firstItem));
			} else {
				// Null shows a blank rig count when the edited items disagree.
				_tbRigCount.SetSelectedValue(null);
			}
		}
		
		/// <summary>
		/// Save
		/// </summary>
		/// <returns>Save (ISceneCommand)</returns>
		public ISceneCommand Save() {
			
			foreach (var component in _editedItems) {
				
				// A blank box (index -1) matches no case, so each item keeps its own water
				// content.
				switch (_cbWaterContent.SelectedIndex) {
						
					case 0: AirComponentProps.SetWaterContent(component, WaterContents.None); break;
						
					case 1: AirComponentProps.SetWaterContent(component, WaterContents.Irrigation); break;
						
					case 2: AirComponentProps.SetWaterContent(component, WaterContents.Strong); break;
				}
				
				// A blank box (index -1) matches no case, so each item keeps its own direction.
				switch (_cbDrillingDirection.SelectedIndex) {
						
					case 0: AirComponentProps.SetDrillingDirection(component, DrillingDirections.Horizontal); break;
						
					case 1: AirComponentProps.SetDrillingDirection(component, DrillingDirections.Up); break;
						
					case 2: AirComponentProps.SetDrillingDirection(component, DrillingDirections.Down); break;
				}
				
				// The typed text must be parsed before SelectedValue is checked; blank or invalid
				// text leaves each item's rig count unchanged.
				_tbRigCount.ReadSelectedValueFromText();
				if (_tbRigCount.SelectedValue != null && _tbRigCount.SelectedValueIsValid()) {
					AirComponentProps.SetRigCount(component, (int)_tbRigCount.SelectedValue.Value);
				}
				
				// Every edited item is saved, even when no control was changed.
				AirComponentProps.SaveProperties(component);
			}
			
			// Changes are written straight to the items above, so no scene command is returned.
			return null;
		}
		
		/// <summary>
		/// PanelIsVisible
		/// </summary>
		public bool PanelIsVisible { get; set; }
		
		/// <summary>
		/// IsResizable
		/// </summary>
		public bool IsResizable { get { return false; } }
		
#endregion
	}
}
