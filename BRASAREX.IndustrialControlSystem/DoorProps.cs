/*
 * Property panel section for automatic doors, shown only for rib items whose template enables the
 * automatic-door property. Initialize collects every applicable selected object, redraws the
 * resistance chart and binds a DoorPropsVM over those items. Save commits the typed door angle and
 * returns no scene command.
 */
using BRASAREX.WelmeRen.Common;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.IndustrialControlSystem
{
    /// <summary>
    ///     Панель свойств секции "Автоматическая дверь"
    /// </summary>
    internal partial class DoorProps : UserControl, IVisualObjectPropertiesSection
    {
        public DoorProps()
        {
            InitializeComponent();
        }

        /// <summary>
        ///     Отобразить график изменения сопротивления автомат.двери от угла открывания
        /// </summary>
        private void DisplayResistanceChart()
        {
            _tAxisR.Text = "R, " + IoC.UnitStr(AirResistanceQuantity.IdValue);
            // The old graphs are captured before the new one is added and removed afterwards, so
            // repeated initialization leaves exactly one line on the plotter.
            List<LineGraph> lineGraph =
                _cpResistanceChart.Children.OfType<LineGraph>().ToList();
            List<Point> points = new List<Point>();
            // Samples opening angles from 0 to 90 degrees in steps of 5, giving 19 points.
            for (var i = 0; i <= 90; i += 5)
            {
                double r = IcsModelingTask.CalculateDoorR(i);
                // Converts the computed resistance into the user's display unit, matching the axis
                // label set above.
                r = IoC.UnitDisplayValue(AirResistanceQuantity.IdValue, r, true).Value;
                points.Add(new Point(i, r));
            }

            _cpResistanceChart.AddLineGraph(new RawDataSource(points), StandardColors.DesignerBlue, 2);
            foreach (LineGraph lg in lineGraph)
            {
                _cpResistanceChart.Children.Remove(lg);
            }
            _cpResistanceChart.FitToView();
        }

        #region IVisualObjectPropertiesSection

        public System.Guid Id => new System.Guid("ebcc70e9-8a20-42a3-bd7e-c3d6ebfe1de3");
        public double OrderIndex => 2;
        public string DisplayName => "Автоматическая дверь";
        public System.Guid TabId => new System.Guid("e85f7a86-d8be-4bfd-8738-3cf18649aa97");
        public string TabDisplayName => IoC.Language.Text(CommonUITextModule.VentilationId);
        public double TabOrderIndex => 2;
        public System.Windows.FrameworkElement UI => this;

        public bool IsApplicable(IVisualObject visualObject)
        {
            // Objects that are not rib items never get this section.
            if (!(visualObject is IRibItem ribItem))
                return false;
            return ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsAutomaticDoorProperty);
        }

        public void RegisterEventHandlers()
        {

        }

        public void Initialize(IVisualObject visualObject)
        {
            // Works on the whole scene selection rather than only the passed object, so one panel
            // edits several doors at once.
            IRibItem[] ribItems = IoC.Scene.SelectedObjects.Where(IsApplicable).Cast<IRibItem>().ToArray();
            DisplayResistanceChart();
            DataContext = new DoorPropsVM(ribItems);
        }

        public ISceneCommand Save()
        {
            _tbDoorAngle.ReadSelectedValueFromText();
            // The angle value is read from its text box here, and null means no scene command is
            // produced.
            return null;
        }

        public bool PanelIsVisible { get; set; }
        public bool IsResizable => false;
        #endregion
    }
}
