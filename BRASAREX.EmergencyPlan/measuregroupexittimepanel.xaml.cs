/*
 * Left-panel shell panel for measuring group exit time. It shows a MeasureGroupExitTimePanelVM
 * through its DataContext and reports fixed panel metadata to the shell through IShellPanel.
 */
using System;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Interaction logic for MeasureGroupExitTimePanel.xaml
    /// </summary>
    internal partial class MeasureGroupExitTimePanel : IShellPanel
    {
        public static readonly Guid PanelId = new Guid("6133863c-683e-4f33-ab8f-9110d471ad66");
        private static MeasureGroupExitTimePanel _default;

        /// <summary>
        /// Shared instance created on first read. The constructor is public, so other instances can
        /// still be made, each with its own view model.
        /// </summary>
        public static MeasureGroupExitTimePanel Default
        {
            get { return _default ?? (_default = new MeasureGroupExitTimePanel()); }
        }

        public MeasureGroupExitTimePanel()
        {
            InitializeComponent();
            PanelIsVisible = true;
            ViewModel = new MeasureGroupExitTimePanelVM();
        }

        /// <summary>
        /// Stored in DataContext so XAML bindings resolve against the view model; the getter yields
        /// null if DataContext holds any other type.
        /// </summary>
        private MeasureGroupExitTimePanelVM ViewModel
        {
            get { return DataContext as MeasureGroupExitTimePanelVM; }
            set { DataContext = value; }
        }

        public void Initialize()
        {
        }

        public void Activate()
        {
        }

        public void Deactivate()
        {
        }

        public Guid Id
        {
            get { return PanelId; }
        }

        public string ContainerName
        {
            get { return "LeftPanel"; }
        }

        /// <summary>
        /// Chosen by IoC.LanguageIsEnglish on each read, so the header follows the language current
        /// at that moment.
        /// </summary>
        public string ShortHeader
        {
            get
            {
                return IoC.LanguageIsEnglish
                    ? "Measure group exit time"
                    : "Вычислить время хода горноспасателей";
            }
        }

        /// <summary>
        /// Fixed ordering value reported to the shell alongside ContainerName.
        /// </summary>
        public double OrderIndex
        {
            get { return 20; }
        }

        public FrameworkElement UI
        {
            get { return this; }
        }

        public bool PanelIsVisible { get; set; }

        public bool IsForEditModeOnly { get { return true; }}
    }
    
}
