/*
 * Properties section that builds a stack of group boxes, one per measurement of the edited object,
 * newest first. Each box holds a date picker, the measurement panels that apply to it and a delete
 * button. The pickers and panels are kept in _shown so Save can write them back. Deleting or
 * adding first saves the shown edits, then changes the measurement store, then rebuilds the list
 * through Initialize.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;
using Xceed.Wpf.Toolkit;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// The measurements of the selected object: each with its date and the panels that
    /// IMeasurementService.PropsPanels gives for its type (saved on OK), and a button that deletes
    /// it; Add opens MeasurementCreator.
    /// </summary>
    internal partial class MeasurementList : IVisualObjectPropertiesSection
    {
        /// <summary>
        /// Holds one entry per shown measurement with its date picker and panels. Every Initialize
        /// clears and refills it, so Save never touches controls from an earlier build.
        /// </summary>
        private readonly List<(Measurement Measurement, DateTimePicker Date, List<IMeasurementPropsPanel> Panels)> _shown =
            new List<(Measurement, DateTimePicker, List<IMeasurementPropsPanel>)>();
        private IVisualObject _editedObject;

        public MeasurementList()
        {
            InitializeComponent();
        }

        public Guid Id => new Guid("a2579d8a-bab8-40c0-b499-37b3437eeb0b");

        public double OrderIndex => 1;

        public string DisplayName => IoC.LanguageIsEnglish ? "Measurements" : "Замеры";

        public Guid TabId => new Guid("69626cd2-dbbc-493e-a988-10ca3c495c8a");

        public string TabDisplayName => DisplayName;

        public double TabOrderIndex => 5;

        public FrameworkElement UI => this;

        public bool PanelIsVisible { get; set; }

        public bool IsResizable => false;

        /// <summary>
        /// Shown when at least one measurement type applies to the object.
        /// </summary>
        public bool IsApplicable(IVisualObject visualObject) => IoC.Measurements.MeasurementTypes.Any(t => t.IsApplicable(visualObject));

        public void RegisterEventHandlers()
        {
        }

        public void Initialize(IVisualObject visualObject)
        {
            _editedObject = visualObject;
            _shown.Clear();
            _spMeasurements.Children.Clear();
            foreach (var measurement in IoC.Measurements.MeasurementsByObject(visualObject.Id).OrderByDescending(m => m.Date).ToList())
            {
                var content = new StackPanel();
                content.Children.Add(new TextBlock { Text = IoC.Language.Text(MeasurementListText.DateAndTimeId) });
                var date = new DateTimePicker { Value = measurement.Date };
                content.Children.Add(date);
                // CreateNew gives each measurement its own panel instances, ordered by OrderIndex.
                // Each panel must be a UIElement, because it is cast to one when added.
                var panels = IoC.Measurements.PropsPanels.Where(p => p.IsApplicable(measurement)).OrderBy(p => p.OrderIndex).Select(p => p.CreateNew()).ToList();
                foreach (var panel in panels)
                {
                    panel.Initialize(measurement);
                    content.Children.Add((UIElement)panel);
                }
                var delete = new Button { Content = IoC.Language.Text(MeasurementListText.DeleteMeasurementId), HorizontalAlignment = HorizontalAlignment.Left, Margin = new Thickness(0, 4, 0, 0) };
                delete.Click += (o, e) =>
                {
                    // Saving first keeps unsaved edits on the other measurements, which the
                    // rebuild below would otherwise discard along with their controls.
                    Save();
                    IoC.Measurements.RemoveMeasurement(measurement.Id);
                    Initialize(_editedObject);
                };
                content.Children.Add(delete);
                // A measurement with no known type gets a group box without a header.
                _spMeasurements.Children.Add(new GroupBox { Header = measurement.Type()?.DisplayName, Content = content });
                _shown.Add((measurement, date, panels));
            }
        }

        public ISceneCommand Save()
        {
            // Nothing is written while the panel is hidden, including the save that runs before a
            // delete or an add.
            if (!PanelIsVisible)
                return null;

            foreach (var (measurement, date, panels) in _shown)
            {
                // A cleared picker leaves the measurement's date unchanged.
                if (date.Value.HasValue)
                    measurement.Date = date.Value.Value;
                foreach (var panel in panels)
                    panel.Save();
            }
            return null;
        }

        /// <summary>
        /// The edits shown are kept before the list is built again with the new measurements.
        /// </summary>
        private void AddClick(object sender, RoutedEventArgs e)
        {
            Save();
            // The list is rebuilt only when the creator dialog returns true; otherwise the saved
            // edits stay on screen as they are.
            if (new MeasurementCreator(_editedObject) { Owner = Window.GetWindow(this) }.ShowDialog() == true)
                Initialize(_editedObject);
        }
    }
}
