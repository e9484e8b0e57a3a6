using System;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    internal partial class TextSearchPanel : UserControl, IShellPanel
    {
        #region Constructors
        public TextSearchPanel()
        {
            InitializeComponent();
            // The panel can be shown as soon as it is created.
            this.PanelIsVisible = true;
        }
        #endregion

        #region IShellPanel implementation

        /// <summary>
        /// The Id of the panel class.
        /// </summary>
        public static readonly Guid IdValue = new Guid("FDB2551E-7440-4022-8AA5-3E7F26CE4648");

        /// <summary>
        /// Gets the Id of the panel.
        /// </summary>
        public Guid Id
        {
            get { return IdValue; }
        }

        /// <summary>
        /// Container, where panel will be placed.<br/>
        /// Panels can be located at: Top, Bottom, Left, Center, Right, Block3D.
        /// </summary>
        public string ContainerName
        {
            // The shell places this panel in the left container.
            get { return "LeftPanel"; }
        }

        /// <summary>
        /// Gets the shorter text to display in the caption tab .
        /// </summary>
        public string ShortHeader
        {
            get { return IoC.Language.Text(CommonUITextModule.SearchId); }
        }

        /// <summary>
        /// Order index in the container. The greater value - the most to the right/down.
        /// </summary>
        public double OrderIndex
        {
            // The order index 11.0 sets this panel's position among the other panels in the left
            // container.
            get { return 11.0; }
        }


        /// <summary>
        /// Gets the user interface element, hosted in Shell.
        /// </summary>
        public FrameworkElement UI
        {
            get { return this; }
        }

        /// <summary>
        /// Gets bool value which defines if panel can be shown in Shell at this time.
        /// </summary>
        public bool PanelIsVisible
        {
            get;
            set;
        }

        /// <summary>
        /// Defines if panel can be used only in edit mode.<br/>
        /// It defines <see cref="ShellPanelAttribute.IsForEditModeOnly"/> attribute value.
        /// </summary>
        public bool IsForEditModeOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Initializes the panel. System can invokes this method several times during panel's life time.<br/>
        /// Initialize method called after UI of IShellPanel was added on ShellPanelWindow.
        /// </summary>
        public void Initialize()
        {
            // Initialize can be called more than once. Each call replaces the DataContext with a
            // fresh view model, so any earlier search state is dropped.
            DataContext = new TextSearchPanelVM();
        }

        /// <summary>
        /// Activates the panel, called every time when it becomes the active panel within its container.
        /// </summary>
        public void Activate()
        {
        }

        /// <summary>
        /// Deactivates the panel, called every time when it becomes no more the active panel in its container.
        /// </summary>
        public void Deactivate()
        {
        }

        #endregion
    }
}
