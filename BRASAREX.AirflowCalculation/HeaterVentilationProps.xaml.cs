/*
 * Provides a WPF property panel for rib items flagged as heaters in the current scene selection,
 * where the user edits how aerodynamic resistance is specified for each ventilation mode. Init
 * reads every property across the selection through PropertyValue, which shows a shared value or a
 * blank default when the items differ. Edits flow back through Save and SetPropertyValue. When the
 * scene's default vent mode is current, reads compare and writes apply across all user vent modes;
 * otherwise only the chosen mode is used. A companion class supplies the English and Russian
 * labels for the panel's text ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	/// <summary>
	/// Interaction logic for HeaterVentilationProps.xaml
	/// </summary>
	internal partial class HeaterVentilationProps : UserControl, IVisualObjectPropertiesSection
	{
		#region Constructors

		public HeaterVentilationProps()
		{
			InitializeComponent();
		}

		#region Handling of shell events

		public void RegisterEventHandlers()
		{

			// While no items are being edited, every event is ignored. Pending edits are saved
			// before an airflow or deviation calculation starts so the calculation sees them, and
			// values are re-read after it completes so the panel shows the results.
			IoC.Shell.OnShellEvent += (o, e) =>
			{
				if (!_editedRibItems.Any())
					return;

				 if (e.EventId == FanProps.AirflowCalculationStartedEventId || e.EventId == FanProps.DeviationCalculationStartedEventId)
				 {
					 Save();
				 }

				if (e.EventId == FanProps.AirflowCalculationCompletedEventId || e.EventId == FanProps.DeviationCalculationCompletedEventId)
				{
					Init(_editedRibItems.First());
				}

				if (e.EventId == VentModeSelectorVM.VentModeChangeEventId)
				{
					// Assigning through the property setter saves edits under the old mode before
					// reloading for the new one.
					CurrentVentModeId = _ventModeSelector.CurrentVentModeId;
				}
			};
		}

		#endregion

		#endregion

		#region IVisualObjectPropertiesSection implementation

		public Guid Id { get { return new Guid("ea967fac-6fc2-460f-9a0b-8d8ef8c1604f"); } }

		public double OrderIndex { get { return 1; } }

		public string DisplayName { get { return IoC.LanguageIsEnglish ? "Aerodynamic resistance" : "Аэродинамическое сопротивление"; } }

		public Guid TabId { get { return new Guid("6e2a6a6d-7c1b-4329-916a-a7ccd3cfaf98"); } }

		public string TabDisplayName { get { return IoC.Language.Text(CommonUITextModule.VentilationId); } }

		public double TabOrderIndex { get { return 2; } }

		public FrameworkElement UI { get { return this; } }

		public bool IsApplicable(IVisualObject visualObject)
		{
			// Only rib items whose template enables the heater property qualify; a non-rib object
			// or a null template gives false.
			return (visualObject as IRibItem)?.Template?.HasPropertyEnabled(RibItemTemplateBase.IsHeaterProperty) == true;
		}

		private IEnumerable<IRibItem> SelectedRibItems
		{
			// Recomputed from the live scene selection on every read.
			get { return IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>(); }
		}

		#region Initialization

		public void Initialize(IVisualObject visualObject)
		{
			// Starts each new selection in the default-mode view, where values are read and
			// written across all user vent modes.
			_currentVentModeId = IoC.Scene.DefaultVentMode;
			Init(visualObject);
		}

		private void Init(IVisualObject visualObject)
		{
			// The edited list is rebuilt from the scene selection, not from visualObject; the
			// argument only decides whether the mode selector is repopulated.
			_editedRibItems.Clear();

			_editedRibItems.AddRange(SelectedRibItems);

			if (!_editedRibItems.Any())
				return;

			// While this flag is set, UpdateSettings returns early, so control-change events
			// raised by the assignments below do not write half-loaded values back through Save.
			_isLoaded = true;

			// Must be loaded before any PropertyValue call, which relies on the mode list.
			_ventModes = VentModeService.Default.VentModes.OfType<UserVentMode>().ToList();

			_cbResistanceType.SelectedValue = PropertyValue(
				(ribItem, mode) => HeaterProperties.HeaterRCalculationType(ribItem, mode),
				(value1, value2) => value1 == value2,
				default(AirRCalculationTypes?));

			// Called directly so the parameter groups match the loaded type; its UpdateSettings
			// call does nothing here because loading is still flagged.
			OnResistanceTypeChanged(this,null);

			// Values within 0.1 of each other count as equal; for example, 10.02 and 10.08 show as
			// one value. Because equality requires both values to be present, a missing value
			// anywhere makes the field blank.
			var q = PropertyValue(
				(ribItem, mode) => HeaterProperties.HeaterVentSurveyQ(ribItem, mode),
				(value1, value2) => value1.HasValue && value2.HasValue && Math.Abs(value1.Value - value2.Value) < 0.1,
				default(double?));

			UIControlHelpers.ConfigureByValue(_tbQ, AirQQuantity.IdValue, q);

			var resistence = PropertyValue(
				(ribItem, mode) => HeaterProperties.HeaterAirPDelta(ribItem, mode),
				(value1, value2) => value1.HasValue && value2.HasValue && Math.Abs(value1.Value - value2.Value) < 0.01,
				default(double?));

			UIControlHelpers.ConfigureByValue(_tbDeltaP, AirPressureQuantity.IdValue, resistence);

			var resistanceValue = PropertyValue(
				(ribItem, mode) => HeaterProperties.HeaterUserDefinedR(ribItem, mode),
				(value1, value2) => value1.HasValue && value2.HasValue && Math.Abs(value1.Value - value2.Value) < 0.00001,
				default(double?));

			UIControlHelpers.ConfigureByValue(_tbResistance, AirResistanceQuantity.IdValue, resistanceValue);

			double? calculatedDeltaP = PropertyValue(
				(ribItem, mode) => HeaterProperties.TgdHeaterAirPDelta(ribItem, mode),
				(value1, value2) => value1.HasValue && value2.HasValue && Math.Abs(value1.Value - value2.Value) < 0.001,
				default(double?));

			UIControlHelpers.ConfigureByValue(_tbCalculatedDeltaP, AirPressureQuantity.IdValue, calculatedDeltaP);

			_isLoaded = false;

			// Runs after the flag is cleared; it only reads values and refreshes a label.
			DisplayCalculatedResistance();
			if (visualObject != null)
				_ventModeSelector.PopulateVentModes();
		}

		private void DisplayCalculatedResistance()
		{
			var resistanceUnits = IoC.UnitStr(AirResistanceQuantity.IdValue);

			// With several items selected, no single calculated R is shown.
			if (_editedRibItems.Count > 1)
			{
				_tCalculatedResistance.Text = "R = <...> " + resistanceUnits;
			}
			else
			{
				// Even for one item, the default-mode view compares R across every user mode, so a
				// mode-dependent R shows as "<...>".
				var resistance = PropertyValue((ribItem, mode) => HeaterProperties.CalculateHeaterR(ribItem, mode),
					(value1, value2) => value1.HasValue && value2.HasValue && Math.Abs(value1.Value - value2.Value) < 0.00001, default(double?));

				_tCalculatedResistance.Text = resistance == null ? "R = <...> " + resistanceUnits:
					"R = " + IoC.UnitDisplayValueStr(AirResistanceQuantity.IdValue, resistance, true, false) + " " + resistanceUnits;
			}
		}

		#endregion

		#region Saving

		public ISceneCommand Save()
		{
			// Does nothing while the panel is hidden; it returns null in every case, so no scene
			// command is produced.
			if (!PanelIsVisible)
				return null;

			foreach (var bulkhead in _editedRibItems)
			{
				// A null selection, which occurs when the selected items had mixed types, leaves
				// each item's type unchanged.
				if (_cbResistanceType.SelectedValue != null)
				{
					SetPropertyValue(bulkhead, (ribItem, mode, value) => HeaterProperties.SetHeaterRCalculationType(ribItem, value, mode), (AirRCalculationTypes)_cbResistanceType.SelectedValue);
				}

				// The value stays null unless ReadValue invokes the callback; a null value skips
				// the write, so a field that was blank because of mixed values keeps each item's
				// own value.
				double? ventSurveyQ = null;
				UIControlHelpers.ReadValue(_tbQ, AirQQuantity.IdValue, false, q => ventSurveyQ = q.Value);
				if (ventSurveyQ != null)
				{
					SetPropertyValue(bulkhead, (ribItem, mode, value) => HeaterProperties.SetHeaterVentSurveyQ(ribItem, value.Value, mode), ventSurveyQ);
				}

				double? airPDelta = null;
				UIControlHelpers.ReadValue(_tbDeltaP, AirPressureQuantity.IdValue, false, pDelta => airPDelta = pDelta.Value);
				if (airPDelta != null)
				{
					SetPropertyValue(bulkhead, (ribItem, mode, value) => HeaterProperties.SetHeaterAirPDelta(ribItem, value.Value, mode), airPDelta);
				}

				double? userDefinedR = null;
				UIControlHelpers.ReadValue(_tbResistance, AirResistanceQuantity.IdValue, false, resistance => userDefinedR = resistance.Value);
				if (userDefinedR != null)
				{
					SetPropertyValue(bulkhead, (ribItem, mode, value) => HeaterProperties.SetHeaterUserDefinedR(ribItem, value.Value, mode), userDefinedR);
				}

				(bulkhead.Rib as IVisualObject)?.Render(false);
			}
			
			return null;
		}

		#endregion

		#region Event handlers

		private void OnSettingsChanged(object sender, EventArgs e)
		{
			UpdateSettings();
		}

		/// <summary>
		/// Both groups are collapsed first. The user-defined group is shown for UserDefined, the
		/// other group for any other type, and neither when no type is selected.
		/// </summary>
		private void OnResistanceTypeChanged(object sender, SelectionChangedEventArgs e)
		{
			UpdateSettings();
			_gVdsParams.Visibility = Visibility.Collapsed;
			_gUserDefinedParams.Visibility = Visibility.Collapsed;

			switch ((AirRCalculationTypes?)_cbResistanceType.SelectedValue)
			{
				case null:
					break;
				case AirRCalculationTypes.UserDefined:
					_gUserDefinedParams.Visibility = Visibility.Visible;
					break;
				default:
					_gVdsParams.Visibility = Visibility.Visible;
					break;
			}
		}

		#endregion

		/// <summary>
		/// Обновляет свойства отобранных обваловок
		/// </summary>
		private void UpdateSettings()
		{
			// Skipped while Init is filling the controls, to avoid saving partly loaded values.
			if (_isLoaded)
				return;

			Save();

			DisplayCalculatedResistance();
		}

		public bool PanelIsVisible { get; set; }

		public bool IsResizable => false;

		#endregion

		#region Multi-selection

		private readonly List<IRibItem> _editedRibItems = new List<IRibItem>();

		/// <summary>
		/// Requires a non-empty edited list, because First is taken without a check. In the
		/// default-mode view with user modes A and B, the first item's value in A is returned only
		/// if every item matches it in both A and B. For example, a single item with 5 in A and 6
		/// in B still yields defaultValue. Otherwise, items are compared in the current mode only.
		/// </summary>
		private T PropertyValue<T>(Func<IRibItem, Guid, T> propertyValue, Func<T, T, bool> equality, T defaultValue)
		{
			var bulkhead = _editedRibItems.First();

			// The fallback cannot be reached in the branch below, which requires at least one user
			// mode.
			var defaultVentMode = _ventModes.FirstOrDefault()?.Id ?? IoC.Scene.DefaultVentMode;

			if (IsDefaultVentMode && _ventModes.Any())
			{
				// Если обработка выполняется по всем режимам,
				// то возвращаемым значением считаем значение по умолчанию, 
				// если значения в обваловке начального индекса и любой другой обваловки для всех режимов вентиляции отличаются
				var firstValue = propertyValue(bulkhead, defaultVentMode);
				return _editedRibItems.Any(editedBulkhead => 
					_ventModes.Select(ventMode => propertyValue(editedBulkhead, ventMode.Id)).Any(value => !equality(value, firstValue)))
					? defaultValue
					: firstValue;
			}

			var idxValue = propertyValue(bulkhead, CurrentVentModeId);

			return _editedRibItems.All(editedBulkhead => equality(propertyValue(editedBulkhead, CurrentVentModeId), idxValue))
				? idxValue
				: defaultValue;
		}

		private void SetPropertyValue<T>(IRibItem bulkhead, Action<IRibItem, Guid, T> setAction, T value)
		{
			// In the default-mode view, the value is copied into every user mode. With no user
			// modes, it is written only to the current mode, which is then the scene default.
			if (IsDefaultVentMode && _ventModes.Count > 0)
			{
				// Если устанавливается свойство по всем режимам вентиляции - устанавливаем свойство в обваловке для всех режимов вентиляции
				foreach (var ventMode in _ventModes)
					setAction(bulkhead, ventMode.Id, value);
				return;
			}

			setAction(bulkhead, CurrentVentModeId, value);
		}

		#endregion

		#region Режимы вентиляции

		/// <summary>
		/// Выбранный режим вентиляции
		/// </summary>
		public Guid CurrentVentModeId
		{
			get { return _currentVentModeId; }
			set
			{
				// Reassigning the same mode does not trigger a save or reload.
				if (_currentVentModeId == value) 
					return;
				// Edits are saved under the old mode before the id changes; reversing these steps
				// would write them into the new mode.
				Save();
				_currentVentModeId = value;
				// A null argument reloads values without repopulating the mode selector, which
				// raised this change.
				Init(null);
			}
		}

		/// <summary>
		/// Если выбран режим вентиляции по умолчанию - то обработка выведения параметров осуществляется по всем режимам вентиляции
		/// </summary>
		private bool IsDefaultVentMode => CurrentVentModeId == IoC.Scene.DefaultVentMode;

		/// <summary>
		/// Filled in Init from the service's user-defined modes only.
		/// </summary>
		private List<UserVentMode> _ventModes = new List<UserVentMode>();
		/// <summary>
		/// Initialized when the panel is constructed, so the scene must be available at that point.
		/// </summary>
		private Guid _currentVentModeId = IoC.Scene.DefaultVentMode;
		/// <summary>
		/// Set only during the control-filling part of Init.
		/// </summary>
		private bool _isLoaded;

		#endregion
	}

	/// <summary>
	/// Maps each text id listed in TextIds to an English or Russian label; an unknown id yields an
	/// empty string.
	/// </summary>
	internal class HeaterVentilationPropsText : IUITextModule
	{
		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return DefinedId;
				yield return BySurveyId;
				yield return ByHandId;
				yield return QId;
				yield return PressureDropId;
				yield return UserDefinedResistanceId;
				yield return CalculatedPressureDropId;
			}
		}

		public string Text(Guid textId, Guid languageId)
		{
			// Any language other than English receives the Russian text.
			var isEnglish = languageId == EnglishUILanguage.IdValue;

			if (textId == DefinedId)
			{
				return isEnglish ? "Defined:" : "Задается:";
			}

			if (textId == BySurveyId)
			{
				return isEnglish ? "By survey" : "Воздушной съемкой";
			}

			if (textId == ByHandId)
			{
				return isEnglish ? "Manually" : "Вручную";
			}

			if (textId == QId)
			{
				return isEnglish ? "Quantity:" : "Расход:";
			}

			if (textId == PressureDropId)
			{
				return isEnglish ? "Pressure drop:" : "Падение P:";
			}

			if (textId == UserDefinedResistanceId)
			{
				return isEnglish ? "Resistance:" : "R:";
			}

			if (textId == CalculatedPressureDropId)
			{
				return isEnglish ? "Pressure drop:" : "ΔP:";
			}

			return "";
		}

		#region Text ids

		public static readonly Guid DefinedId = new Guid("ee12d00f-5766-4f96-8367-99ff6fa7a375");
		public static readonly Guid BySurveyId = new Guid("38a34b11-de2b-4593-aeaa-e94268764b59");
		public static readonly Guid ByHandId = new Guid("99dbbfd4-888b-4d52-9488-f6880e6ff68c");
		public static readonly Guid QId = new Guid("ae98a4e3-c700-4953-831d-26869c23b9a6");
		public static readonly Guid PressureDropId = new Guid("7e50d066-5aac-490a-9fd9-ff2236c536c8");
		public static readonly Guid UserDefinedResistanceId = new Guid("5d4bfbd0-e3e0-46a9-bc77-d1ed9acb58fa");
		public static readonly Guid CalculatedPressureDropId = new Guid("3e9d2d37-7655-4fda-91b1-2a6cf3eda7d8");

		#endregion	
	}
}
