/*
 * Contextual ribbon tab for a selected plan position or position copy. At construction it labels
 * its groups and buttons with texts from the language service and binds them to a new
 * RibbonPositionTabVM.
 */
using System;
using System.Windows;
using BRASAREX.WelmeRen.Common;
using Fluent;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Контекстная вкладка выбранной позиции плана: место аварии, эвакуационные выходы, пути
    /// подхода, копии.
    /// </summary>
    internal partial class RibbonPositionTab : RibbonTabItem, IContextualRibbonTab
    {
        public static readonly Guid IdValue = new Guid("7e4a1c9d-3b52-4f86-a0d7-9c2e5b8f4a16");

        public Guid Id => IdValue;

        public RibbonPositionTab()
        {
            InitializeComponent();
            // The header reuses GroupName, so it is English or Russian depending on the UI
            // language when the tab is built.
            Header = GroupName;
            // Labels are looked up only here, so a later language change does not relabel an
            // existing instance.
            _actions.Header = IoC.Language.Text(RibbonPositionTabText.ActionsId);
            _btSelectLocation.Header = IoC.Language.Text(RibbonPositionTabText.SelectLocationId);
            _btRemoveLocation.Header = IoC.Language.Text(RibbonPositionTabText.RemoveLocationId);
            _btSelectEscapeways.Header = IoC.Language.Text(RibbonPositionTabText.SelectEscapewaysId);
            _btSelectReserveEscapeways.Header = IoC.Language.Text(RibbonPositionTabText.SelectReserveEscapewaysId);
            _btAutoSelectEscapeway.Header = IoC.Language.Text(RibbonPositionTabText.AutoSelectEscapewayId);
            _btRemoveEscapeways.Header = IoC.Language.Text(RibbonPositionTabText.RemoveEscapewaysId);
            _btSelectRescueRoutes.Header = IoC.Language.Text(RibbonPositionTabText.SelectRescueRoutesId);
            _btRemoveRescueRoutes.Header = IoC.Language.Text(RibbonPositionTabText.RemoveRescueRoutesId);
            _hazard.Header = IoC.Language.Text(RibbonPositionTabText.HazardId);
            _btCreateCopy.Header = IoC.Language.Text(RibbonPositionTabText.CreateCopyId);
            _btCopyOperatingPart.Header = IoC.Language.Text(RibbonPositionTabText.CopyOperatingPartId);
            DataContext = new RibbonPositionTabVM();
        }

        public double OrderIndex => 1.0;

        public FrameworkElement UI => this;

        public string GroupName => IoC.LanguageIsEnglish ? "Position" : "Позиция";

        public bool IsApplicable(IVisualObject selectedObject)
        {
            // Only nodes whose item code belongs to a position or a position copy qualify; any
            // other object, including null, gives false.
            return selectedObject is INode node && (node.ItemCode == Position.CodeValue || node.ItemCode == PositionCopy.CodeValue);
        }
    }
}
