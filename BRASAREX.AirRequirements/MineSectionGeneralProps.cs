/*
 * Provides the general tab of a mine-section properties dialog as a WPF user control. The host
 * calls Initialize first. It picks which airflow input pair is visible from the globally selected
 * air-quantity calculation method, creates the view model as DataContext, and attaches range
 * checks to the two recirculation fields. Save then passes through to that view model, and the
 * Loaded handlers copy view-model state into controls once they exist, so both depend on
 * Initialize having run.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal partial class MineSectionGeneralProps : UserControl, IMineSectionPropertiesSection
    {
        public Guid TadId => new Guid("86bf0fe8-bbbe-4591-a433-df9e031cfee2");

        public double TabOrderIndex => 1;

        public string TabDisplayName => IoC.Language.Text(CommonUITextModule.CommonId);

        /// <summary>
        /// Methods whose ids are listed here get the simple-airflow input instead of the leakage
        /// input in Initialize; any method id not in the list shows the leakage input.
        /// </summary>
        private readonly List<Guid> _availableCalculationMethods = new List<Guid>()
        {
            TalnahskoeMethod.IdValue,
            OctyabrskoeMethod.IdValue,
            Galravex1Method.IdValue,
            GorozubovskoeMethod.IdValue,
            KalargonskoeMethod.IdValue
        };

        private readonly string _validationRangeTextRu = "Значение не входит в допустимый диапазон ";
        private readonly string _validationRangeTextEn = "The value is not within the valid range ";

        public MineSectionGeneralProps()
        {
            InitializeComponent();
        }

        public double OrderIndex => 3;

        public string DisplayName
        {
            get => IoC.LanguageIsEnglish
                ? "Air Requirements"
                : "Расчет количества воздуха";
        }

        public FrameworkElement UI => this;

        private ViewModels.MineSectionGeneralPropsBaseViewModel ViewModel
        {
            get => DataContext as ViewModels.MineSectionGeneralPropsBaseViewModel;
            set => DataContext = value;
        }

        public void Initialize(MineSection mineSection, Window ownerWindow, bool focus)
        {
            if (_availableCalculationMethods.Contains(IoC.MethodCalculatingAmountAir))
            {
                _tbLeakage.Visibility = Visibility.Hidden;
                _sntbLeakage.Visibility = Visibility.Hidden;
                _tbSimpleAirFlow.Visibility = Visibility.Visible;
                _sntbSimpleAirFlow.Visibility = Visibility.Visible;
            }
            else
            {
                _tbLeakage.Visibility = Visibility.Visible;
                _sntbLeakage.Visibility = Visibility.Visible;
                _tbSimpleAirFlow.Visibility = Visibility.Hidden;
                _sntbSimpleAirFlow.Visibility = Visibility.Hidden;
            }

            // The Dalnora method also uses the simple airflow input. This check runs after the list
            // check above, so it wins over that result.
            if (IoC.MethodCalculatingAmountAir == BRASAREX.AirRequirements.Calculation.Methods.Dalnora.DalnoraMethod.IdValue)
            {
                _tbLeakage.Visibility = Visibility.Hidden;
                _sntbLeakage.Visibility = Visibility.Hidden;
                _tbSimpleAirFlow.Visibility = Visibility.Visible;
                _sntbSimpleAirFlow.Visibility = Visibility.Visible;
            }

            ViewModel =
                new BRASAREX.AirRequirements.UI.Properties.MineSection.General.ViewModels.MineSectionGeneralPropsViewModel(mineSection,
                    ownerWindow);

            // The rule reads ViewModel when it runs, so it uses the current MinQ. The entry is
            // first converted with IoC.UnitInternalValue for the air-quantity type. The condition
            // is true outside 0 to 0.7·MinQ: with MinQ 10, an entry of 8 gets the range message
            // and 7 does not.
            RecirculationQTextBox.AddValidationRule(d =>
            { 
                var units = IoC.UnitInternalValue(AirQQuantity.IdValue, d, false);
                return new CheckResult(units < 0 || units > ViewModel.MinQ * 0.7, IoC.Language.IsEnglish ? _validationRangeTextEn + "from 0 to MinQ * 0.7" : _validationRangeTextRu + "от 0 до MinQ * 0.7");
            });

            // The factor is compared as entered, as a percentage, with no unit conversion: 0 to 70
            // passes, while -1 or 71 trips the range message.
            RecirculationFactorTextBox.AddValidationRule(d =>
            {
                return new CheckResult(d < 0 || d > 70, IoC.Language.IsEnglish ? _validationRangeTextEn + "from 0 to 70%" : _validationRangeTextRu + "от 0 до 70%");
            });
        }

        public void Save()
        {
            ViewModel.Save();
        }

        /// <summary>
        /// The null guard covers Loaded firing before Initialize assigns the view model, since the
        /// cast in ViewModel yields null for any other DataContext.
        /// </summary>
        private void SimpleAirFlow_OnLoaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                _sntbSimpleAirFlow.SelectedValue = ViewModel.SimpleAirFlow;
            }
        }
        private void MineSectionType_OnLoaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                // The combo is disabled only when the view model marks the section type as
                // read-only.
                _cbMineSectionType.IsEnabled = !ViewModel.CbMineSectionTypeIsReadOnly;
            }
        }
    }
}
