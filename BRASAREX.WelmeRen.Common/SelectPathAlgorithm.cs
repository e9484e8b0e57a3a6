/*
 * Interactive action that lets the user build a SchemaPath by clicking ribs, highlighting the path
 * and placing optional text labels at its end nodes. Start creates a fresh path. A left click
 * appends a rib through SchemaPath.AddRib, a right click removes the last segment, and Enter or
 * Escape finish, after which FinishOrCancel clears highlights, the tooltip and the labels.
 * Hovering highlights a rib that can be added and shows its RibNotification text. Derived classes
 * steer the behaviour through the virtual filters, label texts and flags, and can react to
 * SelectedPathChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace BRASAREX.WelmeRen.Common
{
    public abstract class SelectPathAlgorithm : ActionAlgorithm
    {
        /// <summary>
        /// Keeps one entry per labelling step, in creation order, holding a null label when the
        /// node's text was empty; several entries may share a node Id, hence the FindLast lookups.
        /// </summary>
        private readonly List<(Guid id, TextLabel text)> _textLabels = new List<(Guid, TextLabel)>();
        /// <summary>
        /// Ids of nodes whose labels were visible before a full rebuild; CreateTextLabel reads them
        /// to keep those labels visible afterwards.
        /// </summary>
        private readonly Dictionary<Guid, bool> _showedLabels = new Dictionary<Guid, bool>();
        /// <summary>
        /// One tooltip reused for every hovered rib.
        /// </summary>
        private readonly Tooltip _toolTipForm = new Tooltip();

        /// <summary>
        /// Выбранный путь.
        /// </summary>
        public SchemaPath SelectedPath { get; private set; }

        /// <summary>
        /// Each start begins with an empty path and an empty label list; the status bar hint is
        /// skipped when no status bar is available.
        /// </summary>
        public override void Start()
        {
            base.Start();
            SelectedPath = new SchemaPath(PrepareNotPassableRibs);
            _textLabels.Clear();
            if (IoC.StatusBar != null)
            {
                IoC.StatusBar.Message = IoC.LanguageIsEnglish ? "Click at airways that should be a part of the path (right click to cancel, Enter to finish)"
                                                              : "Щелкните по выработкам, которые должны войти в путь (правая кнопка - отмена, Enter - завершение)";
            }
        }

        /// <summary>
        /// Passed to AddRib to limit the nodes and ribs a route may pass through; null allows all.
        /// </summary>
        protected virtual Func<IRibEndNode, IRib, bool> PathFilter { get => null; }

        /// <summary>
        /// Extra condition a rib must meet, after the passability check, to be hovered or added;
        /// null accepts every passable rib.
        /// </summary>
        protected virtual Func<IRib, bool> SelectionFilter { get => null; }

        /// <summary>
        /// Produces the hover tooltip text for a rib; a null delegate or a null result shows no
        /// tooltip.
        /// </summary>
        protected virtual Func<IRib, string> RibNotification { get => null; }

        /// <summary>
        /// Decides which ends of the first rib may start a route to the second rib; null allows
        /// both.
        /// </summary>
        protected virtual Func<IRibEndNode, IRib, bool> FirstRibEndNodeFilter { get => null; }

        /// <summary>
        /// Отображать ли лейбл при клике на концевой узел в одной из выработок, входящих в путь
        /// </summary>
        protected virtual bool ShowLabelByClick => false;

        /// <summary>
        /// Подготавливать ли недопроходимые выработки
        /// </summary>
        protected virtual bool PrepareNotPassableRibs => true;

        /// <summary>
        /// Обновлять ли все лейблы при каждом изменении пути
        /// </summary>
        protected virtual bool UpdateLabelsOnPathChange => false;

        /// <summary>
        /// Отображать первый и последний лейблы 
        /// при каждом изменени пути
        /// </summary>
        protected virtual bool ShowFirstAndLastLabelsOnPathChange => false;

        /// <summary>
        /// поиск выработок только по последнему node выработкам внутри пути
        /// </summary>
        protected virtual bool FindPathOnlyFromLastNode => false;

        /// <summary>
        /// Raised after each left click that reaches AddRib, after each right click and after
        /// ClearPath, even when the path did not actually change.
        /// </summary>
        public event EventHandler SelectedPathChanged;

        public override void OnMouseDown(AlgorithmMouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // With ShowLabelByClick, a click on a node only toggles that node's label and
                // never adds a rib.
                IRibEndNode hitTest = IoC.Navigator.HitTestVisibleRibEndNode(e);
                if (hitTest != null && ShowLabelByClick)
                {
                    ToggleRibEndNodeTextLabel(hitTest);
                    return;
                }

                IRib rib = IoC.Navigator.HitTestVisibleRib(e);
                if (rib == null)
                    return;

                if (!CanAddRibToPath(rib))
                    return;


                // Highlights are removed before AddRib so that, afterwards, only the ribs still in
                // the path are highlighted again.
                UnhighlightSelectedPath();

                // Success is read from the rib count rather than AddRib's result, so an AddRib
                // that reports success without adding ribs produces no label.
                int currentRibCount = SelectedPath.Ribs.Count;
                SelectedPath.AddRib(rib, PathFilter, FirstRibEndNodeFilter, findPathOnlyFromLastNode: FindPathOnlyFromLastNode);
                int newRibCount = SelectedPath.Ribs.Count;
                bool addLabelSuccess = true;
                if (newRibCount > currentRibCount)//Произошло добавление выработки
                {
                    try
                    {
                        if (UpdateLabelsOnPathChange)
                        {
                            UpdateAllTextLabels();
                        }
                        else
                        {
                            AddTextLabel();
                        }
                    }
                    catch (EmergencyPlan.InvalidWayException)
                    {
                        //Для решения задачи 469, проверяем, что в пути нет веера
                        addLabelSuccess = false;
                    }
                }

                // When labelling throws InvalidWayException, the segment just added is removed,
                // returning the path to its state before the click.
                if (!addLabelSuccess)
                {
                    SelectedPath.RemoveLastRibPath();
                }

                SelectedPathChanged?.Invoke(this, EventArgs.Empty);

                HighlightSelectedPath();
                ShowLabels();
                return;
            }
            // A right click removes one segment; on an empty path RemoveLastRibPath does nothing
            // but the event is still raised.
            if (e.RightButton == MouseButtonState.Pressed)
            {
                UnhighlightSelectedPath();
                SelectedPath.RemoveLastRibPath();
                SelectedPathChanged?.Invoke(this, EventArgs.Empty);
                if (UpdateLabelsOnPathChange)
                {
                    UpdateAllTextLabels();
                }
                else
                {
                    // Removes only the newest label entry, which pairs with the segment just
                    // removed when labels are added one step at a time.
                    RemoveLastTextLabel();
                }

                if (SelectedPath.Ribs.Any())
                {
                    HighlightSelectedPath();
                }

                ShowLabels();
            }
        }

        /// <summary>
        /// Label text for the newest end node when labels are added one at a time; null or empty
        /// means no label is drawn.
        /// </summary>
        protected virtual string CurrentPathValue { get => null; }

        /// <summary>
        /// Label text for a given node during a full rebuild; the default returns null, so no
        /// labels are drawn.
        /// </summary>
        protected virtual string GetPathValueByEndNode(IRibEndNode ribEndNode)
        {
            return null;
        }

        /// <summary>
        /// При клике по узлу выработки включить или отключить отображение его лейбла
        /// </summary>
        /// <param name="clickedRibEndNode"></param>
        private void ToggleRibEndNodeTextLabel(IRibEndNode clickedRibEndNode)
        {
            // When no entry matches, FindLast returns the default tuple, whose text is null, so
            // clicks on unlabelled nodes are ignored; otherwise the newest entry for the node is
            // toggled.
            var labelWithRibEndNode = _textLabels.FindLast(l => l.id == clickedRibEndNode.Id);
            var textLabel = labelWithRibEndNode.text;
            if (textLabel == null)
            {
                return;
            }
            textLabel.IsShow = !textLabel.IsShow;
            textLabel.Render(false);
        }

        /// <summary>
        /// Display labels according to setting
        /// </summary>
        protected void ShowLabels()
        {
            // Outside first-and-last mode, only the label of the path's current last end node is
            // forced visible, and the other labels keep their state.
            if (ShowFirstAndLastLabelsOnPathChange)
            {
                ShowFirstAndLastLabels();
            }
            else
            {
                var labelWithLastRibEndNode = _textLabels.FindLast(l => l.id == SelectedPath.LastEndNode.Id);
                var lastLabel = labelWithLastRibEndNode.text;
                if (lastLabel == null)
                {
                    return;
                }
                lastLabel.IsShow = true;
                lastLabel.Render(false);
            }
        }

        /// <summary>
        /// Отображает первый и последний лейблы при
        /// каждом изменени пути
        /// </summary>
        protected void ShowFirstAndLastLabels(bool changeOnlyFirstAndLast = false)
        {
            // Unless changeOnlyFirstAndLast is true, every label is hidden first, leaving only the
            // first and last entries visible. On an empty list, FirstOrDefault and LastOrDefault
            // give null labels and nothing is shown.
            if (!changeOnlyFirstAndLast)
            {
                _textLabels.ForEach(text =>
                {
                    if (text.text is null)
                    {
                        return;
                    }

                    text.text.IsShow = false;
                    text.text.Render(false);
                });
            }

            if (SelectedPath.Ribs.Count < 1)
            {
                return;
            }
            var lastAndFirstLabels = _textLabels.FirstOrDefault();
            var firstLabel = lastAndFirstLabels.text;
            if (firstLabel != null)
            {
                firstLabel.IsShow = true;
                firstLabel.Render(false);
            }
            var lastLabel = _textLabels.LastOrDefault().text;
            if (lastLabel is null)
            {
                return;
            }

            lastLabel.IsShow = true;
            lastLabel.Render(false);
        }

        /// <summary>
        /// Order matters: the visible node Ids are saved before RemoveAllTextLabels empties the
        /// list, and the rebuild then reads them.
        /// </summary>
        protected void UpdateAllTextLabels()
        {
            UpdateShowedLabels();
            RemoveAllTextLabels();
            AddAllTextLabels();
        }

        /// <summary>
        /// Collects the Ids of entries whose label exists and is shown; repeated Ids collapse into
        /// one key.
        /// </summary>
        private void UpdateShowedLabels()
        {
            _showedLabels.Clear();
            foreach (var (id, label) in _textLabels)
            {
                if (!(label?.IsShow ?? false))
                {
                    continue;
                }

                if (_showedLabels.ContainsKey(id))
                {
                    _showedLabels[id] = true;
                }
                else
                {
                    _showedLabels.Add(id, true);
                }
            }
        }

        /// <summary>
        /// Labels every node along the path, starting at FirstEndNode and crossing each rib to its
        /// other end; for ribs A (1 to 2) and B (2 to 3) the nodes are 1, 2 and 3. An empty path
        /// has a null first node, so nothing is added.
        /// </summary>
        private void AddAllTextLabels()
        {
            var node = SelectedPath.FirstEndNode;
            AddTextLabel(node);
            foreach (var rib in SelectedPath.Ribs)
            {
                node = node == rib.FromNode ? rib.ToNode : rib.FromNode;
                AddTextLabel(node);
            }
        }

        /// <summary>
        /// Добавляет в список компонентов на схеме текстовый комментарий в узел последней выработки
        /// </summary>
        private void AddTextLabel()
        {
            // A one-rib path gets no label here; each later segment adds one entry for the new
            // last end node.
            if (SelectedPath.Ribs.Count < 2)
                return;

            IRibEndNode node = SelectedPath.LastEndNode;

            CreateTextLabel(node, CurrentPathValue);
        }

        private void AddTextLabel(IRibEndNode ribEndNode)
        {
            CreateTextLabel(ribEndNode, GetPathValueByEndNode(ribEndNode));
        }

        /// <summary>
        /// A null node records nothing, and empty text records an entry with a null label. A drawn
        /// label sits above the node, raised by the node radius plus 5. It is visible whenever
        /// ShowLabelByClick is off; otherwise it is visible only if that node's label was shown
        /// before the last rebuild.
        /// </summary>
        private void CreateTextLabel(IRibEndNode ribEndNode, string text)
        {
            if (ribEndNode is null)
            {
                return;
            }

            TextLabel textLabel = string.IsNullOrEmpty(text)
                ? null
                : new TextLabel(text, 12)
                {
                    Location = new Point(ribEndNode.Location.X, ribEndNode.Location.Y - ribEndNode.Radius - 5)
                    ,
                    IsShow = !ShowLabelByClick || _showedLabels.ContainsKey(ribEndNode.Id)
                };

            _textLabels.Add((ribEndNode.Id, textLabel));

            if (textLabel is null)
            {
                return;
            }

            IoC.Scene.AddVisualObject(textLabel);
            textLabel.Render(false);
        }
        /// <summary>
        /// Удаляем комментарии на узлах
        /// </summary>
        private void RemoveAllTextLabels()
        {
            // Removes entries one by one from the end, taking each drawn label out of the scene.
            while (_textLabels.Any())
            {
                RemoveLastTextLabel();
            }
        }

        /// <summary>
        /// Удаляем последний комментарий
        /// </summary>
        private void RemoveLastTextLabel()
        {
            if (!_textLabels.Any()) return;
            var lastTextObject = _textLabels.Last();
            if (lastTextObject.text != null)
            {
                IoC.Scene.RemoveVisualObject(lastTextObject.text);
            }
            _textLabels.Remove(lastTextObject);
        }

        /// <summary>
        /// Covers only ribs in the path; a separately hovered rib is handled by UnhighlightLastRib.
        /// </summary>
        private void HighlightSelectedPath()
        {
            foreach (var rib in SelectedPath.Ribs)
            {
                IVisualObject visualObject = rib;
                visualObject.IsHighlighted = true;
                visualObject.Render();
            }
        }

        private void UnhighlightSelectedPath()
        {
            foreach (var rib in SelectedPath.Ribs)
            {
                IVisualObject visualObject = rib;
                visualObject.IsHighlighted = false;
                visualObject.Render();
            }
        }

        /// <summary>
        /// Highlights are cleared before the segments are removed, because UnhighlightSelectedPath
        /// only reaches ribs still in the path.
        /// </summary>
        protected void ClearPath()
        {
            RemoveAllTextLabels();
            UnhighlightSelectedPath();
            while (SelectedPath.Ribs.Any())
            {
                SelectedPath.RemoveLastRibPath();
            }

            SelectedPathChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The rib highlighted under the mouse; if it also belongs to the path, moving away keeps
        /// its highlight.
        /// </summary>
        private IRib _highlightedRib;
        /// <summary>
        /// SelectedPath is null until Start runs, hence the null checks. A rib that cannot be added
        /// never becomes the hovered rib: only its notification text is shown, and the previously
        /// hovered rib stays highlighted. Staying on the same rib keeps the tooltip open.
        /// </summary>
        public override void OnMouseMove(AlgorithmMouseEventArgs e)
        {
            base.OnMouseMove(e);

            bool messageOpened = false;
            var rib = IoC.Navigator.HitTestVisibleRib(e);

            if (rib == null)
            {
                if (_highlightedRib != null && SelectedPath != null && !SelectedPath.Ribs.Contains(_highlightedRib))
                {
                    UnhighlightLastRib();
                }
                _toolTipForm.IsOpen = false;
                return;
            }

            if (rib != _highlightedRib)
            {
                if (!CanAddRibToPath(rib))
                {
                    var text = RibNotification?.Invoke(rib);
                    if (text != null)
                    {
                        _toolTipForm.DisplayToolTip(text);
                        messageOpened = true;
                    }
                    if (!messageOpened)
                    {
                        _toolTipForm.IsOpen = false;
                    }
                    return;
                }

                if (_highlightedRib != null && SelectedPath != null && !SelectedPath.Ribs.Contains(_highlightedRib))
                {
                    UnhighlightLastRib();
                }

                var tooltip = RibNotification?.Invoke(rib);
                if (tooltip != null)
                {
                    _toolTipForm.DisplayToolTip(tooltip);
                    messageOpened = true;
                }
                _highlightedRib = rib;
                _highlightedRib.IsHighlighted = true;
                _highlightedRib.Render();
            }
            else
            {
                messageOpened = true;
            }

            if (!messageOpened)
            {
                _toolTipForm.IsOpen = false;
            }
        }

        private void UnhighlightLastRib()
        {
            if (_highlightedRib == null)
            {
                return;
            }

            _highlightedRib.IsHighlighted = false;
            _highlightedRib.Render();
            _highlightedRib = null;
        }

        /// <summary>
        /// Not-passable ribs are refused whatever SelectionFilter says; without a filter, every
        /// passable rib is accepted.
        /// </summary>
        private bool CanAddRibToPath(IRib rib)
        {
            return !SchemaPath.RibIsNotPassable(rib) && (SelectionFilter == null || SelectionFilter(rib));
        }

        /// <summary>
        /// Enter and Escape both finish the action and report the key as handled; Escape first
        /// turns off two scene display modes. Other keys go to the base handler.
        /// </summary>
        public override bool OnKeyDown(AlgorithmKeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Finish();
                return true;
            }
            else if (e.Key == Key.Escape)
            {
                IoC.Scene.DisableDisplayMode(new Guid("da14e201-8a6d-4707-bb34-8b8e79deba22"));//EvacuationExits
                IoC.Scene.DisableDisplayMode(new Guid("e21abb67-043f-4b5d-b04f-da68435ed260"));//EvacuationRescueDetachmentEquipment
                Finish();
                return true;
            }
            return base.OnKeyDown(e);
        }

        /// <summary>
        /// Clears the tooltip, both kinds of highlight and all labels before the base finish;
        /// SelectedPath itself is left as it is.
        /// </summary>
        protected override void FinishOrCancel(IAlgorithm newAlgo = null)
        {
            _toolTipForm.HideToolTip();
            UnhighlightSelectedPath();
            UnhighlightLastRib();
            RemoveAllTextLabels();
            base.FinishOrCancel(newAlgo: newAlgo);
        }
    }
}
