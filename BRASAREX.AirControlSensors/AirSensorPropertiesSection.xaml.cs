/*
 * Shows the monitoring-sensor section for measurement stations. IsApplicable accepts only rib
 * items whose ItemCode equals MeasurementPackageVM.StationCode, Initialize binds an
 * AirSensorPropertiesSectionVM over that item, and Save returns no scene command.
 */
using System;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirControlSensors
{
    /// <summary>
    /// Секция свойств замерной станции: датчик мониторинга, к которому она привязана, и его последние замеры
    /// </summary>
    internal partial class AirSensorPropertiesSection : IVisualObjectPropertiesSection
    {
        public AirSensorPropertiesSection()
        {
            InitializeComponent();
        }

        public Guid Id
        {
            // A new Guid is parsed on each read, but the text is fixed, so the id is the same on
            // every call.
            get { return new Guid("0b9e8f63-5d1c-4b6e-9a51-3f0c2d7e8a14"); }
        }

        public double OrderIndex { get { return 5; } }

        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Monitoring sensor" : "Датчик мониторинга"; }
        }

        public Guid TabId
        {
            // Uses the same tab id as CameraProps, so both sections name one tab, whose title
            // comes from CommonUITextModule.CommonId.
            get { return new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645"); }
        }

        public string TabDisplayName
        {
            get { return IoC.Language.Text(CommonUITextModule.CommonId); }
        }

        public double TabOrderIndex { get { return 1; } }

        public FrameworkElement UI { get { return this; } }

        public bool IsApplicable(IVisualObject visualObject)
        {
            // The cast runs only after the type test passes, so any other visual object gives
            // false instead of throwing.
            return visualObject is IRibItem && ((IRibItem)visualObject).ItemCode == MeasurementPackageVM.StationCode;
        }

        public void RegisterEventHandlers()
        {
        }

        /// <summary>
        /// The sensor is picked in the section itself (SelectSensorCommand), so Save has nothing left to write.
        /// </summary>
        public void Initialize(IVisualObject visualObject)
        {
            // Casts without a check, so it relies on IsApplicable having accepted the object; a
            // non-IRibItem throws InvalidCastException here.
            DataContext = new AirSensorPropertiesSectionVM((IRibItem)visualObject);
        }

        public ISceneCommand Save()
        {
            return null;
        }

        public bool PanelIsVisible { get; set; }

        public bool IsResizable
        {
            get { return false; }
        }
    }
}
