/*
 * Edits whether a mine section pollutes the air with one checkbox on a property tab. Initialize
 * stores the section and loads the checkbox from its air-pollution property. Save must follow
 * Initialize because it reads that stored section. It writes back only a changed value, then
 * reruns the airflow type task and refreshes the scene.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Interaction logic for MineSectionAirProps.xaml
    /// </summary>
    public partial class MineSectionAirProps : UserControl, IMineSectionPropertiesSection
    {
        public Guid TadId { get { return new Guid("86bf0fe8-bbbe-4591-a433-df9e031cfee2"); } }

        public double TabOrderIndex { get { return 1; } }

        public string TabDisplayName { get { return IoC.Language.Text(CommonUITextModule.CommonId); } }

        public MineSectionAirProps()
        {
            InitializeComponent();
        }

        public double OrderIndex { get { return 2; } }

        public string DisplayName { get { return IoC.LanguageIsEnglish ? @"Airflow Type" : @"Тип воздушного потока"; } }


        public System.Windows.FrameworkElement UI { get { return this; } }

        public MineSection MineSection { get; private set; }

        public void Initialize(MineSection mineSection, Window ownerWindow, bool focus)
        {
            MineSection = mineSection;
            _cbPollutesAir.IsChecked = MineSectionProperties.AirPollution(mineSection);
        }

        public void Save()
        {
            // An unchecked or indeterminate (null) checkbox both count as false.
            var newValue = _cbPollutesAir.IsChecked == true;
            // Unchanged values return early, so airflow types are not recomputed and the scene is
            // not redrawn.
            if (MineSectionProperties.AirPollution(MineSection) != newValue)
            {
                MineSectionProperties.SetAirPollution(MineSection, newValue);
                SetAirflowTypesTask.Default.Run();
                IoC.Scene.Refresh();
            }
        }
    }
}
