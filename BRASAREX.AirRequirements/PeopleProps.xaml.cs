/*
 * Property panel section that edits the number of people on selected components of the People
 * type. Initialize collects the edited components, either the applicable selected rib items or one
 * given component, and shows their common number. Save parses the box and writes that one number
 * to every edited component. Label text comes from PeoplePropsText through IoC.Language.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Свойства составляющей "Люди": число людей
	/// </summary>
	internal partial class PeopleProps : UserControl, IAirComponentPropsSection
	{
		public static readonly Guid IdValue = new Guid("0f3bd0a4-6c55-4c2e-9a43-5f7e0d3c8b21");

		public Guid Id => IdValue;
		public double OrderIndex => -1;
		public string DisplayName => IoC.LanguageIsEnglish ? "People" : "Люди";
		public Guid TabId => new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645");
		public string TabDisplayName => IoC.Language.Text(CommonUITextModule.CommonId);
		public double TabOrderIndex => 1;
		public System.Windows.FrameworkElement UI => this;

		private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();

		public PeopleProps()
		{
			InitializeComponent();
		}

		public bool IsApplicable(IVisualObject visualObject)
		{
			if (AirService.Default.Method().SupressedPropsSectionIds.Contains(Id))
				return false;

			return visualObject is IRibItem item && IsApplicable(new RibItemComponent(item));
		}

		public bool IsApplicable(IAirComponent component)
		{
			if (component == null)
				throw new ArgumentNullException(nameof(component));

			// Applies by type id alone, so any People component qualifies whatever its
			// calculation.
			return component.TypeId == People.IdValue;
		}

		public void RegisterEventHandlers()
		{
		}

		public void Initialize(IVisualObject visualObject)
		{
			if (visualObject == null)
				throw new ArgumentNullException(nameof(visualObject));

			// Edits apply to every selected people component.
			_editedItems.Clear();
			_editedItems.AddRange(IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>().Select(i => new RibItemComponent(i)));
			Initialize();
		}

		public void Initialize(IAirComponent component, System.Windows.Window ownerWindow)
		{
			if (component == null)
				throw new ArgumentNullException(nameof(component));

			_editedItems.Clear();
			_editedItems.Add(component);
			Initialize();
		}

		private void Initialize()
		{
			_tNumberOfPeople.Text = IoC.Language.Text(PeoplePropsText.NumberOfPeopleId);
			// Differing numbers leave the box empty; an empty box changes nothing on saving.
			var numbers = _editedItems.Select(AirComponentProps.NumberOfPeople).Distinct().ToList();
			// Example: components with 3 and 5 people give two distinct numbers and the box stays
			// empty, while components that all have 4 show "4". An empty item list also leaves the
			// box empty.
			_tbNumberOfPeople.Text = numbers.Count == 1 ? numbers[0].ToString(CultureInfo.InvariantCulture) : string.Empty;
		}

		public ISceneCommand Save()
		{
			// Parsing uses the invariant culture, matching the formatting in Initialize. Any text
			// that is not an integer, such as "4.5", writes nothing to any component.
			if (int.TryParse(_tbNumberOfPeople.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number))
			{
				foreach (var component in _editedItems)
				{
					AirComponentProps.SetNumberOfPeople(component, number);
					AirComponentProps.SaveProperties(component);
				}
			}

			return null;
		}

		public bool PanelIsVisible { get; set; }

		public bool IsResizable => false;
	}
}
