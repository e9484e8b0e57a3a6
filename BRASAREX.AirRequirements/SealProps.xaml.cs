/*
 * Property panel section for seal components. It edits the seal type, whether leakage is given by
 * pressure drop or by air quantity, and the related quantities, and for a single seal it also
 * shows the list of its bulkheads. Initialize collects the edited seals and fills the controls,
 * showing a value only when all seals agree. UpdateVisibility shows the boxes that match the
 * chosen definition type and runs again on every change of that combo. Save writes back only the
 * fields that hold a value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Свойства составляющей "Глухая перемычка": тип, способ задания утечки (перепад давления или расход) и стенки шлюза
	/// </summary>
	internal partial class SealProps : UserControl, IAirComponentPropsSection
	{
		public static readonly Guid IdValue = new Guid("7d1e2c3b-5a4f-4e8d-b6c7-1f2a3b4c5d6e");

		public Guid Id => IdValue;
		public double OrderIndex => -1;
		public string DisplayName => IoC.LanguageIsEnglish ? "Seal" : "Глухая перемычка";
		public Guid TabId => new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645");
		public string TabDisplayName => IoC.Language.Text(CommonUITextModule.CommonId);
		public double TabOrderIndex => 1;
		public FrameworkElement UI => this;

		private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();

		public SealProps()
		{
			InitializeComponent();
		}

		public bool IsApplicable(IVisualObject visualObject)
		{
			if (AirService.Default.Method().SupressedPropsSectionIds.Contains(Id))
				return false;

			// The method's suppressed section ids are checked first; after that, only rib items
			// wrapped as RibItemComponent are tested for the Seal type id.
			return visualObject is IRibItem item && IsApplicable(new RibItemComponent(item));
		}

		public bool IsApplicable(IAirComponent component)
		{
			if (component == null)
				throw new ArgumentNullException(nameof(component));

			return component.TypeId == Seal.IdValue;
		}

		public void RegisterEventHandlers()
		{
		}

		public void Initialize(IVisualObject visualObject)
		{
			if (visualObject == null)
				throw new ArgumentNullException(nameof(visualObject));

			_editedItems.Clear();
			_editedItems.AddRange(IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>().Select(i => new RibItemComponent(i)));
			// The window hosting the panel becomes the owner window passed on to SealPropsVM.
			Initialize(Window.GetWindow(this));
		}

		public void Initialize(IAirComponent component, Window ownerWindow)
		{
			if (component == null)
				throw new ArgumentNullException(nameof(component));

			_editedItems.Clear();
			_editedItems.Add(component);
			Initialize(ownerWindow);
		}

		private void Initialize(Window ownerWindow)
		{
			if (!_editedItems.Any())
				return;

			_tSealType.Text = IoC.Language.Text(SealPropsText.SealTypeId);
			_cbiAirlock.Content = IoC.Language.Text(SealPropsText.AirlockId);
			_cbiCrossing.Content = IoC.Language.Text(SealPropsText.CrossingId);
			// The section flow label is joined from two text parts with a space, and the seal flow
			// label below is built the same way.
			_tSectionQ.Text = IoC.Language.Text(SealPropsText.SectionQuantity1Id) + " " + IoC.Language.Text(SealPropsText.SectionQuantity2Id);
			_tDefinedBy.Text = IoC.Language.Text(SealPropsText.DefinedById);
			_cbiByDeltaP.Content = IoC.Language.Text(SealPropsText.PressureDropId);
			_cbiByQ.Content = IoC.Language.Text(SealPropsText.AirQId);
			_tSealDeltaP.Text = IoC.Language.Text(SealPropsText.SealPressureDropId);
			_tSealQ.Text = IoC.Language.Text(SealPropsText.SealAirQ1Id) + " " + IoC.Language.Text(SealPropsText.SealAirQ2Id);
			_tWallName.Text = IoC.Language.Text(SealPropsText.SealWallNameId);
			_btAddWall.Content = IoC.Language.Text(SealPropsText.AddSealId);

			var first = _editedItems.First();
			// Differing values leave the field empty; an empty field changes nothing on saving.
			_cbSealType.SelectedIndex = _editedItems.All(i => i.SealType() == first.SealType()) ? (int)first.SealType() : -1;
			// Combo item order must match the enum values, because the enum is cast directly to a
			// SelectedIndex here and cast back in Save.
			_cbDefinedBy.SelectedIndex = _editedItems.All(i => i.SealDefinitionType() == first.SealDefinitionType()) ? (int)first.SealDefinitionType() : -1;
			_tbSectionQ.Configure(AirQQuantity.IdValue, _editedItems, i => i.MineSectionQ(), 0.001);
			_tbSealDeltaP.Configure(AirPressureQuantity.IdValue, _editedItems, i => i.SealDeltaP(), 0.001);
			_tbSealQ.Configure(AirQQuantity.IdValue, _editedItems, i => i.SealQ(), 0.001);

			// The bulkheads of one seal are edited in its own list.
			DataContext = _editedItems.Count == 1 ? new SealPropsVM(first, ownerWindow) : null;
			// Runs after DataContext is set, because the bulkhead list's visibility depends on it.
			UpdateVisibility();
		}

		private void CbDefinedBySelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			UpdateVisibility();
		}

		private void UpdateVisibility()
		{
			// With index -1, left by mixed definition types, neither flag is set, so both the Q
			// box and the pressure drop box collapse.
			var byQ = _cbDefinedBy.SelectedIndex == (int)SealDefinitionTypes.ByQ;
			var byDeltaP = _cbDefinedBy.SelectedIndex == (int)SealDefinitionTypes.ByDeltaP;
			_tSealQ.Visibility = _tbSealQ.Visibility = byQ ? Visibility.Visible : Visibility.Collapsed;
			_tSealDeltaP.Visibility = _tbSealDeltaP.Visibility = byDeltaP ? Visibility.Visible : Visibility.Collapsed;
			// Bulkheads show only for a seal defined by pressure drop, and only when exactly one
			// seal is edited, because DataContext is null otherwise.
			_spWalls.Visibility = byDeltaP && DataContext != null ? Visibility.Visible : Visibility.Collapsed;
		}

		public ISceneCommand Save()
		{
			foreach (var component in _editedItems)
			{
				// Index -1, left by differing seal types, keeps each seal's own type.
				if (_cbSealType.SelectedIndex >= 0)
					component.SetSealType((SealTypes)_cbSealType.SelectedIndex);
				if (_cbDefinedBy.SelectedIndex >= 0)
					component.SetSealDefinitionType((SealDefinitionTypes)_cbDefinedBy.SelectedIndex);
				// All three quantity boxes are read, whether they are collapsed or visible.
				_tbSectionQ.ReadValue(AirQQuantity.IdValue, false, q => component.SetMineSectionQ(q.Value));
				_tbSealDeltaP.ReadValue(AirPressureQuantity.IdValue, false, p => component.SetSealDeltaP(p.Value));
				_tbSealQ.ReadValue(AirQQuantity.IdValue, false, q => component.SetSealQ(q.Value));
				component.SaveProperties();
			}

			return null;
		}

		public bool PanelIsVisible { get; set; }

		public bool IsResizable => false;
	}
}
