/*
 * Properties section for survey measurement stations, letting the user edit several selected
 * stations at once. Initialize collects every selected object that qualifies as a station and
 * shows each flag as checked, unchecked or indeterminate when the stations differ. Clicking a box
 * writes its state to all collected stations immediately, so Save has nothing left to do and
 * returns no command. The collected list is shared by Initialize and the click handlers, so clicks
 * act on the stations from the latest Initialize.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
	/// <summary>
	/// Свойства замерной станции для съемки: участвует ли станция в расчете распределения расходов
	/// и сделан ли замер с высокой точностью. Изменения записываются по щелчку.
	/// </summary>
	internal partial class StationAirProps : IVisualObjectPropertiesSection
	{
		/// <summary>
		/// Filled by Initialize and read by both click handlers.
		/// </summary>
		private readonly List<IRibItem> _editedStations = new List<IRibItem>();

		public StationAirProps()
		{
			InitializeComponent();
		}

		/// <summary>
		/// A new Guid is built on each read, but always with the same value, so comparisons by
		/// value still match.
		/// </summary>
		public Guid Id => new Guid("971bc76a-15e8-406c-bf41-38225cb3ab19");

		public double OrderIndex => 1;

		public string DisplayName => IoC.LanguageIsEnglish ? "Ventilation survey" : "Воздушно-депрессионная съемка";

		public Guid TabId => new Guid("6e2a6a6d-7c1b-4329-916a-a7ccd3cfaf98");

		public string TabDisplayName => IoC.Language.Text(CommonUITextModule.VentilationId);

		public double TabOrderIndex => 2;

		public FrameworkElement UI => this;

		public bool IsApplicable(IVisualObject visualObject)
		{
			// Only rib items whose template enables the station property qualify.
			return visualObject is IRibItem ribItem && ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsStationProperty);
		}

		public void RegisterEventHandlers()
		{
		}

		/// <summary>
		/// Differing values among the selected stations show as an indeterminate box.
		/// </summary>
		public void Initialize(IVisualObject visualObject)
		{
			if (visualObject == null)
				throw new ArgumentNullException(nameof(visualObject));

			// Cleared first so stations from an earlier selection are not edited again.
			_editedStations.Clear();
			_editedStations.AddRange(IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>());
			// With no station selected the boxes keep whatever they showed before, and clicks then
			// change nothing.
			if (!_editedStations.Any())
				return;

			_cbIsUsedInCalculation.IsChecked = CommonValue(StationProperties.StationIsUsedInCalculation);
			_cbQIsPrecise.IsChecked = CommonValue(StationProperties.StationQIsPrecise);
		}

		/// <summary>
		/// Returns the shared value or null when stations differ: true, true, false gives null.
		/// First() needs a non-empty list, which Initialize guarantees before calling.
		/// </summary>
		private bool? CommonValue(Func<IRibItem, bool> value)
		{
			var first = value(_editedStations.First());
			return _editedStations.All(s => value(s) == first) ? first : (bool?)null;
		}

		public ISceneCommand Save()
		{
			// Edits are saved on click.
			return null;
		}

		public bool PanelIsVisible { get; set; }

		public bool IsResizable => false;

		private void CbIsUsedInCalculationClick(object sender, RoutedEventArgs e)
		{
			// An indeterminate box counts as false, so every station gets the same value.
			_editedStations.ForEach(s => s.SetStationIsUsedInCalculation(_cbIsUsedInCalculation.IsChecked == true));
			// The scene is refreshed after this flag changes; the precise flag's handler does not
			// refresh it.
			IoC.Scene.Refresh();
		}

		private void CbQIsPreciseClick(object sender, RoutedEventArgs e)
		{
			_editedStations.ForEach(s => s.SetStationQIsPrecise(_cbQIsPrecise.IsChecked == true));
		}
	}
}
