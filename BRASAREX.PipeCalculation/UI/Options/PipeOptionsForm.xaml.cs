/*
 * Options page for pipe calculation. InitializeForm fills the labels in the program's language and
 * loads the shared PipeOptions values into the controls. Save writes them back and persists them.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation.UI.Options
{
    /// <summary>
    /// Параметры расчета водопроводов: плотность жидкости, цвета водопровода и воздухопровода (PipeOptions)
    /// </summary>
    internal partial class PipeOptionsForm : UserControl, IOptionsForm
    {
        public static readonly Guid IdValue = new Guid("0e1d7a3c-5b2f-4c1e-9a43-6f0b8d2e7c51");

        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Pipes" : "Водопроводы";

        public double OrderIndex => 3.6;

        public FrameworkElement UI => this;

        public PipeOptionsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Labels are set first, then the current values, so reopening the page shows the options
        /// as they stand in PipeOptions.Default.
        /// </summary>
        public void InitializeForm()
        {
            _tLiquid.Text = IoC.Language.Text(PipeOptionsFormText.LiquidId);
            _tLiquidDensity.Text = IoC.Language.Text(PipeOptionsFormText.LiquidDensityId);
            _tbLiquidDensity.Unit = IoC.Language.Text(PipeOptionsFormText.UnitId);
            _tPipeColor.Text = IoC.Language.Text(PipeOptionsFormText.PipeColorId);
            _tWaterPipes.Text = IoC.Language.Text(PipeOptionsFormText.WaterPipesId);
            _tAirDuct.Text = IoC.Language.Text(PipeOptionsFormText.AirDuctId);

            _tbLiquidDensity.SetSelectedValue(PipeOptions.Default.LiquidDensity);
            _cpWaterPipes.SelectedColor = PipeOptions.Default.ColorWaterPipes;
            _cpAirDuct.SelectedColor = PipeOptions.Default.ColorAirDuct;
        }

        public void Save()
        {
            // An empty or invalid density keeps the old density, while both colours are always
            // written.
            if (_tbLiquidDensity.SelectedValue.HasValue && _tbLiquidDensity.SelectedValueIsValid())
            {
                PipeOptions.Default.LiquidDensity = _tbLiquidDensity.SelectedValue.Value;
            }
            PipeOptions.Default.ColorWaterPipes = _cpWaterPipes.SelectedColor;
            PipeOptions.Default.ColorAirDuct = _cpAirDuct.SelectedColor;
            // Runs after all three values are assigned, so one call stores them together.
            PipeOptions.Default.Save();
        }
    }
}
