using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System.Xml.Serialization;

namespace BRASAREX.AirflowCalculation
{
	partial class RibAirResistanceProps: IVisualObjectPropertiesSection
	{
		readonly List<IRib> _editedRibs = new List<IRib>();

		#region Construction

		public RibAirResistanceProps()
		{
			InitializeComponent();

			// Доп. валидация для попечёрного сечения и периметра выработки
			_tbPerimeter.AddValidationRule(
				perimeter =>
				{
					var p = IoC.UnitInternalValue(RibPerimeterQuantity.IdValue, perimeter, true);

					if (p <= 0)
					{
						var t = IoC.LanguageIsEnglish
							        ? "The cross-section's perimeter must be a positive value."
							        : "Периметр не может принимать отрицательные значения или быть равным нулю";
						// CheckResult(true, ...) signals a failed check; (false, "") below means
						// the value is accepted.
						return new CheckResult(true, t);
					}

					// Проверка на слишком маленький периметр при заданной площади
					_tbCrossSectionArea.ReadSelectedValueFromText();
					var s = IoC.UnitInternalValue(RibCrossAreaQuantity.IdValue, _tbCrossSectionArea.SelectedValue, true);
					// With no area entered, only the positivity check applies.
					if (s != null)
					{
						// Минимальный периметр для заданной площади при расчёте через отношение 
						// периметра к площади
						var minP = Math.Sqrt(s.Value) * CrossSectionType.MinPerimeterToAreaRatio;
						// Округляем до наименьшего числа с одной цифрой после запятой
						// Дело в том, что округлённый до разряда сотых периметр 3.0742, может давать ошибку
						// при округлении минимального периметра 3.07, так как он будет равным 3.0699999999...
						var rMinP = (int)(10 * minP) / 10.0;

						// Only a perimeter below the truncated minimum is rejected; values between
						// the truncated and exact minimum pass.
						if (p < rMinP)
						{
							var t = IoC.LanguageIsEnglish
								        ? "The perimeter value is too small for the specified cross-sectional area."
								        : "Периметр не может принимать указанное значение при данной площади";
							return new CheckResult(true, t);
						}
					}

					return new CheckResult(false, "");
				});
		}

		#endregion

		public void RegisterEventHandlers()
		{
			var shell = IoC.Shell;
			if (shell == null)
			{
				return;
			}

			shell.OnShellEvent +=
				(o, e) =>
				{
					// Edits are saved before a calculation starts and the panel is refilled from
					// the results when it ends, for both airflow and deviation runs.
					if (e.EventId == FanProps.AirflowCalculationStartedEventId && _editedRibs.Count > 0)
					{
						Save();
					}

					if (e.EventId == FanProps.AirflowCalculationCompletedEventId && _editedRibs.Count > 0)
					{
						Initialize(_editedRibs.First());
					}

					if (e.EventId == FanProps.DeviationCalculationStartedEventId && _editedRibs.Count > 0)
					{
						Save();
					}

					if (e.EventId == FanProps.DeviationCalculationCompletedEventId && _editedRibs.Count > 0)
					{
						Initialize(_editedRibs.First());
					}
				};
		}

		#region IPropertySection Members

		public Guid Id
		{
			get { return new Guid("43d2fcb0-f500-49cf-815a-2bd97201d713"); }
		}


		public double OrderIndex
		{
			get { return 1; }
		}


		public string DisplayName
		{
			get
			{
				return IoC.LanguageIsEnglish
					       ? "Aerodynamic Resistance"
					       : "Аэродинамическое сопротивление";
			}
		}


		public Guid TabId
		{
			get { return new Guid("dda4e39b-ecc0-4a1c-b3c5-8d863e0eb613"); }
		}


		public string TabDisplayName
		{
			get { return IoC.Language.Text(CommonUITextModule.VentilationId); }
		}


		public double TabOrderIndex
		{
			get { return 2; }
		}


		public FrameworkElement UI
		{
			get { return this; }
		}

		public bool IsApplicable(IVisualObject visualObject)
		{
			// Only airways get this panel.
			var rib = visualObject as IRib;
			if (rib == null)
			{
				return false;
			}

			// Если ребро является противоположным для ребра с выделенным узлом, 
			// то не отображаем панель.
			return !rib.HasInnerNodeSelected;
		}

		#endregion

		#region Selected ribs

		/// <summary>
		///   Коллекция выделенных на сцене выработок
		/// </summary>
		IEnumerable<IRib> SelectedRibs => IoC.Scene.SelectedObjects.Where(o => o is IRib).OfType<IRib>();

		#endregion

		#region Initialization

		/// <summary>
		/// Заполняет данной ребра заголовок и поля на закладке
		/// </summary>
		/// <param name="visualObject">
		/// Ребро L-схемы
		/// </param>
		public void Initialize(IVisualObject visualObject)
		{
			// The edited set is rebuilt from the scene selection, not from visualObject, so every
			// selected airway is edited together.
			_editedRibs.Clear();
			_editedRibs.AddRange(SelectedRibs);

			// With no airways selected all fields keep their previous content; the Display methods
			// below call First() and need at least one airway.
			if (!_editedRibs.Any())
			{
				return;
			}

			var firstRib = _editedRibs.First();

			// The order matters: the cross-section list must be filled before DisplayRibPerimeter
			// reads its selection, and the surface list before DisplayAlpha.
			DisplayCalculatedParameters();
			DisplayRibType();
			DisplayCrossSectionType();
			DisplayRibPerimeter();
			DisplayRibLength();
			DisplayAirResistanceCalculationType();
			DisplaySurfaceType();
			DisplayAlpha();
			DisplayAirPDelta();

			// A checkbox shows null (indeterminate) when the selected airways disagree; Save then
			// leaves that flag untouched on every airway.
			if (_editedRibs.All(r => r.LengthIsUserDefined == firstRib.LengthIsUserDefined))
			{
				_cbLengthIsSetManually.IsChecked = firstRib.LengthIsUserDefined;
			}
			else
			{
				_cbLengthIsSetManually.IsChecked = null;
			}

			_tbCrossSectionArea.Configure(RibCrossAreaQuantity.IdValue,
			                              _editedRibs.Cast<IVisualObject>(),
			                              rib => ((IRib) rib).CrossSectionArea(),
			                              0.01);

			if (_editedRibs.All(r => r.CrossSectionAreaIsUserDefined() == firstRib.CrossSectionAreaIsUserDefined()))
			{
				_cbAreaIsSetManually.IsChecked = firstRib.CrossSectionAreaIsUserDefined();
			}
			else
			{
				_cbAreaIsSetManually.IsChecked = null;
			}

			_tbMaxAirVelocity.Configure(AirVelocityQuantity.IdValue,
			                            _editedRibs.Cast<IVisualObject>(),
			                            rib => ((IRib) rib).MaxAirVelocity(),
			                            0.1);

			var maxAirVelocityIsUserDefined = firstRib.MaxAirVelocityIsUserDefined();
			if (_editedRibs.All(r => r.MaxAirVelocityIsUserDefined() == maxAirVelocityIsUserDefined))
			{
				_cbMaxAirVelocityIsSetManually.IsChecked = maxAirVelocityIsUserDefined;
			}
			else
			{
				_cbMaxAirVelocityIsSetManually.IsChecked = null;
			}

			_tbResistance.Configure(AirResistanceQuantity.IdValue,
			                        _editedRibs.Cast<IVisualObject>(),
			                        rib => ((IRib) rib).UserDefinedR(),
			                        0.0001);

			_tbMeasuredQ.Configure(AirQQuantity.IdValue,
			                       _editedRibs.Cast<IVisualObject>(),
			                       rib => ((IRib) rib).VentSurveyQ(),
			                       0.01);
		}


		/// <summary>
		///   Отображает выходные значения расчета на панели
		/// </summary>
		void DisplayCalculatedParameters()
		{
			// Calculated results are per airway, so with several airways they are blanked instead
			// of showing one airway's values.
			if (_editedRibs.Count > 1)
			{
				_tbCalculatedQ.SetSelectedValue(null);
				_tbCalculatedResistance.SetSelectedValue(null);
				_tbCalculatedDeltaP.SetSelectedValue(null);
				_tbCalculatedAirVelocity.SetSelectedValue(null);
				_tbPowerInput.SetSelectedValue(null);
				return;
			}

			var rib = _editedRibs.First();

			UIControlHelpers.Configure(_tbCalculatedResistance,
			                           AirResistanceQuantity.IdValue,
			                           RibProperties.CalculateFullR(rib));
			// The calculated airflow is shown unsigned; its sign depends on the airway direction.
			UIControlHelpers.Configure(_tbCalculatedQ, AirQQuantity.IdValue, Math.Abs(RibProperties.TgdQ(rib)));
			UIControlHelpers.Configure(_tbCalculatedAirVelocity, AirVelocityQuantity.IdValue,
			                           RibProperties.TgdAirVelocity(rib));
			UIControlHelpers.Configure(_tbCalculatedDeltaP, AirPressureQuantity.IdValue, RibProperties.TgdAirPDelta(rib));
			UIControlHelpers.Configure(_tbPowerInput, RibEnergyInputQuantity.IdValue,
			                           RibProperties.CalculatePowerInput(rib));
		}


		/// <summary>
		/// Настраивает поле задания типа выработки
		/// </summary>
		void DisplayRibType()
		{
			// Сбрасываем содержимое списка до состояния по умолчанию
			_cbRibType.Items.Clear();

			var ht1 = (IoC.Language != null && IoC.LanguageIsEnglish) ? "User-defined" : "Пользовательская";
			_cbRibType.Items.Add(new ComboBoxItem { Content = ht1 });

			var firstRib = _editedRibs.First();

			// Если для всех выработок установлен одинаковый тип выработки, выбираем его, иначе - не выбираем ничего.
			Guid? selectedId = null;
			// The list starts with "User-defined" at index 0 and its tag is null; index 0 is
			// selected only when all airways agree on having no type, and nothing is selected when
			// they differ.
			if (_editedRibs.All(
				r => RibProperties.RibTypeId(r) == RibProperties.RibTypeId(firstRib)))
			{
				selectedId = RibProperties.RibTypeId(firstRib);
				if (selectedId == null)
				{
					_cbRibType.SelectedIndex = 0;
				}
			}

			foreach (var radType in RibTypeService.Default.RibTypes.OrderBy(t => t.Name))
			{
				var i = new ComboBoxItem { Content = radType.Name, Tag = radType };
				_cbRibType.Items.Add(i);
				if (selectedId == radType.Id)
				{
					_cbRibType.SelectedItem = i;
				}
			}
		}


		/// <summary>
		/// Настраивает поле задания типа поперечного сечения выработки
		/// </summary>
		void DisplayCrossSectionType()
		{
			// Сбрасываем содержимое списка до состояния по умолчанию
			_cbCrossSectionType.Items.Clear();

			var ht2 = (IoC.Language != null && IoC.LanguageIsEnglish) ? "User-defined" : "Пользовательское";
			_cbCrossSectionType.Items.Add(new ComboBoxItem { Content = ht2 });

			var firstRib = _editedRibs.First();

			// Если для всех выработок установлен одинаковое поперечное сечение, выбираем его, иначе - не выбираем ничего.
			Guid? selectedId = null;
			if (_editedRibs.All(
				r => RibProperties.CrossSectionTypeId(r)
				     == RibProperties.CrossSectionTypeId(firstRib)))
			{
				selectedId = RibProperties.CrossSectionTypeId(firstRib);
				if (selectedId == null)
				{
					_cbCrossSectionType.SelectedIndex = 0;
				}
			}
			else
			{
				// With mixed cross-sections nothing is selected, and the handler is called
				// directly to make the perimeter read-only, since no SelectionChanged fires.
				CbCrossSectionTypeChanged(this, null);
			}

			foreach (var crSectionType in RibTypeService.Default.CrossSectionTypes.OrderBy(t => t.Name))
			{
				var i = new ComboBoxItem {Content = crSectionType.Name, Tag = crSectionType};
				_cbCrossSectionType.Items.Add(i);
				if (selectedId == crSectionType.Id)
				{
					_cbCrossSectionType.SelectedItem = i;
				}
			}
		}

		/// <summary>
		/// Настраивает поле задания периметра поперечного сечения выработки
		/// </summary>
		void DisplayRibPerimeter()
		{
			// The perimeter is loaded from the airways only for "User-defined" sections; a typed
			// section computes it from the area instead.
			if (_cbCrossSectionType.SelectedItem == null || ((ComboBoxItem) _cbCrossSectionType.SelectedItem).Tag != null)
			{
				return;
			}

			var firstRib = _editedRibs.First();
			_tbPerimeter.Configure(RibPerimeterQuantity.IdValue,
			                       _editedRibs.Cast<IRib>(),
			                       rib => rib.UserDefinedPerimeter(),
			                       0.01);
		}

		/// <summary>
		/// Настраивает поле задания длины выработки
		/// </summary>
		void DisplayRibLength()
		{
			var firstRib = _editedRibs.First();
			if (_cbLengthIsSetManually.IsChecked == true)
			{
				_tbLength.Configure(RibLengthQuantity.IdValue, _editedRibs.Cast<IRib>(),
				                    rib => rib.UserDefinedLength, 0.01);
			}
			else if (_cbLengthIsSetManually.IsChecked == false)
			{
				_tbLength.Configure(RibLengthQuantity.IdValue, _editedRibs.Cast<IRib>(),
				                    rib => (rib).SchemaLength(), 0.01);
			}
			else
			{
				// Mixed manual flags leave the length empty because the airways have no common
				// source for it.
				_tbLength.SetSelectedValue(null);
			}

			// Set after the first fill so that later checkbox toggles refill the length field;
			// before that the toggle handler only sets read-only state.
			_updateCalculatedLength = true;
		}


		/// <summary>
		/// Настраивает поле задания типа расчета аэродинамического
		/// сопротивления выработки
		/// </summary>
		void DisplayAirResistanceCalculationType()
		{
			var firstRib = _editedRibs.First();
			if (_editedRibs.All(r => r.RType() == firstRib.RType()))
			{
				// The combo items follow the numeric order of AirRCalculationTypes, so the enum
				// value is used as the index.
				_cbResistanceType.SelectedIndex = (int)firstRib.RType();
			}
			else
			{
				// Index -1 means the airways use different modes; the handler is called directly
				// to hide all mode-specific fields.
				_cbResistanceType.SelectedIndex = -1;
				CbResistanceTypeChanged(this, null);
			}
		}

		/// <summary>
		/// Настраивает поле задания типа поверхности выработки
		/// </summary>
		void DisplaySurfaceType()
		{
			// Сбрасываем содержимое списка до состояния по умолчанию
			_cbSurfaceType.Items.Clear();

			var ht3 = (IoC.Language != null && IoC.LanguageIsEnglish) ? "User-defined" : "Пользовательская";
			_cbSurfaceType.Items.Add(new ComboBoxItem { Content = ht3 });

			var firstRib = _editedRibs.First();

			// Если для всех выработок установлен одинакоый вид поверхности выработки, выбираем его, иначе - не выбираем ничего.
			Guid? selectedId = null;
			if (_editedRibs.All(
				r => RibProperties.SurfaceTypeId(r)
				     == RibProperties.SurfaceTypeId(firstRib)))
			{
				selectedId = RibProperties.SurfaceTypeId(firstRib);
				if (selectedId == null)
				{
					_cbSurfaceType.SelectedIndex = 0;
				}
			}
			else
			{
				CbSurfaceTypeChanged(this, null);
			}

			foreach (var surfaceType in RibTypeService.Default.SurfaceTypes.OrderBy(t => t.Name))
			{
				var i = new ComboBoxItem { Content = surfaceType.Name, Tag = surfaceType };
				_cbSurfaceType.Items.Add(i);
				if (selectedId == surfaceType.Id)
				{
					_cbSurfaceType.SelectedItem = i;
				}
			}
		}

		/// <summary>
		/// Настраивает поле задания коэффициента трения выработки
		/// </summary>
		void DisplayAlpha()
		{
			// Only "User-defined" surfaces read the friction factor from the airways; typed
			// surfaces set it in CbSurfaceTypeChanged.
			if (_cbSurfaceType.SelectedItem == null || ((ComboBoxItem) _cbSurfaceType.SelectedItem).Tag != null)
			{
				return;
			}

			_tbAlpha.Configure(RibFrictionFactorQuantity.IdValue, _editedRibs.Cast<IRib>(),
			                   rib => rib.UserDefinedAlpha(), 1e-06);
		}


		/// <summary>
		/// Настраивает поле депрессии выработки
		/// </summary>
		void DisplayAirPDelta()
		{
			var firstRib = _editedRibs.First();
			if (_editedRibs.All(r => r.DeltaPIsUserDefined() == firstRib.DeltaPIsUserDefined()))
			{
				_cbDeltaPIsUserDefined.IsChecked = firstRib.DeltaPIsUserDefined();
			}
			else
			{
				_cbDeltaPIsUserDefined.IsChecked = null;
			}

			// Called directly because setting IsChecked to the same value raises no event, yet the
			// pressure-drop field still needs filling.
			CbDeltaPIsUserDefinedChanged(this, null);
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Обработка события установки/снятия признака
		/// "Длина выработки задаётся вручную"
		/// </summary>
		void CbRibLengthIsSetManuallyChecked(object sender, RoutedEventArgs e)
		{
			_tbLength.IsReadOnly = _cbLengthIsSetManually.IsChecked != true;

			// Skipped until DisplayRibLength has run once, so setting the checkbox during setup
			// does not fill the length early.
			if (!_updateCalculatedLength)
			{
				return;
			}

			DisplayRibLength();
		}


		/// <summary>  
		/// Действия при выборе нового типа поперечного сечения выработки. В том числе,
		/// отображение периметра выработки, если выбран новый типа сечения выработки  и,
		/// установка значения поля ручной установки длины в false, т.к при смене типа
		/// мы не можем одновременно дать значение площади, периметра и установить ручную
		/// установку длины выработки
		/// </summary>
		void CbCrossSectionTypeChanged(object sender, SelectionChangedEventArgs e)
		{
			// Флаг нужен для того, чтобы не создавать циклические обращения к событию
			// из кода для устаревших классов, иначе произойдет stack overflow
			if (_selectedCrossSection != null)
			{
				return;
			}

			if (_cbCrossSectionType.SelectedItem != null)
			{
				var selectedCrossSectionType = SelectedCrossSection;

				_tbPerimeter.IsReadOnly = selectedCrossSectionType != null;

				var cA = IoC.UnitInternalValue(RibCrossAreaQuantity.IdValue,
				                               _tbCrossSectionArea.SelectedValue, true);

				if (cA != null)
				{
					var ratio = CrossSectionType.MinPerimeterToAreaRatio;
					if (selectedCrossSectionType != null)
					{
						ratio = selectedCrossSectionType.PerimeterToAreaRatio;
					}

					// Example: area 4.0 with ratio 4.0 gives sqrt(4) * 4 = 8.00 for the perimeter,
					// rounded to two decimals away from zero.
					var p = Math.Sqrt(cA.Value) * ratio;
					var rp = Math.Round(p, 2, MidpointRounding.AwayFromZero);
					_tbPerimeter.Configure(RibPerimeterQuantity.IdValue, rp);
				}
				else
				{
					_tbPerimeter.SetSelectedValue(null);
				}

				_selectedCrossSection = (ComboBoxItem) _cbCrossSectionType.SelectedItem;

				// Устанавливаем ложное значение "Задается вручную" переключателя задания площади выработки,
				// при этом всегда (судя по коду) вычисляется периметр выработки по умолчанию, так что при
				// новом задании площади или длины значение периметра будет изменено. Если в списке был выбран
				// тип выработки, то очищаем поле.
				var changeRibType = false;
				// _isSetManually is null unless CbAreaIsSetManuallyChecked is running, so the area
				// checkbox is reset only on a change not triggered from that handler.
				if (_isSetManually == null)
				{
					_cbAreaIsSetManually.IsChecked = false;
					changeRibType = true;
				}

				// Выбор сложного сечения может и не вызывать очистки названия выработки. Например, с трапеции
				// на квадрат.
				if (SelectedRibType != null
				    && SelectedRibType.CrossSectionTypeId != selectedCrossSectionType?.Id)
				{
					_cbRibType.SelectedIndex = 0;
					changeRibType = true;
				}


				// Nothing else changed, so the guard is cleared and no re-selection is needed.
				if (changeRibType == false)
				{
					_selectedCrossSection = null;
					return;
				}

				// The guard is cleared before re-selecting so the item is assigned again while the
				// nested handler call still returns early only if it sees the guard; the item is
				// restored after the airway type and checkbox changes above may have moved it.
				var t = _selectedCrossSection;
				_selectedCrossSection = null;

				_cbCrossSectionType.SelectedItem = t;
			}
			else
			{
				_tbPerimeter.IsReadOnly = true;
			}
		}

        /// <summary>
        ///   "Вспомогательные" свойства-геттеры: возвращают соответствующие типу объекты, если они выбраны
        /// </summary>
        internal SurfaceType SelectedSurface => (_cbSurfaceType.SelectedItem as ComboBoxItem)?.Tag as SurfaceType;


        /// <summary>
        /// Действия при выборе нового типа поверхности выработки. В том числе, отображение коэффициента
        /// шероховатости/трения для выбранной поверхности в этом случае.
        /// </summary>
        void CbSurfaceTypeChanged(object sender, SelectionChangedEventArgs e)
		{
			if (_cbSurfaceType.SelectedItem != null)
			{
				var selectedSurfaceType = SelectedSurface;
				_tbAlpha.IsReadOnly = selectedSurfaceType != null;

				if (selectedSurfaceType == null)
				{
					_tbAlpha.Configure(RibFrictionFactorQuantity.IdValue,
					                   AirOptions.Default.DefaultAlpha);
				}
				else
				{
					_tbAlpha.Configure(RibFrictionFactorQuantity.IdValue,
					                   selectedSurfaceType.Alpha);
				}

				// Выбор другого типа поверхности может и не приводить к изменению типа выработки
				if (SelectedRibType != null
				    && SelectedRibType.SurfaceTypeId != selectedSurfaceType?.Id)
				{
					_cbRibType.SelectedIndex = 0;
				}
			}
			else
			{
				_tbAlpha.IsReadOnly = true;
			}
		}


		/// <summary>
		/// Обработка события выбора нового типа расчета аэродинамического сопротивления выработки
		/// </summary>
		void CbResistanceTypeChanged(object sender, SelectionChangedEventArgs e)
		{
			// All mode-specific rows are hidden first; each mode below shows only its own, and
			// index -1 leaves all hidden.
			_tAlpha.Visibility = _tSurface.Visibility = Visibility.Collapsed;
			_tResistance.Visibility = Visibility.Collapsed;
			_tQ.Visibility = _tDeltaP.Visibility = _ttDeltaP.Visibility = Visibility.Collapsed;
			_tbResistance.Visibility = _tbAlpha.Visibility = Visibility.Collapsed;
			_cbSurfaceType.Visibility = Visibility.Collapsed;
			_tbMeasuredQ.Visibility = Visibility.Collapsed;
			_cbDeltaPIsUserDefined.Visibility = _tbDeltaP.Visibility = Visibility.Collapsed;

			switch (_cbResistanceType.SelectedIndex)
			{
				case (int)AirRCalculationTypes.ByDesign:
					_tSurface.Visibility = _cbSurfaceType.Visibility = Visibility.Visible;
					_tAlpha.Visibility = _tbAlpha.Visibility = Visibility.Visible;
					break;

				case (int)AirRCalculationTypes.UserDefined:
					_tResistance.Visibility = _tbResistance.Visibility = Visibility.Visible;
					break;

				case (int)AirRCalculationTypes.BySurvey:
					_tQ.Visibility = _tbMeasuredQ.Visibility = Visibility.Visible;
					_tDeltaP.Visibility = _cbDeltaPIsUserDefined.Visibility = Visibility.Visible;
					_ttDeltaP.Visibility = _tbDeltaP.Visibility = Visibility.Visible;
					break;
			}
		}

        /// <summary>
        ///   "Вспомогательные" свойства-геттеры: возвращают соответствующие типу объекты, если они выбраны
        /// </summary>
        internal CrossSectionType SelectedCrossSection => (_cbCrossSectionType.SelectedItem as ComboBoxItem)?.Tag as CrossSectionType;

        /// <summary>
        /// Обработка события установки/снятия признака
        /// "Площадь поперечного сечения задается вручную" в детализации выработки.
        /// </summary>
        void CbAreaIsSetManuallyChecked(object sender, RoutedEventArgs e)
		{
			// Установлено ли задание площади как ручное
			var isSetManually = _cbAreaIsSetManually.IsChecked == true;
			// Marks the checkbox change as coming from this handler so the combo handlers it
			// triggers do not reset the checkbox again; cleared to null at the end.
			_isSetManually = isSetManually;

			// With a typed airway and manual area off, the area is the type's value and is locked.
			if (SelectedRibType != null && !isSetManually)
			{
				_tbCrossSectionArea.IsReadOnly = true;
				_tbCrossSectionArea.SetSelectedValue(SelectedRibType.CrossSectionArea);
			}
			else
			{
				_tbCrossSectionArea.IsReadOnly = false;

				_tbCrossSectionArea.Configure(RibCrossAreaQuantity.IdValue,
				                              _editedRibs,
				                              r => r.CrossSectionArea(),
				                              0.01);
			}

			_isSetManually = null;
		}


		/// <summary>
		/// Обработка события установки/снятия и изменения признака
		/// "Максимальная скорость воздуха задается вручную" в детализации выработки.
		/// </summary>
		private void CbMaxAirVelocityIsSetManuallyChecked(object sender, RoutedEventArgs e)
		{
			// Установлено ли задание максимальной скорости воздуха как ручное
			var isSetManually = _cbMaxAirVelocityIsSetManually.IsChecked == true;

			// With a typed airway and manual velocity off, the velocity is the type's value and is
			// locked.
			if (SelectedRibType != null && !isSetManually)
			{
				_tbMaxAirVelocity.IsReadOnly = true;
				_tbMaxAirVelocity.SetSelectedValue(SelectedRibType.MaxAirVelocity);
			}
			else
			{
				_tbMaxAirVelocity.IsReadOnly = false;

				_tbMaxAirVelocity.Configure(AirVelocityQuantity.IdValue,
				                            _editedRibs,
				                            r => r.MaxAirVelocity(),
				                            0.01);
			}
		}

		/// <summary>
		/// Обработка события изменения значения любого поля,
		/// связанного с площадью поперечного сечения выработки:
		/// перевычисление периметра/типа поперечного сечения выработки или площади.
		/// </summary>
		void TbCrossSectionAreaChanged(object sender, EventArgs e)
		{
			if (_tbCrossSectionArea.SelectedValue == null)
			{
				return;
			}

			// Ввиду того, что в одноименное поле вводится значение, уже переведенное
			// в "соответствующие единицы измерения" по кодам вне этого метода,
			// нам нужно здесь провести операцию обратного перевода значения.
			var area = IoC.UnitInternalValue(RibCrossAreaQuantity.IdValue,
			                                 _tbCrossSectionArea.SelectedValue, true).Value;

			if (_cbCrossSectionType.SelectedItem != null)
			{
				var crossSectiontype = SelectedCrossSection;

				if (crossSectiontype != null)
				{
					_tbPerimeter.Configure(RibPerimeterQuantity.IdValue, crossSectiontype.CalculatePerimeter(area));
					// An area the chosen cross-section type cannot have switches the list to
					// "User-defined", keeping the perimeter just computed.
					if (!crossSectiontype.CrossAreaIsValid(area))
					{
						_cbCrossSectionType.SelectedIndex = 0;
					}
				}
			}

			// Если новый периметр в этом поле станет недопустимым для площади - выводим минимально возможный периметр
			// для этой площади.
			var minP = CrossSectionType.CalculatePerimeter(area, CrossSectionType.MinPerimeterToAreaRatio);
			if (_tbPerimeter.SelectedValue != null)
			{
				var p = IoC.UnitInternalValue(RibPerimeterQuantity.IdValue, _tbPerimeter.SelectedValue.Value, true);

				if (p < minP)
				{
					_tbPerimeter.Configure(RibPerimeterQuantity.IdValue, minP);
				}
			}
		}


		/// <summary>
		/// Действия при установке/снятии признака в чекбоксе "Депрессию выработки считать
		/// по фиксированному значению"
		/// </summary>
		void CbDeltaPIsUserDefinedChanged(object sender, RoutedEventArgs e)
		{
			if (_cbDeltaPIsUserDefined.IsChecked != null)
			{
				_tbDeltaP.IsReadOnly = _cbDeltaPIsUserDefined.IsChecked != true;

				var firstRib = _editedRibs.First();

				if (_cbDeltaPIsUserDefined.IsChecked == true)
				{
					_tbDeltaP.Configure(AirPressureQuantity.IdValue, _editedRibs.Cast<IRib>(),
					                    rib => rib.UserDefinedDeltaP(), 0.01);
				}
				else
				{
					// Если выработка одна, показываем депрессию
					if (_editedRibs.Count == 1)
					{
						// With a single airway and no fixed drop, the drop shown is the absolute
						// pressure difference between its end nodes.
						var p = Math.Abs(
							firstRib.FromNode.AirP() - firstRib.ToNode.AirP());

						UIControlHelpers.Configure(_tbDeltaP, AirPressureQuantity.IdValue, p);
					}
					else
					{
						// Несколько выработок - пустое значение
						_tbDeltaP.SetSelectedValue(null);
					}
				}
			}
			else
			{
				_tbDeltaP.IsReadOnly = true;
				_tbDeltaP.SetSelectedValue(null);
			}
		}


		/// <summary>
		/// Выбор типа выработки заполняет остальные поля
		/// </summary>
		internal RibType SelectedRibType => (_cbRibType.SelectedItem as ComboBoxItem)?.Tag as RibType;


		void CbRibTypeChanged(object sender, SelectionChangedEventArgs e)
		{
			var selectedType = SelectedRibType;
			if (selectedType != null)
			{
				// Устанавливаем ложное значение "Задается вручную" переключателя задания площади выработки,
				// при этом всегда (судя по коду) вычисляется периметр выработки по умолчанию, так что при
				// новом задании площади или длины значение периметра будет изменено.
				// Остальные поля будут изменены при выборе значений в списках.
				if (_isSetManually == null)
				{
					_cbAreaIsSetManually.IsChecked = false;
				}

				UIControlHelpers.Configure(_tbMaxAirVelocity, AirVelocityQuantity.IdValue, selectedType.MaxAirVelocity);

				// Selecting the matching section and surface raises their handlers, which refill
				// perimeter and friction factor.
				foreach (ComboBoxItem item in _cbCrossSectionType.Items)
				{
					if (item.Tag is CrossSectionType cst)
					{
						if (cst.Id == selectedType.CrossSectionTypeId)
						{
							_cbCrossSectionType.SelectedItem = item;
							break;
						}
					}
				}

				foreach (ComboBoxItem item in _cbSurfaceType.Items)
				{
					if (item.Tag is SurfaceType st)
					{
						if (st.Id == selectedType.SurfaceTypeId)
						{
							_cbSurfaceType.SelectedItem = item;
							break;
						}
					}
				}
			}

			// Called in all cases, including "User-defined", so the area and velocity fields
			// follow the new type or the airways' own values.
			CbAreaIsSetManuallyChecked(this, null);
			CbMaxAirVelocityIsSetManuallyChecked(this, null);
		}

		#endregion

		#region Data Validation

		public ISceneCommand Save()
		{
			// A hidden panel may show stale values, so nothing is written back.
			if (PanelIsVisible == false)
			{
				return null;
			}

			for (var i = 0; i < _editedRibs.Count; ++i)
			{
				var rib = _editedRibs[i];

				// A null selection means the airways disagree; their own values are kept. The same
				// rule holds for every list and checkbox below.
				if (_cbRibType.SelectedItem != null)
				{
					// Обработка выбора поля "Пользовательский тип выработки": 
					// записываем id выбранного типа в поле отредактированного объекта типа ребра.
					if (((ComboBoxItem) _cbRibType.SelectedItem).Tag != null)
					{
						RibProperties.SetRibTypeId(rib, ((RibType) ((ComboBoxItem) _cbRibType.SelectedItem).Tag).Id);
					}
					else
					{
						RibProperties.SetRibTypeId(rib, null);
					}
				}

				if (_cbCrossSectionType.SelectedItem != null)
				{
					// Обработка выбора поля "Тип поперечного сечения": 
					// записываем id выбранного типа в поле отредактированного объекта сечения выработки.
					if (((ComboBoxItem) _cbCrossSectionType.SelectedItem).Tag != null)
					{
						RibProperties.SetCrossSectionTypeId(rib,
						                                    ((CrossSectionType) ((ComboBoxItem) _cbCrossSectionType
						                                                                        .SelectedItem).Tag).Id);
					}
					else
					{
						RibProperties.SetCrossSectionTypeId(rib, null);
					}
				}

				_tbCrossSectionArea.ReadValue(RibCrossAreaQuantity.IdValue, false,
				                              area => RibProperties.SetCrossSectionArea(rib, (double) area));

				if (_cbAreaIsSetManually.IsChecked != null)
				{
					// Установлено ли задание площади как ручное
					var isSetManually = _cbAreaIsSetManually.IsChecked == true;
					RibProperties.SetCrossSectionAreaIsUserDefined(rib, isSetManually);
				}

				_tbMaxAirVelocity.ReadValue(AirVelocityQuantity.IdValue, true,
				                            airVelocity => RibProperties.SetMaxAirVelocity(rib, airVelocity));

				if (_cbMaxAirVelocityIsSetManually.IsChecked != null)
				{
					// Установлено ли задание максимальной скорости воздуха как ручное
					var isSetManually = _cbMaxAirVelocityIsSetManually.IsChecked == true;
					RibProperties.SetMaxAirVelocityIsUserDefined(rib, isSetManually);
				}

				if (_cbCrossSectionType.SelectedItem != null
				    && ((ComboBoxItem) _cbCrossSectionType.SelectedItem).Tag == null)
				{
					// The perimeter is stored only for "User-defined" sections; typed sections
					// derive it.
					_tbPerimeter.ReadValue(RibPerimeterQuantity.IdValue, false,
					                       perimeter => RibProperties.SetUserDefinedPerimeter(rib, (double) perimeter));
				}

				if (_cbLengthIsSetManually.IsChecked != null)
				{
					// Установлено ли задание длины выработки как ручное
					rib.LengthIsUserDefined = _cbLengthIsSetManually.IsChecked == true;
				}

				if (_cbLengthIsSetManually.IsChecked == true)
				{
					// The text is re-read first so a length typed but not yet committed is saved.
					_tbLength.ReadSelectedValueFromText();

					if (_tbLength.SelectedValue != null)
					{
						_tbLength.ReadValue(RibLengthQuantity.IdValue, false,
						                    length => rib.UserDefinedLength = (double) length);
					}
					else if (!_tbLength.MultiValueModeIsOn)
					{
						// Если поле длины пустое, берём длину выработки по схеме
						rib.UserDefinedLength = rib.SchemaLength();
					}
				}

				// Если был выбран тип сопротивления, то заносим его в ребро
				if (_cbResistanceType.SelectedIndex != -1)
				{
					RibProperties.SetRType(rib, (AirRCalculationTypes) _cbResistanceType.SelectedIndex);
				}

				if (_cbSurfaceType.SelectedItem != null)
				{
					// Обработка выбора поля "Тип поверхности": 
					// записываем id выбранного типа в поле отредактированного объекта поверхности выработки.
					if (((ComboBoxItem)_cbSurfaceType.SelectedItem).Tag != null)
					{
						RibProperties.SetSurfaceTypeId(rib,
															((SurfaceType)((ComboBoxItem)_cbSurfaceType
					.SelectedItem).Tag).Id);
					}
					else
					{
						RibProperties.SetSurfaceTypeId(rib, null);
					}
				}

				if (_cbSurfaceType.SelectedItem != null
				    && ((ComboBoxItem) _cbSurfaceType.SelectedItem).Tag == null)
				{
					_tbAlpha.ReadValue(RibFrictionFactorQuantity.IdValue, false,
					                   factor => RibProperties.SetUserDefinedAlpha(rib, (double) factor));
				}

				// Сопротивление считываем всегда
				_tbResistance.ReadValue(AirResistanceQuantity.IdValue, false,
				                        resistance => RibProperties.SetUserDefinedR(rib, (double) resistance));


				_tbMeasuredQ.ReadValue(AirQQuantity.IdValue, false,
				                       q => RibProperties.SetVentSurveyQ(rib, (double) q));

				if (_cbDeltaPIsUserDefined.IsChecked != null)
				{
					// Установлена ли заданная депрессия вручную
					RibProperties.SetDeltaPIsUserDefined(rib, _cbDeltaPIsUserDefined.IsChecked == true);
				}

				if (_cbDeltaPIsUserDefined.IsChecked == true)
				{
					_tbDeltaP.ReadValue(AirPressureQuantity.IdValue, false,
					                    deltaP => RibProperties.SetUserDefinedDeltaP(rib, (double) deltaP));
				}

				// Both end nodes are re-rendered to show the changed airway.
				rib.FromNode.Render(false);
				rib.ToNode.Render(false);
			}

			return null;
		}

		#endregion

		#region IVisualObjectPropertiesSection Members

		public bool PanelIsVisible { get; set; }

		#endregion

		public bool IsResizable => false;

		#region Fields

		bool _updateCalculatedLength;

		ComboBoxItem _selectedCrossSection;

		/// <summary>
		/// Поле, позволяющее понять, каким образом был вызван
		/// обработчик изменения состояния чекбокса задания/изменения типо сечения выработки:
		/// если не null - при помощи рабочего кода, если null - при помощи кода пользователя.
		/// </summary>
		bool? _isSetManually;

		#endregion

		#region Extra button events

		/// <summary>  
		/// Выбор коэффициента шероховатости из справочника
		/// </summary>
		private void TbAlphaExtraButtonClick(object sender, EventArgs e)
		{
			var alphaSelectorString = ElementDictionaryForm.StringValue(IoC.LanguageIsEnglish ? "Roughness coefficients" : "Коэффициенты шероховатости",
																		 SurfaceTypesFormVM.SurfaceTypeDictionaryId,
																		 ModuleInfoBase.ModuleLicenseKey(AirflowViewerModule.IdValue), true,
																		 new SurfaceTypeAlphaElementFormatter());
			if (string.IsNullOrEmpty(alphaSelectorString))
			{
				return;
			}

			// Текст в поле ввода - проверяем, что обратно прочитается из него
			var surfaceType = new SurfaceType();

			// The chosen entry is written back only if it parses as a SurfaceType; otherwise the
			// field is left unchanged.
			if (!XmlHelper.TryToReadFromString(surfaceType, alphaSelectorString))
			{
				return;
			}

			// The friction factor from the dictionary is rounded to four decimals before display.
			var value = Math.Round(surfaceType.Alpha, 4);

			// The value goes to the button's own box, so the handler only acts when raised by a
			// SmartNumericTextBox.
			if (!(sender is SmartNumericTextBox tb))
			{
				return;
			}

			UIControlHelpers.Configure(tb, RibFrictionFactorQuantity.IdValue, value);
		}


		private void TbMaxAirVelocityExtraButtonClick(object sender, EventArgs e)
		{
			var airVelocity = RibTypeVM.MaxAirVelocityFromDictionary();
			if (airVelocity == null)
			{
				return;
			}

			_tbMaxAirVelocity.SetSelectedValue(airVelocity);
		}


		private void TbCrossSectionAreaExtraButtonClick(object sender, EventArgs e)
		{
			var area = RibTypeVM.CrossSectionAreaFromDictionary();
			if (area == null)
			{
				return;
			}

			_tbCrossSectionArea.SetSelectedValue(area);
		}


		private void TbPerimeterExtraButtonClick(object sender, EventArgs e)
		{
			var t = CrossSectionTypesFormVM.CrossSectionTypesFromDictionary(false).FirstOrDefault();
			if (t == null)
			{
				return;
			}

			_tbCrossSectionArea.ReadSelectedValueFromText();
			// The ratio is applied to the area in display units, without the conversion used
			// elsewhere.
			if (_tbCrossSectionArea.SelectedValue != null && _tbCrossSectionArea.SelectedValueIsValid() == true)
			{
				var area = _tbCrossSectionArea.SelectedValue.Value;
				// A negative area would make Math.Sqrt return NaN, so nothing is set.
				if (area < 0)
				{
					return;
				}

				var perimeter = t.PerimeterToAreaRatio * Math.Sqrt(area);

				_tbPerimeter.SetSelectedValue(perimeter);
			}
		}

		#endregion

		#region UI Public Properties для тестов пользовательского интерфейса

		internal SmartNumericTextBox CrossSectionArea => _tbCrossSectionArea;

		internal ComboBox RibTypeCombo => _cbRibType;

		internal ComboBox CrossSectionTypeCombo => _cbCrossSectionType;

		internal ComboBox SurfaceTypeCombo => _cbSurfaceType;

		internal SmartNumericTextBox RibLengthBox => _tbLength;

		internal CheckBox RibLengthIsUserDefinedBox => _cbLengthIsSetManually;

		internal CheckBox CrossAreaIsUserDefinedBox => _cbAreaIsSetManually;

		#endregion
	}
}
