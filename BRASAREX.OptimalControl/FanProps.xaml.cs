/*
 * A property-panel section that edits the control settings of the selected scene objects whose
 * template has the fan property enabled. Initialize collects those objects from the scene
 * selection. It sets the check box to their shared under-control flag, or to indeterminate when
 * they differ, and configures the pressure box from their max pressures. Save writes the check box
 * state, unless it is indeterminate, and the pressure value back to every collected object. The
 * pressure controls are shown only while the box is checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.OptimalControl
{
	using CommonId = BRASAREX.WelmeRen.Common.CommonUITextModule;
	
	internal partial class FanProps : IVisualObjectPropertiesSection
	{
		private readonly List<IRibItem> _editedRibItems = new List<IRibItem>();
		
		public FanProps()
		{
			this.InitializeComponent();
		}

		public Guid Id
		{
			get
			{
				return new Guid("FFFB51A2-ADED-4789-B432-46B8F90E02B9");
			}
		}

		public double OrderIndex
		{
			get
			{
				return 1.0;
			}
		}

		public string DisplayName
		{
			get
			{
                return (IoC.LanguageIsEnglish ? "Optimal Control" : "Оптимальное управление");
			}
		}

		public Guid TabId
		{
			get
			{
				return new Guid("625D4B52-9CAD-457A-8D07-2078C2BA4645");
			}
		}

		public string TabDisplayName
		{
			get
			{
				return IoC.Language.Text(CommonId.CommonId);
			}
		}

		public double TabOrderIndex
		{
			get
			{
				return 1.0;
			}
		}

		public FrameworkElement UI
		{
			get
			{
				return this;
			}
		}

		public bool IsApplicable(IVisualObject visualObject)
		{
			IRibItem ribItem = visualObject as IRibItem;
			
			// Only rib items whose template enables IsFanProperty qualify; any other object, or
			// null, gives false.
			return ribItem != null && ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsFanProperty);
		}

		private IEnumerable<IRibItem> SelectedRibItems
		{
			get 
			{
				return from v in IoC.Scene.SelectedObjects where this.IsApplicable(v) select v as IRibItem;
			}
		}

		public void RegisterEventHandlers()
		{
		}
		
		public void Initialize(IVisualObject visualObject)
		{
			if (visualObject == null)
			{
				throw new ArgumentNullException("visualObject");
			}
			// The list is rebuilt from the whole current selection, not only the passed object, so
			// one panel edits several fans together.
			this._editedRibItems.Clear();
			this._editedRibItems.AddRange(this.SelectedRibItems);
			if (!_editedRibItems.Any<IRibItem>())
			{
				return;
			}
			IRibItem item = _editedRibItems.First<IRibItem>();
			// Example: with two fans, one under control and one not, this test fails and the box
			// becomes indeterminate (null).
			if (_editedRibItems.All(v => RibItemProps.IsUnderControl(v) == RibItemProps.IsUnderControl(item)))
			{
				_cbUsedForControl.IsChecked = RibItemProps.IsUnderControl(item);
			}
			else
			{
				_cbUsedForControl.IsChecked = null;
			}
			// Brings the pressure controls' visibility in line with the state just set.
			CbUsedForControlChanged(this, null);
		
			UIControlHelpers.Configure(_tbMaxPressure, FanPressureQuantity.IdValue, _editedRibItems.Cast<IVisualObject>(), vent => RibItemProps.FanMaxPressure((IRibItem)vent), 0.1);
		}

		public ISceneCommand Save()
		{
			for (int i = 0; i < _editedRibItems.Count; i++)
			{
				var ribItem = _editedRibItems[i];
				// An indeterminate box leaves each object's own flag unchanged.
				if (_cbUsedForControl.IsChecked != null)
				{
					RibItemProps.SetIsUnderControl(ribItem, (bool)_cbUsedForControl.IsChecked);
				}
				UIControlHelpers.ReadValue(_tbMaxPressure, FanPressureQuantity.IdValue, false, pressure => RibItemProps.SetFanMaxPressure(ribItem, (double)pressure));
			}
			// Values are written to the objects directly above, so no scene command is returned.
			return null;
		}
		
		public bool PanelIsVisible { get; set; }

		public bool IsResizable
		{
			get { return false; }
		}

		private void CbUsedForControlChanged(object sender, RoutedEventArgs e)
		{
			// An indeterminate box counts as unchecked, which hides the pressure fields.
			bool b = _cbUsedForControl.IsChecked == true;
			_tbMaxPressure.Visibility = b ? Visibility.Visible : Visibility.Collapsed;
			_tMaxPressure.Visibility = b ? Visibility.Visible : Visibility.Collapsed;
		}
	}
}
