/*
 * Provides a WPF properties panel for drilling components that edits water content, drilling
 * direction and rig count. IsApplicable checks a visual object in three stages: it rejects the
 * panel if its id is suppressed, rejects non-rib items, and then wraps the object so the component
 * overload can check the type and the active air method. Initialize fills _editedItems, either
 * from every applicable selected scene object or from one given component. It then shows a value
 * in each control only when all edited items agree on it. Save writes the controls back into every
 * item in _editedItems and persists each one, so it depends on a preceding Initialize.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Панель свойств секции "Буровые работы".
	/// </summary>
	internal partial class EVDATODrillingProps : IAirComponentPropsSection
	{
		public static readonly System.Guid IdValue = new System.Guid("9e5462e8-6e07-4a26-ade9-0ca35149a377");

		public EVDATODrillingProps()
		{
			InitializeComponent();
		}

		#region IVisualObjectPropertiesSection

		public System.Guid Id
		{
			get { return IdValue; }
		}

		public double OrderIndex
		{
			get { return -1.0; }
		}

		public string DisplayName
		{
			get 
			{ 
				return IoC.LanguageIsEnglish 
					? "Drilling"
					: "Буровые работы";
			}
		}

		#endregion

		#region IVisualObjectPropertiesTab

		public System.Guid TabId
		{
			// A new Guid is built on each call, but its value is constant, so comparisons by value
			// stay consistent.
			get { return new System.Guid("625d4b52-9cad-457a-8d07-2078c2ba4645"); }
		}

		public string TabDisplayName
		{
			get { return IoC.Language.Text(CommonUITextModule.CommonId); }
		}

		public double TabOrderIndex
		{
			get { return 1.0; }
		}

		#endregion

		#region IVisualObjectPropertiesSection

		public System.Windows.FrameworkElement UI
		{
			get { return this; }
		}

		public bool IsApplicable(IVisualObject visualObject)
		{
			// The suppression check runs first, so a suppressed section is hidden for every
			// object, whatever its type.
			if (AirService.Default.Method().SupressedPropsSectionIds.Contains(Id))
				return false;

			var ribItem = visualObject as IRibItem;
			if (ribItem == null)
				return false;

			return IsApplicable(new RibItemComponent(ribItem));
		}

		#endregion

		#region IAirComponentPropertiesSection

		/// <summary>
		/// Applies only to drilling components, and only while the EVDATO method is the active air
		/// method.
		/// </summary>
		public bool IsApplicable(IAirComponent component)
		{
			if (component == null)
				throw new ArgumentNullException("component");

			// Both conditions are required: for example, a drilling component is rejected while
			// any method other than EVDATO is active.
			return component.TypeId == Drilling.IdValue
				&& AirService.Default.MethodId == EVDATOMethod.IdValue;
		}

		public IEnumerable<RibItemComponent> SelectedComponents
		{
			get
			{
				// This is a deferred query, so it re-reads the current scene selection each time
				// it is enumerated.
				return
					from item in IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>()
					select new RibItemComponent(item);
			}
		}

		public void RegisterEventHandlers()
		{
		}

		public void Initialize(IVisualObject visualObject)
		{
			// The argument is only checked for null. The edited list comes from the whole current
			// selection, not from this object alone.
			if (visualObject == null)
				throw new ArgumentNullException("visualObject");

			// Clearing first keeps items from an earlier initialization from being saved again.
			_editedItems.Clear();
			_editedItems.AddRange(SelectedComponents);

			Initialize();
		}

		public void Initialize(IAirComponent component, System.Windows.Window ownerWindow)
		{
			if (component == null)
				throw new ArgumentNullException("component");

			_editedItems.Clear();
			_editedItems.Add(component);

			Initialize();
		}

		private void Initialize()
		{
			// With nothing to edit, the controls keep whatever they showed before.
			if (!_editedItems.Any())
				return;

			var firstItem = _editedItems.First();

			// заполнить _cbWaterContent
			bool waterContentsEquals = _editedItems.All(i => AirComponentProps.WaterContent(i) == AirComponentProps.WaterContent(firstItem));
			// Example: if one item has Irrigation and another has Strong, the combo box gets index
			// -1 and shows blank. The index mapping 0/1/2 must match both the order of the combo
			// box items and the switch in Save.
			if (waterContentsEquals)
			{
				// A value with no case here leaves SelectedIndex at its previous setting.
				switch (AirComponentProps.WaterContent(firstItem))
				{
				case WaterContents.None:
					_cbWaterContent.SelectedIndex = 0;
					break;

				case WaterContents.Irrigation:
					_cbWaterContent.SelectedIndex = 1;
					break;

				case WaterContents.Strong:
					_cbWaterContent.SelectedIndex = 2;
					break;
				}
			}
			else
				_cbWaterContent.SelectedIndex = -1;

			// заполнить _cbDrillingDirection
			bool drillingDirectionsEquals = _editedItems.All(i => AirComponentProps.DrillingDirection(i) == AirComponentProps.DrillingDirection(firstItem));
			if (drillingDirectionsEquals)
			{
				switch (AirComponentProps.DrillingDirection(firstItem))
				{
				case DrillingDirections.Horizontal:
					_cbDrillingDirection.SelectedIndex = 0;
					break;

				case DrillingDirections.Up:
					_cbDrillingDirection.SelectedIndex = 1;
					break;

				case DrillingDirections.Down:
					_cbDrillingDirection.SelectedIndex = 2;
					break;
				}
			}
			else
				_cbDrillingDirection.SelectedIndex = -1;

			// заполнить _tbRigCount
			bool rigCountsEquals = _editedItems.All(i => AirComponentProps.RigCount(i) == AirComponentProps.RigCount(firstItem));
			// A null value leaves the rig count box empty when the items differ.
			if (rigCountsEquals)
				_tbRigCount.SetSelectedValue(AirComponentProps.RigCount(firstItem));
			else
				_tbRigCount.SetSelectedValue(null);
		}

		public ISceneCommand Save()
		{
			for (int i = 0; i < _editedItems.Count; i++)
			{
				var item = _editedItems[i];

				// сохранить _cbWaterContent
				switch (_cbWaterContent.SelectedIndex)
				{
				case 0:
					AirComponentProps.SetWaterContent(item, WaterContents.None);
					break;

				case 1:
					AirComponentProps.SetWaterContent(item, WaterContents.Irrigation);
					break;

				case 2:
					AirComponentProps.SetWaterContent(item, WaterContents.Strong);
					break;
				}

				// сохранить _cbDrillingDirection
				switch (_cbDrillingDirection.SelectedIndex)
				{
				case 0:
					AirComponentProps.SetDrillingDirection(item, DrillingDirections.Horizontal);
					break;

				case 1:
					AirComponentProps.SetDrillingDirection(item, DrillingDirections.Up);
					break;

				case 2:
					AirComponentProps.SetDrillingDirection(item, DrillingDirections.Down);
					break;
				}

				// сохранить _tbRigCount
				_tbRigCount.ReadSelectedValueFromText();
				if (_tbRigCount.SelectedValue != null && _tbRigCount.SelectedValueIsValid())
					AirComponentProps.SetRigCount(item, (int)_tbRigCount.SelectedValue.Value);

				// Persisting happens after all three setters, so every item is saved with the
				// combined changes.
				AirComponentProps.SaveProperties(item);
			}

			// No scene command is returned; the changes have already been applied to the items
			// directly.
			return null;
		}

		public bool PanelIsVisible
		{
			get; set;
		}

		#endregion

		#region Private Fields

		/// <summary>
		/// This list is shared state between Initialize and Save, and its items are the ones Save
		/// modifies.
		/// </summary>
		private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();

		#endregion

		#region IResizableVisualObjectPropertiesSection Members

		public bool IsResizable
		{
			get { return false; }
		}

		#endregion
	}
}
