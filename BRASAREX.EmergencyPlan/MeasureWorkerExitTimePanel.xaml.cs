/*
 * Shell panel for measuring a worker's exit time. It sits in the LeftPanel container at order 20
 * and is meant for edit mode only. Default exposes one lazily created instance, and the
 * constructor loads the XAML and sets a new MeasureWorkerExitTimePanelVM as its DataContext. The
 * shell lifecycle methods are empty, so the behaviour lives in the view model.
 */
using System;
using System.Windows ;
using System.Windows.Controls ;

using BRASAREX.WelmeRen.Common ;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Логика взаимодействия для MeasureWorkerExitTimePanel.xaml
    /// </summary>
    internal partial class MeasureWorkerExitTimePanel : UserControl, IShellPanel
    {
        public static readonly Guid PanelId = new Guid("df042de3-7c03-460c-95ac-b6fba249b4ea");
        private static MeasureWorkerExitTimePanel _default ;

        #region properties

        /// <summary>
        /// Created on first access; later calls return the same control.
        /// </summary>
        public static MeasureWorkerExitTimePanel Default => _default ?? ( _default = new MeasureWorkerExitTimePanel () ) ;
        /// <summary>
        /// Reads back null if DataContext holds an object of another type.
        /// </summary>
        private MeasureWorkerExitTimePanelVM ViewModel { get => DataContext as MeasureWorkerExitTimePanelVM ; set => DataContext = value ; }

        #endregion ////////////////

        #region interface implementation

        public Guid Id => PanelId ;
        public string ContainerName => "LeftPanel" ;
        public string ShortHeader => IoC.LanguageIsEnglish ? "Measure worker exit time" : "Вычислить время хода горнорабочего" ;

        public double OrderIndex => 20;
        public FrameworkElement UI => this ;
        public bool PanelIsVisible { get ; set ; }
        public bool IsForEditModeOnly => true ;

        #endregion ////////////////

        #region constructors and initialization

        public MeasureWorkerExitTimePanel ()
        {
            InitializeComponent ();
            PanelIsVisible = true;
            ViewModel = new MeasureWorkerExitTimePanelVM ();
        }

        /// <summary>
        /// Nothing to prepare or release, because the view model is created in the constructor.
        /// </summary>
        public void Initialize () { }
        public void Activate () { }
        public void Deactivate () { }
        #endregion ////////////////
    }
}
