/*
 * Provides a properties panel section for rib items whose template has the booster-fan property
 * enabled. Initialize binds a DrawThroughPanelVM to the _icRibs list and fills the recirculation
 * factor box from FanProperties. Save calls ReadSelectedValueFromText on that box and returns
 * null. SelectRibClick makes a rib selection algorithm the scene's current algorithm and adds the
 * chosen rib to the view model once selection finishes. Initialize must run before SelectRibClick,
 * because both _editedRibItem and ViewModel are set there.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace BRASAREX.DrawThroughInstallation
{
    /// <summary>
    /// Логика взаимодействия для DrawThroughProperties.xaml
    /// </summary>
    public partial class DrawThroughProperties :
        System.Windows.Controls.UserControl,
        IVisualObjectPropertiesSection
    {
        /// <summary>
        /// Set by Initialize. The selector in SelectRibClick reads its Rib.Id, so it must not be
        /// null when a rib is picked.
        /// </summary>
        private IRibItem _editedRibItem;

        public DrawThroughProperties()
        {
            InitializeComponent();
        }

        #region IPropertiesPlugin

        public Guid Id
        {
            get { return new Guid("841b0157-8ad3-4689-bd7c-e62bc1f3da67"); }
        }

        public double OrderIndex
        {
            get { return 2; }
        }

        public string DisplayName
        {
            get { return "Рециркуляционная установка"; }
        }

        public Guid TabId
        {
            get { return new Guid("b7bbd70b-a668-4aa2-8114-91063050c3cb"); }
        }

        public String TabDisplayName
        {
            get { return "Управление"; }
        }

        public double TabOrderIndex
        {
            get { return 3; }
        }

        public FrameworkElement UI
        {
            get { return this; }
        }

        /// <summary>
        /// Any object that is not an IRibItem is rejected before the template is checked.
        /// </summary>
        public bool IsApplicable(IVisualObject visualObject)
        {
            IRibItem ribItem = visualObject as IRibItem;
            if (ribItem == null)
                return false;
            // Рециркуляционная установка может быть на любой ветви с установленным свойством "Launch fan".
            return ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsBoosterFanProperty);
        }

        /// <summary>
        /// Yields only the scene's selected objects that pass IsApplicable, which are therefore rib
        /// items with the booster-fan property.
        /// </summary>
        private IEnumerable<IRibItem> SelectedRibItems
        {
            get
            {
                return IoC
                    .Scene
                    .SelectedObjects
                    .Where(IsApplicable)
                    .OfType<IRibItem>();
            }
        }

        public void RegisterEventHandlers()
        {
        }

        public void Initialize(IVisualObject visualObject)
        {
            if (visualObject == null)
                throw new ArgumentNullException("visualObject");
            // The cast throws if visualObject is not an IRibItem, so the object should pass
            // IsApplicable first.
            _editedRibItem = (IRibItem)visualObject;
            ViewModel = new DrawThroughPanelVM(_editedRibItem);

            // Initialize GUI with existing object data
            _tbRecirculationFactor.SetSelectedValue(FanProperties.CalculateRecirculationFactor(_editedRibItem));
        }

        /// <summary>
        /// The view model is held only as _icRibs.DataContext. The getter returns null before
        /// Initialize or if the DataContext holds another type.
        /// </summary>
        DrawThroughPanelVM ViewModel
        {
            get { return _icRibs.DataContext as DrawThroughPanelVM; }
            set { _icRibs.DataContext = value; }
        }

        public ISceneCommand Save()
        {
            _tbRecirculationFactor.ReadSelectedValueFromText();
            return null;
        }

        public bool PanelIsVisible { set; get; }

        public bool IsResizable { get { return false; } }

        #endregion

        private void SelectRibClick(object sender, RoutedEventArgs e)
        {
            SelectRibAlgorithm selectAlgorithm = new SelectRibAlgorithm();
            // Rejects the edited rib and any rib already in ViewModel.Ribs, so a rib is listed at
            // most once.
            selectAlgorithm.RibSelector = rib =>
            {
                // Нельзя выбирать исходную ветвь
                if (rib.Id == _editedRibItem.Rib.Id)
                    return false;

                // Нельзя выбирать уже выбранную ветвь
                if (ViewModel.Ribs.Any(r => r.Rib.Id == rib.Id))
                    return false;

                return true;
            };
            IoC.Algorithm.Current = selectAlgorithm;
            // Fires on both finish and cancel. A rib is added only when selection finished with a
            // non-null rib.
            selectAlgorithm.FinishedOrCancelled += (o, args) =>
            {
                if (selectAlgorithm.IsFinished && selectAlgorithm.SelectedRib != null)
                {
                    ViewModel.AddNewRibConnection(selectAlgorithm.SelectedRib);
                }
            };
        }
    }
}
