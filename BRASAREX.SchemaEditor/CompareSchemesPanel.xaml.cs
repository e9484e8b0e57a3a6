/*
 * Hosts the compare-schemes view as a shell panel in the "LeftPanel" container, shown only in edit
 * mode. The constructor fills the combo-box item labels and the not-found text. The rib and
 * rib-item labels are picked inline by the English flag, and the others come from the text module
 * through IoC.Language.Text. Initialize must be called to create the view model and set it as
 * DataContext. Until then, ViewModel is null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal partial class CompareSchemesPanel : UserControl, IShellPanel
    {
        #region Singletone

        private static CompareSchemesPanel _default;

        /// <summary>
        /// The instance is created on the first read and reused after that. The public constructor
        /// still allows other, separate instances.
        /// </summary>
        public static CompareSchemesPanel Default => _default ?? (_default = new CompareSchemesPanel());

        #endregion


        /// <summary>
        /// A fixed id that Id returns for every instance, so all instances report the same panel
        /// identity.
        /// </summary>
        public static readonly Guid PanelId = new Guid("84be3542-8f87-4e07-8995-e4334d1d1434");

        #region Constructors

        public CompareSchemesPanel()
        {
            InitializeComponent();
            _cbiRibs.Content = IoC.LanguageIsEnglish ? "Airways" : "Выработки";
            _cbiRibItems.Content = IoC.LanguageIsEnglish ? "Equipment" : "Объекты на выработках";
            _cbiAll.Content = IoC.Language.Text(CompareSchemesPanelText.AllObjectsId);
            _cbiAdded.Content = IoC.Language.Text(CompareSchemesPanelText.NewObjectsId);
            _cbiChanged.Content = IoC.Language.Text(CompareSchemesPanelText.ChangedObjectsId);
            _cbiDeleted.Content = IoC.Language.Text(CompareSchemesPanelText.DeletedObjectsId);
            _tbNotFound.Text = IoC.Language.Text(CompareSchemesPanelText.ObjectsNotFoundId);

            PanelIsVisible = true;
        }

        #endregion

        #region Properties

        private CompareSchemesPanelVM ViewModel
        {
            // The "as" cast yields null while DataContext is unset or holds some other type.
            get { return DataContext as CompareSchemesPanelVM; }
            set { DataContext = value; }
        }

        #endregion

        #region IShellPanel region

        public Guid Id { get { return PanelId; } }

        public string ContainerName { get { return "LeftPanel"; } }

        public string ShortHeader { get => IoC.LanguageIsEnglish ?  "Compare schemes" : "Сравнение схем"; }

        public double OrderIndex { get { return 20d; } }

        public FrameworkElement UI { get { return this; } }

        public bool PanelIsVisible { get; set; }

        public bool IsForEditModeOnly { get { return true; } }

        /// <summary>
        /// Each call replaces DataContext with a fresh view model, and any state of the previous
        /// one is dropped.
        /// </summary>
        public void Initialize() { ViewModel = new CompareSchemesPanelVM(); }

        public void Activate() {}

        public void Deactivate() {}
        #endregion
    }
}
