/*
 * Default algorithm for viewing the result of a scheme comparison. Start clears the selection,
 * remembers the current panel, shows the comparison panel and puts a colour legend in the status
 * bar. As the mouse moves, it shows the comparison tooltip text of the rib item or rib under the
 * cursor, with rib items taking precedence. It remembers the id of the shown object so the same
 * tooltip is not redisplayed. FinishOrCancel undoes all of this: it hides the tooltip, has
 * CompareSettings delete temporary objects and restore display modes, disables the comparison
 * display mode, returns to the remembered panel and removes the comparison panel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal class CompareAlgorithm : AlgorithmBase, IDefaultAlgorithm
    {
        public override string Name => 
            IoC.LanguageIsEnglish ? "Comparison of schemes" : "Сравнение схем";
        public override Guid Id => IdValue;
        public Guid IdValue = new Guid("892035ef-6264-4da2-9726-185a012ba644");

        /// <summary>
        /// Id of the object whose tooltip is currently shown. It is Guid.Empty when none is shown,
        /// so the next hit always displays its tooltip.
        /// </summary>
        private Guid _activeObjectId = Guid.Empty;
        private readonly Tooltip _toolTipForm = new Tooltip();
        private readonly string _tooltipHeader = 
            IoC.LanguageIsEnglish ? "Detected differences:" : "Обнаруженные отличия:";
        /// <summary>
        /// The panel that was current before Start. It is null when no panel container exists, and
        /// then no panel is restored at the end.
        /// </summary>
        private Guid? _previousPanelId;

        public override void Start()
        {
            base.Start();
            var panelsService = IoC.Shell?.PanelContainer;
            // This clear is executed and registered as a command, whereas the clear in
            // FinishOrCancel is only executed.
            new ClearSelectionCommand().Execute().Register();
            _previousPanelId = panelsService?.CurrentPanelId;
            CompareSchemesPanel.Default.PanelIsVisible = true;
            panelsService?.AddPanel(CompareSchemesPanel.Default);
            panelsService?.SetCurrentPanel(CompareSchemesPanel.Default.Id);
            
            var languageIsEnglish = IoC.LanguageIsEnglish;
            var statusBarText = new TextBlock();
            statusBarText.Inlines.Add(new Run(languageIsEnglish ? "Designations: " : "Обозначения: "));
            // Each blank Run is a coloured swatch followed by its meaning: gold for changed, green
            // for added, red for deleted.
            statusBarText.Inlines.Add(new Run("      ") { Background = Brushes.Gold });
            statusBarText.Inlines.Add(languageIsEnglish ? " — have changes; " : " — есть изменения; ");
            statusBarText.Inlines.Add(new Run("      ") { Background = Brushes.Green });
            statusBarText.Inlines.Add(languageIsEnglish ? " — added object; " : " — добавленный объект; ");
            statusBarText.Inlines.Add(new Run("      ") { Background = Brushes.Red });
            statusBarText.Inlines.Add(languageIsEnglish ? " — deleted object." : " — удалённый объект.");
            IoC.StatusBar.MessageUI = statusBarText;
        }

        public override void OnMouseMove(AlgorithmMouseEventArgs e)
        {
            base.OnMouseMove(e);
            var hasDisplayedObject = false;
            var rib = IoC.Navigator.HitTestVisibleRib(e);
            var ribItem = IoC.Navigator.HitTestVisibleRibItem(e);
            if (ribItem != null)
            {
                // Hovering the same object leaves the tooltip as it is and also skips the close
                // step below.
                if (_activeObjectId == ribItem.Id)
                    return;

                _activeObjectId = ribItem.Id;
                var toolTipInfo = ribItem.ToolTipInfo ?? string.Empty;
                if (!string.IsNullOrEmpty(toolTipInfo))
                {
                    // The header appears only for objects highlighted as changed; added or deleted
                    // objects show the text alone.
                    var header = ribItem.AuraColor == HighlightModes.Changed ? _tooltipHeader : string.Empty;
                    _toolTipForm.DisplayToolTip(toolTipInfo, header, "");
                    hasDisplayedObject = true;
                }
            }
            else if (rib != null)
            {
                if (_activeObjectId == rib.Id)
                    return;

                _activeObjectId = rib.Id;
                var toolTipInfo = rib.ToolTipInfo ?? string.Empty;
                if (!string.IsNullOrEmpty(toolTipInfo))
                {
                    var header = rib.AuraColor == HighlightModes.Changed ? _tooltipHeader : string.Empty;
                    _toolTipForm.DisplayToolTip(toolTipInfo, header, "");
                    hasDisplayedObject = true;
                }
            }

            // Reached when nothing is hit or the hit object has no tooltip text. The tooltip
            // closes and the id resets, so an object without text is checked again on every move.
            if (!hasDisplayedObject)
            {
                _toolTipForm.IsOpen = false;
                _activeObjectId = Guid.Empty;
            }
        }

        protected override void FinishOrCancel(IAlgorithm newAlgo = null)
        {
            var panelsService = IoC.Shell?.PanelContainer;
            new ClearSelectionCommand().Execute();
            _toolTipForm.HideToolTip();
            // Removes the objects created for the comparison and the highlights, then re-enables
            // the display modes that CompareSettings recorded.
            CompareSettings.DeleteTemporaryObjects();
            IoC.Scene.DisableDisplayMode(CompareSchemesMode.ModeId);
            CompareSettings.EnableDisplayModes();

            if (_previousPanelId != null)
                panelsService?.SetCurrentPanel(_previousPanelId.Value);
            panelsService?.RemovePanel(CompareSchemesPanel.Default.Id);
            IoC.StatusBar.Message = string.Empty;

            // The base call runs last, after all comparison state has been torn down.
            base.FinishOrCancel(newAlgo);
        }

        /// <summary>
        /// Same priority index, 10, as EditAlgorithm.
        /// </summary>
        public double PriorityIndex => 10;
    }
}
