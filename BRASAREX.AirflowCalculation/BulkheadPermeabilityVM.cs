/*
 * Wraps a BulkheadAirPermeability object for a view. Reading AirPermeability converts the stored
 * internal value into display units. Writing converts back, stores the result on the wrapped
 * object, passes it to BulkheadPermeabilityService.Default and raises a change notification. The
 * icon and display name come from the first IRibItemTemplateService template whose Code equals the
 * object's BulkheadItemCode. SetAirPermeabilityCommand takes a value from the dictionary form and,
 * if one comes back, assigns it through the same setter.
 */
using System;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX.AirflowCalculation
{
	/// <summary>
	/// ViewModel для установки воздухопроницаемости перемычек
	/// </summary>
	internal class BulkheadPermeabilityVM: ViewModelBase
	{
		public static readonly Guid BulkheadAirPermeabilityDictionaryId = new Guid("aaa7e077-3da1-4ced-9419-5fc410208d2d"); 

		#region BulkheadAirPermeability

		private readonly BulkheadAirPermeability _permeability;

		public BulkheadPermeabilityVM(BulkheadAirPermeability permeability)
		{
			if (permeability == null)
				throw new ArgumentNullException("permeability");
			_permeability = permeability;
		}

		/// <summary>
		/// Воздухопроницаемость перемычек
		/// </summary>
		public double AirPermeability
		{
			get { return IoC.UnitDisplayValue(BulkheadAirPermeabilityQuantity.IdValue, _permeability.AirPermeability, true).Value; }

			set
			{
				// The incoming value is in display units, and converting it here mirrors the
				// getter's conversion, so the wrapped object always holds internal units.
				value = IoC.UnitInternalValue(BulkheadAirPermeabilityQuantity.IdValue, value, true).Value;

				_permeability.AirPermeability = value;
				// Every assignment, including one made by the command, is passed on to the service
				// at once.
				BulkheadPermeabilityService.Default.SetAirPermeability(_permeability);
				RaisePropertyChanged("AirPermeability");
			}
		}

		/// <summary>
		/// Единица измерения воздухопроницаемости перемычек
		/// </summary>
		public string AirPermeabilityUnit
		{
			get { return IoC.UnitStr(BulkheadAirPermeabilityQuantity.IdValue); }
		}

		/// <summary>
		/// Путь к иконке перемычек
		/// </summary>
		public ImageSource IconPath
		{
			get
			{
				// The template lookup runs on each read. With no matching Code the icon is null,
				// and DisplayName below gives an empty string.
				var template = IoC.Default.Get<IRibItemTemplateService>().Templates.FirstOrDefault(t => t.Code == _permeability.BulkheadItemCode);
				return template == null ? null : template.IconSource;
			}
		}

		public string DisplayName
		{
			get
			{
				var template = IoC.Default.Get<IRibItemTemplateService>().Templates.FirstOrDefault(t => t.Code == _permeability.BulkheadItemCode);
				return template == null ? string.Empty : template.DisplayName;
			}
		}

		/// <summary>
		/// Значение воздухопроницаемости перемычек из справочника
		/// </summary>
		public static double? AirPermeabilityFromDictionary()
		{
			return
				ElementDictionaryForm.DoubleValue(
					IoC.LanguageIsEnglish ? "Air Permeability" : "Воздухопроницаемость перемычек",
					BulkheadAirPermeabilityDictionaryId,
					ModuleInfoBase.ModuleLicenseKey(AirflowViewerModule.IdValue),
					new QuantityDictionaryElementFormatter(BulkheadAirPermeabilityQuantity.IdValue));
		}

		#endregion

		#region SetAirPermeabilityCommand

		private RelayCommand _setAirPermeabilityCommand;
		public ICommand SetAirPermeabilityCommand
		{
			get { return _setAirPermeabilityCommand ?? (_setAirPermeabilityCommand = new RelayCommand(args => SetAirPermeability())); }
		}

		private void SetAirPermeability()
		{
			double? airResistance = AirPermeabilityFromDictionary();
			// A null result leaves the value untouched. Otherwise the internal value is turned
			// into display units because the AirPermeability setter converts it back.
			if (airResistance != null)
				AirPermeability = IoC.UnitDisplayValue(BulkheadAirPermeabilityQuantity.IdValue, airResistance.Value, true).Value;
		}

		#endregion
	}
}
