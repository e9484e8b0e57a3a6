/*
 * Provides a left-panel shell module for choosing a gas type and editing the color gradient of gas
 * concentration, keeping the shared GasEmissionGradientOptions.Default object and the gradient
 * control in step. Initialize copies the stored options into the control, converting
 * concentrations from internal to display units. It runs on every scene reload, on the
 * unit-changed shell event and after a gas-type change. The change handlers go the other way: they
 * convert the displayed values back to internal units, write them into the same shared options
 * object and ask the scene to redraw. A second class supplies English or Russian strings for the
 * gas-type label and three gas names.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{  
    // Interaction logic for GasConcentrationPanel.xaml
    internal partial class GasConcentrationPanel : IShellPanel
    {
        /// <summary>
        /// Backing field for Default, created on the first read and reused afterwards.
        /// </summary>
        private static GasConcentrationPanel _default;
        public static GasConcentrationPanel Default => _default ?? (_default = new GasConcentrationPanel());

        public readonly Guid IdValue = new Guid("56aa83e6-51c7-419f-b2a9-9fb6951ff96e");
        /// <summary>
        /// Shell event id that makes the panel re-run Initialize, so min/max values, unit string
        /// and digit count are recomputed for the newly chosen unit.
        /// </summary>
        public static readonly Guid UnitChangedEventId = new Guid("8f2dc4af-8c5b-4e6c-b51c-64187258738e");

        public GasConcentrationPanel()
        {
            InitializeComponent();
            PanelIsVisible = true;
            _gradientControl.CanChangeColor = true;
            // A reloaded scene can carry different gradient options, so the control is refilled
            // from them.
            IoC.Scene.SceneReloaded += (o, e) =>
            {
                Initialize();
            };
            IoC.Shell.OnShellEvent += (o, e) =>
            {
                if (e.EventId == UnitChangedEventId)
                {
                    Initialize();
                }
            };
        }

        public Guid Id => IdValue;
        public string ContainerName => "LeftPanel";
        public string ShortHeader => IoC.LanguageIsEnglish ? "Gas Concentration" : "Концентрация газа";
        public double OrderIndex => 13;
        public FrameworkElement UI => this;
        public bool PanelIsVisible { get; set; }
        public bool IsForEditModeOnly => false;

        /// <summary>
        /// Every gradient property is assigned before Refresh, so the control redraws once with a
        /// consistent range, unit and precision. Min and max are stored in internal units and shown
        /// in display units; ValueRangeChanged applies the reverse conversion.
        /// </summary>
        public void Initialize()
        {
            var options = GasEmissionGradientOptions.Default;
            _cbGasType.SelectedValue = options.GasType;
            _gradientControl.ColorSchema = options.GasConcentrationColorSchema; 
            _gradientControl.MaxGradientValue = IoC.UnitDisplayValue(GasConcentrationQuantity.IdValue, options.MaxGasConcentration).Value;
            _gradientControl.MinGradientValue = IoC.UnitDisplayValue(GasConcentrationQuantity.IdValue, options.MinGasConcentration).Value;
            _gradientControl.UnitOfMeasure = IoC.UnitStr(GasConcentrationQuantity.IdValue);
            _gradientControl.DigitsAfterComma = IoC.DigitsAfterComma(GasConcentrationQuantity.IdValue);
            _gradientControl.Refresh();
        }
       
        /// <summary>
        /// Display values are converted back with UnitInternalValue, so the shared options always
        /// hold internal-unit concentrations whatever unit the user sees. Both bounds are rewritten
        /// even if only one changed.
        /// </summary>
        private void ValueRangeChanged(object sender, EventArgs e)
        {
            var options = GasEmissionGradientOptions.Default;
            options.MaxGasConcentration = IoC.UnitInternalValue(GasConcentrationQuantity.IdValue, _gradientControl.MaxGradientValue).Value;
            options.MinGasConcentration = IoC.UnitInternalValue(GasConcentrationQuantity.IdValue, _gradientControl.MinGradientValue).Value;
            IoC.Scene.Refresh();
        }
        private void ColorSchemaChanged(object sender, EventArgs e)
        {
            var options = GasEmissionGradientOptions.Default;
            options.GasConcentrationColorSchema = _gradientControl.ColorSchema;
            IoC.Scene.Refresh();
        }
        /// <summary>
        /// The cast requires the combo box's SelectedValue to be a GasEmissionTypes value. The type
        /// is stored first, then Initialize reloads the control from the options, and the scene
        /// redraw comes last.
        /// </summary>
        private void OnGasTypeChanged(object sender, SelectionChangedEventArgs e)
        {
            var options = GasEmissionGradientOptions.Default;
            options.GasType = (GasEmissionTypes) _cbGasType.SelectedValue;
            Initialize();
            IoC.Scene.Refresh();
        }

        /// <summary>
        /// Activation and deactivation need no work for this panel.
        /// </summary>
        public void Activate()
        {
        }

        public void Deactivate()
        {
        }
    }
    /// <summary>
    /// Text source for the gas panel: TextIds lists the four ids it answers for, and Text maps an
    /// id plus a language id to a label.
    /// </summary>
    class GasConcentrationPanelText : IUITextModule
    {
        public static readonly Guid GasTypeId = new Guid("71980ccf-aeed-4401-94c5-dfd3b8df8aa5");
        public static readonly Guid MethaneId = new Guid("55900c38-64e4-4436-8cbe-e14d019f5daf");
        public static readonly Guid CarbonMonoxideId = new Guid("f1549850-500b-446b-aef7-a6cbab599ccf");
        public static readonly Guid HydrogenId = new Guid("df28cdb0-189b-4ecc-b214-89fc07de34ca");  

        public System.Collections.Generic.IEnumerable<Guid> TextIds
        {
            get
            {
                yield return GasTypeId;
                yield return MethaneId;
                yield return CarbonMonoxideId;
                yield return HydrogenId;
            }
        }
        public string Text(Guid textId, Guid languageId)
        {
            // Any language id other than English gets the Russian text.
            var isEnglish = languageId == EnglishUILanguage.IdValue;
            if (textId == GasTypeId)
            {
                return isEnglish ? "Gas type:" : "Вид газа:";
            }
            if (textId == MethaneId)
            {
                return isEnglish ? "Methane" : "Метан";
            }
            if (textId == CarbonMonoxideId)
            {
                return isEnglish ? "Carbon monoxide" : "Угарный газ";
            }
            if(textId == HydrogenId)
            {
                return isEnglish ? "Hydrogen" : "Водород";
            }
            // An unknown id yields an empty string rather than an exception.
            return "";
        }
    }
}
