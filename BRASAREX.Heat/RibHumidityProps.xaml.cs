/*
 * Property-panel section that edits the moisture-exchange settings of one or more selected rib
 * segments at once. Initialize copies the applicable selection into _editedRibs and loads the
 * values they share into the controls. Where the ribs disagree, it leaves the control blank or
 * indeterminate. Save writes back only controls that hold a definite value, so mixed fields stay
 * per rib. The two combo handlers chain together to show only the inputs that fit the chosen
 * exchange and calculation mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
	internal partial class RibHumidityProps : IVisualObjectPropertiesSection
	{
		/// <summary>
		/// Ribs captured by Initialize. Save writes to this list rather than re-reading the
		/// selection, so both methods act on the same set.
		/// </summary>
		readonly List<IRib> _editedRibs = new List<IRib>();

		public RibHumidityProps()
		{
			InitializeComponent();
		}

		public Guid Id { get { return new Guid("28e346b5-8727-474e-b652-7147400671eb"); } }
		public double OrderIndex { get { return 2d; }}
		public string DisplayName { get { return IoC.LanguageIsEnglish ? "Moisture" : "Влагообмен"; } }
		public Guid TabId { get { return new Guid("245b5380-bb0e-4730-ad76-0225567acf69"); } }
		public string TabDisplayName { get { return IoC.Language.Text(CommonUITextModule.HeatId); } }
		public double TabOrderIndex { get { return 3d; } }
		public FrameworkElement UI { get { return this; } }

		public bool IsApplicable(IVisualObject visualObject)
		{
			var rib = visualObject as IRib;
			return rib != null && !rib.HasInnerNodeSelected;
		}

		IEnumerable<IRib> SelectedRibs { get { return IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRib>(); } }

		public void RegisterEventHandlers()
		{
		}

		/// <summary>
		/// The visualObject argument is not read. The edited set comes from the whole current scene
		/// selection, filtered by IsApplicable.
		/// </summary>
		public void Initialize(IVisualObject visualObject)
		{
			_editedRibs.Clear();
			_editedRibs.AddRange(SelectedRibs);
			if (!_editedRibs.Any()) return;

			var firstRib = _editedRibs.First();
			if (_editedRibs.All(r => r.HumidityExchangeType() == firstRib.HumidityExchangeType()))
			{
				// The combo index is cast straight from the enum value, so the items in the combo
				// must follow the enum's numeric order.
				_cbMoistureExchangeType.SelectedIndex = (int)firstRib.HumidityExchangeType();
			}
			else
			{
				_cbMoistureExchangeType.SelectedIndex = -1;
			}
			// Called directly so that control visibility matches the loaded exchange type. It also
			// cascades into the calculation-type handler.
			CbMoistureExchangeTypeChanged(this, null);

			if (_editedRibs.All(r => r.HumidityCalculationType() == firstRib.HumidityCalculationType()))
			{
				// As with the exchange type, a mixed value resets this combo to -1, and Save then
				// keeps each segment's own value.
				_cbMoistureCalculationType.SelectedIndex = (int)firstRib.HumidityCalculationType();
			}
			else
			{
				_cbMoistureCalculationType.SelectedIndex = -1;
			}

			// Values within 0.001 count as equal. The factor is stored as a fraction and shown as
			// a percentage, so 0.35 displays as 35.
			if (_editedRibs.All(r => Math.Abs(r.EvaporationSurfaceAreaFactor() - firstRib.EvaporationSurfaceAreaFactor()) < 0.001))
			{
				_tbEvaporationSurfaceAreaFactor.SetSelectedValue(firstRib.EvaporationSurfaceAreaFactor() * 100);
			}
			else
			{
				_tbEvaporationSurfaceAreaFactor.SetSelectedValue(null);
			}

			_tbHumiditySurveyQ.Configure(AirQQuantity.IdValue, _editedRibs.Cast<IRib>(), r => r.HumiditySurveyQ(), 0.1);
			_tbEvaporationFactorE.Configure(RibEvaporationFactorEQuantity.IdValue, _editedRibs.Cast<IRib>(), r => r.EvaporationFactorE(), double.Epsilon);
			
			if (_editedRibs.All(r => r.RecalculateAirTAfterEvaporation() == firstRib.RecalculateAirTAfterEvaporation()))
			{
				_cbRecalculateAirT.IsChecked = firstRib.RecalculateAirTAfterEvaporation();
			}
			else
			{
				// Null puts the checkbox in its indeterminate state, and Save then leaves each
				// rib's flag unchanged.
				_cbRecalculateAirT.IsChecked = null;
			}

			DisplayCalculatedEvaporationParams();
		}

		private void DisplayCalculatedEvaporationParams()
		{
			// Calculated and measured values are only shown for a single rib, so a multi-rib edit
			// blanks all four fields.
			if (_editedRibs.Count == 1)
			{
				var rib = _editedRibs.First();
				var evaporationSpeed = rib.HumiditySurveyQ();
				var factorE = rib.CalculateEvaporationFactorE();
				_tbCalculatedFactorE.Configure(RibEvaporationFactorEQuantity.IdValue, factorE);
				var surfaceArea = rib.CalculateSurfaceArea();
				_tbActualSurfaceArea.Configure(RibCrossAreaQuantity.IdValue, surfaceArea);
				// Air temperature is the mean of the two end nodes, so 18 and 22 give 20.
				var airTemperature = (rib.FromNode.AirT() + rib.ToNode.AirT()) / 2;
				_tbMeasuredAirT.Configure(AirTemperatureQuantity.IdValue, airTemperature);
				var fromNodeRelativeHumidity = rib.FromNode.RelativeHumidity();
				var toNodeRelativeHumidity = rib.ToNode.RelativeHumidity();
				double? measuredDelta = null;
				if (fromNodeRelativeHumidity != null && toNodeRelativeHumidity != null)
				{
					// The sign of the survey Q sets the direction of the delta. With from 60 and
					// to 70, a Q of 5 gives 10, while a Q of -5 or 0 gives -10. If either node
					// lacks a humidity value, the delta stays null.
					measuredDelta = evaporationSpeed > 0 ?
						toNodeRelativeHumidity - fromNodeRelativeHumidity:
						fromNodeRelativeHumidity - toNodeRelativeHumidity;
				}
				_tbMeasuredHumidityDelta.Configure(AirRelativeHumidityQuantity.IdValue, measuredDelta);
			}
			else
			{
				_tbCalculatedFactorE.SetSelectedValue(null);
				_tbActualSurfaceArea.SetSelectedValue(null);
				_tbMeasuredAirT.SetSelectedValue(null);
				_tbMeasuredHumidityDelta.SetSelectedValue(null);
			}
		}
		
		public ISceneCommand Save()
		{
			for (int i = 0; i < _editedRibs.Count; i++)
			{
				var rib = _editedRibs[i];
				// A negative index means the ribs disagreed or nothing was chosen. The setter is
				// then skipped, and each rib keeps its own type.
				if (_cbMoistureExchangeType.SelectedIndex >= 0)
				{
					rib.SetHumidityExchangeType((RibHumidityExchangeTypes)_cbMoistureExchangeType.SelectedIndex);
				}
				if (_cbMoistureCalculationType.SelectedIndex >= 0)
				{
					rib.SetHumidityCalculationType((RibHumidityCalculationTypes)_cbMoistureCalculationType.SelectedIndex);
				}
			
				// The text is parsed again on every pass. Dividing by 100 turns the displayed
				// percentage back into the stored fraction, so 35 becomes 0.35. Empty or invalid
				// text leaves the factor untouched.
				_tbEvaporationSurfaceAreaFactor.ReadSelectedValueFromText();
				if (_tbEvaporationSurfaceAreaFactor.SelectedValue != null && _tbEvaporationSurfaceAreaFactor.SelectedValueIsValid()) 
					rib.SetEvaporationSurfaceAreaFactor(_tbEvaporationSurfaceAreaFactor.SelectedValue.Value / 100);
				_tbHumiditySurveyQ.ReadValue(AirQQuantity.IdValue, false, q => rib.SetHumiditySurveyQ(q.Value));
				_tbEvaporationFactorE.ReadValue(RibEvaporationFactorEQuantity.IdValue, false, speed => rib.SetEvaporationFactorE(speed.Value));
				if (_cbRecalculateAirT.IsChecked.HasValue) rib.SetRecalculateAirTAfterEvaporation(_cbRecalculateAirT.IsChecked == true);
			}
			// No scene command is returned; the changes are made by the setters called above.
			return null;
		}

		public bool PanelIsVisible { get; set; }
		public bool IsResizable { get { return false; } }

		private void CbMoistureExchangeTypeChanged(object sender, SelectionChangedEventArgs e)
		{
			// Index 0 (no exchange) and -1 (mixed) both hide the calculation-type row, and any
			// later item shows it.
			if (_cbMoistureExchangeType.SelectedIndex > 0)
			{
				_cbMoistureCalculationType.Visibility = System.Windows.Visibility.Visible;
				_tMoistureCalculationType.Visibility = System.Windows.Visibility.Visible;
			}
			else
			{
				_cbMoistureCalculationType.Visibility = System.Windows.Visibility.Collapsed;
				_tMoistureCalculationType.Visibility = System.Windows.Visibility.Collapsed;
			}
			CbMoistureCalculationTypeChanged(this, null);
		}

		private void CbMoistureCalculationTypeChanged(object sender, SelectionChangedEventArgs e)
		{
			// Everything starts collapsed, and only the branch below re-shows controls. Any other
			// combination, including mixed values, leaves the whole block hidden.
			_gEvaporationProjectParams.Visibility = System.Windows.Visibility.Collapsed;
			_gActualEvaporationParams.Visibility = System.Windows.Visibility.Collapsed;
			_tbEvaporationSurfaceAreaFactor.Visibility = System.Windows.Visibility.Collapsed;
			_tEvaporationSurfaceAreaFactor.Visibility = System.Windows.Visibility.Collapsed;
			_cbRecalculateAirT.Visibility = System.Windows.Visibility.Collapsed;
			_tRecalculateAirT.Visibility = System.Windows.Visibility.Collapsed;
			_tbHumiditySurveyQ.Visibility = System.Windows.Visibility.Collapsed;
			_tHumiditySurveyQ.Visibility = System.Windows.Visibility.Collapsed;
			// Exchange index 1 is water evaporation. Survey (0) and design (1) show the same
			// shared inputs and differ only in which parameter group is visible.
			if (_cbMoistureExchangeType.SelectedIndex == 1)
			{
				// Испарение
				if (_cbMoistureCalculationType.SelectedIndex == 0)
				{
					_gActualEvaporationParams.Visibility = System.Windows.Visibility.Visible;
					_tbEvaporationSurfaceAreaFactor.Visibility = System.Windows.Visibility.Visible;
					_tEvaporationSurfaceAreaFactor.Visibility = System.Windows.Visibility.Visible;
					_cbRecalculateAirT.Visibility = System.Windows.Visibility.Visible;
					_tRecalculateAirT.Visibility = System.Windows.Visibility.Visible;
					_tbHumiditySurveyQ.Visibility = System.Windows.Visibility.Visible;
					_tHumiditySurveyQ.Visibility = System.Windows.Visibility.Visible;
				}
				else if (_cbMoistureCalculationType.SelectedIndex == 1)
				{
					// По проекту
					_gEvaporationProjectParams.Visibility = System.Windows.Visibility.Visible;
					_tbEvaporationSurfaceAreaFactor.Visibility = System.Windows.Visibility.Visible;
					_tEvaporationSurfaceAreaFactor.Visibility = System.Windows.Visibility.Visible;
					_cbRecalculateAirT.Visibility = System.Windows.Visibility.Visible;
					_tRecalculateAirT.Visibility = System.Windows.Visibility.Visible;
					_tbHumiditySurveyQ.Visibility = System.Windows.Visibility.Visible;
					_tHumiditySurveyQ.Visibility = System.Windows.Visibility.Visible;
				}
			}
		}
	}
}
