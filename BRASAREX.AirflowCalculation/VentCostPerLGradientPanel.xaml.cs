/*
 * Shows the color legend for ventilation cost per unit length in the left shell container, backed
 * by the VentCostPerL entries of RibAirGradientOptions.Default. Initialize loads the schema and
 * bounds into _gradientControl and builds a unit label from the currency name and the length unit.
 * Unlike the pressure and power panels, it copies the bounds without any unit conversion. It runs
 * again after a scene reload or a unit-change shell event. ValueRangeChanged and
 * ColorSchemaChanged write edits back and refresh the scene, with _panelIsInitialized stopping
 * range write-back during Initialize.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    internal partial class VentCostPerLGradientPanel : UserControl, IShellPanel
    {
        // expose the public member via a private static member
        private static VentCostPerLGradientPanel _default;

        // On first access, the static member is set to
        // a new instance of the object.
        public static VentCostPerLGradientPanel Default
        {
            // Builds the instance on the first access of Default and reuses it afterwards.
            get { return _default ?? (_default = new VentCostPerLGradientPanel()); }
        }

        public readonly Guid IdValue = new Guid("A4DA28D0-4A1C-4EAD-89A9-7E5B5CC80BB0");

        /// <summary>
        /// Despite its name, this is true only while Initialize is running, and it blocks
        /// ValueRangeChanged during that time.
        /// </summary>
        private bool _panelIsInitialized;

        /// <summary>
        /// Shares its GUID with the other gradient panels; a unit change can alter the length unit
        /// in this label.
        /// </summary>
        public static readonly Guid UnitChangedEventId =
            new Guid("8F2DC4AF-8C5B-4E6C-B51C-64187258738E");

        public VentCostPerLGradientPanel()
        {
            InitializeComponent();

            PanelIsVisible = true;
            _gradientControl.CanChangeColor = true;

            // Reinitializes on a scene reload or a unit change, so the currency and length unit in
            // the label stay current.
            IoC.Scene.SceneReloaded += (o, e) => Initialize();
            IoC.Shell.OnShellEvent += (o, e) =>
            {
                if(e.EventId == UnitChangedEventId)
                    Initialize();
            };
        }

        #region IShellPanel Members

        public Guid Id
        {
            get { return IdValue; }
        }        

        public string ContainerName
        {
            get { return "LeftPanel"; }
        }

        public string ShortHeader
        {
            get { return IoC.LanguageIsEnglish ? "Financial Cost Per Unit Length" : "Финзатраты на единицу длины"; }
        }

        public double OrderIndex
        {
            get { return 12; }
        }

        public FrameworkElement UI
        {
            get { return this; }
        }

        public bool PanelIsVisible { get; set; }

        public bool IsForEditModeOnly
        {
            get { return false; }
        }

        public void Initialize()
        {
            _panelIsInitialized = true;

            RibAirGradientOptions options = RibAirGradientOptions.Default;
            _gradientControl.ColorSchema = options.VentCostPerLColorSchema;
            string currency = AirOptions.Default.CurrencyName;
            string unitOfMeasure = IoC.UnitStr(RibLengthQuantity.IdValue);
            // Joins the currency, a per-year marker and the length unit; for example, currency "X"
            // and length unit "m" give "X/y.m" in English.
            _gradientControl.UnitOfMeasure = currency + (IoC.LanguageIsEnglish ? "/y." : "/г.") + unitOfMeasure;
            // These bounds are not passed through IoC unit conversion, so the stored values are
            // shown as they are.
            _gradientControl.MaxGradientValue = options.MaxVentCostPerL;
            _gradientControl.MinGradientValue = options.MinVentCostPerL;
            // This file sets the unit label before the bounds, whereas the sibling panels set it
            // after them.
            _gradientControl.Refresh();

            _panelIsInitialized = false;
        }

        private void ValueRangeChanged(object sender, EventArgs e)
        {
            if (_panelIsInitialized)
                return;
            // Stores the displayed bounds directly, matching the unconverted load in Initialize.
            RibAirGradientOptions.Default.MaxVentCostPerL = _gradientControl.MaxGradientValue;
            RibAirGradientOptions.Default.MinVentCostPerL = _gradientControl.MinGradientValue;
            // Redraws the scene so the cost colors use the new range.
            IoC.Scene.Refresh();
        }

        private void ColorSchemaChanged(object sender, EventArgs e)
        {
            // Saves the chosen schema and redraws; unlike the range handler, it does not check the
            // flag.
            RibAirGradientOptions.Default.VentCostPerLColorSchema = _gradientControl.ColorSchema;
            IoC.Scene.Refresh();
        }

        public void Activate() { }

        public void Deactivate() { }

        #endregion

    }
}
