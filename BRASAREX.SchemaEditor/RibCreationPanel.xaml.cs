/*
 * Left-panel shell panel for building an airway from typed values. Its buttons are captioned here,
 * and its logic lives in the RibCreationPanelVM set as DataContext.
 */
using System;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Панель построения выработки по координатам, показываемая алгоритмом добавления выработки.
    /// </summary>
    internal partial class RibCreationPanel : IShellPanel
    {
        public static readonly Guid PanelId = new Guid("8f0b6a2e-3c5d-4e71-9a4f-1d2c7b9e6a05");

        /// <summary>
        /// Backing field of Default; filled on first read and then reused.
        /// </summary>
        private static RibCreationPanel _default;

        /// <summary>
        /// One shared instance, created lazily. The public constructor still allows separate
        /// instances, each with its own view model.
        /// </summary>
        public static RibCreationPanel Default => _default ?? (_default = new RibCreationPanel());

        public RibCreationPanel()
        {
            InitializeComponent();
            _btDeleteLast.Content = IoC.LanguageIsEnglish ? "Delete last" : "Удалить последний";
            _btFinish.Content = IoC.LanguageIsEnglish ? "Finish" : "Завершить";
            _btCancel.Content = IoC.Language.Text(CommonUITextModule.CancelId);
            // Модель следит за алгоритмом добавления через его события.
            DataContext = new RibCreationPanelVM();
        }

        #region Implementation of IShellPanel

        public Guid Id => PanelId;

        public string ContainerName => "LeftPanel";

        public string ShortHeader => IoC.LanguageIsEnglish ? "Airway" : "Выработка";

        /// <summary>
        /// Lower than the properties panel's order index of 1 in the same container.
        /// </summary>
        public double OrderIndex => 0;

        public FrameworkElement UI => this;

        public bool PanelIsVisible { get; set; }

        public bool IsForEditModeOnly => true;

        /// <summary>
        /// Initialize, Activate and Deactivate do nothing; the panel has no setup of its own.
        /// </summary>
        public void Initialize()
        {
        }

        public void Activate()
        {
        }

        public void Deactivate()
        {
        }

        #endregion
    }
}
