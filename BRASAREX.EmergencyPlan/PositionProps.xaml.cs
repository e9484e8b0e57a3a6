/*
 * Provides a property-panel section for scene nodes whose ItemCode marks them as positions or
 * position copies. Initialize snapshots the selected nodes and fills each control from the first
 * one. Where the nodes disagree, the control shows a neutral value: empty, "...", null,
 * Transparent or unchecked. Save walks the same snapshot and writes back only controls holding a
 * definite value, so neutral controls leave each node's own value alone; it then re-renders the
 * linked ribs, copies and main position. A shell event re-runs Initialize, and changing the
 * accident type suggests a border colour unless Initialize made the change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    //Кусок Свойств Позиции
    internal partial class PositionProps : IVisualObjectPropertiesSection
    {
        /// <summary>
        /// Raised by TbNameLostFocus after the name text has been written to the nodes.
        /// </summary>
        public static readonly Guid ChangePositionNumberEventId = new Guid("c15543de-721f-4f40-a39c-c1ea76911924");
        /// <summary>
        /// Handled in RegisterEventHandlers; when it is raised, the panel reloads its controls.
        /// </summary>
        public static readonly Guid ChangePositionEventId = new Guid("d7193ddb-8cff-412c-8b74-e062f07f7c83");
        /// <summary>
        /// Set while Initialize selects the accident type, so that CbAccidentTypeChanged does not
        /// replace the node's stored border colour with the default colour for that type.
        /// </summary>
        private bool _accidentTypeIsChangingProgrammatically;
        /// <summary>
        /// Placeholder for differing values. Save compares the scenario number against it, so "..."
        /// is never stored as a real number.
        /// </summary>
        public const string MultiValueStr = "...";
        /// <summary>
        /// First node of the snapshot. It is the reference value for every "all equal" check and
        /// for actions on a single node.
        /// </summary>
        private INode _editedNode;
        /// <summary>
        /// Selection snapshot taken in Initialize. Save, TbNameLostFocus and GoToMainPosition act
        /// on this snapshot, not on the current selection.
        /// </summary>
        private readonly List<INode> _editedNodes = new List<INode>();
        /// <summary>
        /// User vent modes sorted by DisplayName. Bound to the vent-mode combo and passed to the
        /// VentMode and SetVentMode lookups.
        /// </summary>
        private readonly SmartCollection<UserVentMode> _ventModes = new SmartCollection<UserVentMode>();

        public PositionProps()
        {
            InitializeComponent();
        }

        public Guid Id => new Guid("75ae862b-2f22-4226-8c5f-50b324554c14");

        public double OrderIndex => 1.0;

        public string DisplayName => IoC.LanguageIsEnglish ? "Hazard Properties" : "Свойства позиции";

        public Guid TabId => new Guid("409c242f-a256-4a23-875d-f8d742bfb552");

        public string TabDisplayName => IoC.Language.Text(CommonUITextModule.CommonId);

        public double TabOrderIndex => 1.0;

        public bool PanelIsVisible { get; set; }

        public System.Windows.FrameworkElement UI => this;

        /// <summary>
        /// Returns true only for an INode whose ItemCode is the Position or PositionCopy code; any
        /// other object returns false.
        /// </summary>
        public bool IsApplicable(IVisualObject visualObject)
        {
            return visualObject is INode && (((INode)visualObject).ItemCode == Position.CodeValue || ((INode)visualObject).ItemCode == PositionCopy.CodeValue);
        }

        public bool IsResizable => false;

        /// <summary>
        /// Re-evaluated on every read against IoC.Scene.SelectedObjects.
        /// </summary>
        private IEnumerable<INode> SelectedNodes => from node in IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<INode>() select node;

        /// <summary>
        /// Each call adds another handler. Initialize reads SelectedNodes and ignores its argument,
        /// so the reload shows the current selection.
        /// </summary>
        public void RegisterEventHandlers()
        {
            IoC.Shell.OnShellEvent += (o, e) =>
            {
                if (e.EventId != ChangePositionEventId)
                {
                    return;
                }

                Initialize(_editedNode);
            };
        }

        public void Initialize(IVisualObject visualObject)
        {
            _editedNodes.Clear();
            _editedNodes.AddRange(SelectedNodes);
            // With no applicable node the snapshot stays empty, so Save and TbNameLostFocus then
            // do nothing, while the controls keep their earlier contents.
            if (!_editedNodes.Any())
            {
                return;
            }

            // Must run before the vent-mode lookups below, which search _ventModes.
            PopulateVentModes();
            _editedNode = _editedNodes.First();
            // Fills the font list with system font family names, sorted alphabetically.
            _cbFontFamily.ItemsSource = from f in Fonts.SystemFontFamilies select f.Source into n
                orderby n
                select n;

            // When names differ the field is left empty rather than "...". Save skips a blank
            // name, so each node keeps its own name.
            if (_editedNodes.All(n => PositionProperties.Name(n) == PositionProperties.Name(_editedNode)))
            {
                _tbNumber.Text = PositionProperties.Name(_editedNode);
            }
            else
            {
                _tbNumber.Text = string.Empty;
            }

            if (_editedNodes.All(n => PositionProperties.Description(n) == PositionProperties.Description(_editedNode)))
            {
                // A single node with a blank description shows gray placeholder text. Several
                // nodes that share a blank description show it as it is.
                if (_editedNodes.Count == 1 && string.IsNullOrWhiteSpace(PositionProperties.Description(_editedNode)))
                {
                    _tbName.Text = IoC.Language.Text(PositionPropsText.IsEmptyId);
                    _tbName.Foreground = Brushes.Gray;
                }
                else
                {
                    _tbName.Text = PositionProperties.Description(_editedNode);
                    _tbName.Foreground = Brushes.Black;
                }
            }
            else
            {
                _tbName.Text = MultiValueStr;
            }

            // Save keeps each node's number when the field shows "...", and clears the numbers
            // when it is empty.
            if (_editedNodes.All(n => PositionProperties.ScenarioNumber(n) == PositionProperties.ScenarioNumber(_editedNode)))
            {
                _tbScenarioNumber.Text = PositionProperties.ScenarioNumber(_editedNode);
            }
            else if (_editedNodes.Count > 1)
            {
                _tbScenarioNumber.Text = MultiValueStr;
            }
            else
            {
                _tbScenarioNumber.Text = string.Empty;
            }

            var ventMode = PositionProperties.VentMode(_editedNode, _ventModes);
            // Vent modes are compared by Id. A null selection means mixed values, and Save then
            // leaves vent modes unchanged.
            if (_editedNodes.All(n => PositionProperties.VentMode(n, _ventModes).Id == ventMode.Id))
            {
                _cbVentMode.SelectedItem = ventMode;
            }
            else
            {
                _cbVentMode.SelectedItem = null;
            }

            if (_editedNodes.All(n => PositionProperties.IsForAllRibs(n) == PositionProperties.IsForAllRibs(_editedNode)))
            {
                _cbIsAppliedToAllRibs.IsChecked = PositionProperties.IsForAllRibs(_editedNode);
            }
            else
            {
                // Null is the indeterminate checkbox state. Save writes this flag only when the
                // box is not null.
                _cbIsAppliedToAllRibs.IsChecked = null;
            }

            _accidentTypeIsChangingProgrammatically = true;
            if (_editedNodes.All(n => PositionProperties.AccidentType(n) == PositionProperties.AccidentType(_editedNode)))
            {
                // Selects the ComboBoxItem whose Tag equals the node's accident type, or null if
                // no item matches.
                _cbAccidentType.SelectedItem = _cbAccidentType.Items.Cast<ComboBoxItem>()
                    .FirstOrDefault(i => (AccidentTypes)i.Tag == PositionProperties.AccidentType(_editedNode));
            }
            else
            {
                _cbAccidentType.SelectedItem = null;
            }
            _accidentTypeIsChangingProgrammatically = false;

            if (_editedNodes.All(n => PositionProperties.Background(n) == PositionProperties.Background(_editedNode)))
            {
                _cpBackground.SelectedColor = PositionProperties.Background(_editedNode);
            }
            else
            {
                // Transparent stands for mixed colours. Save writes only colours other than
                // Transparent, so each node keeps its own colour.
                _cpBackground.SelectedColor = Colors.Transparent;
            }

            if (_editedNodes.All(n => PositionProperties.SameBackground(n) == PositionProperties.SameBackground(_editedNode)))
            {
                _cbSameBackground.IsChecked = PositionProperties.SameBackground(_editedNode);
            }
            else
            {
                _cbSameBackground.IsChecked = null;
            }

            if (_editedNodes.All(n => PositionProperties.BorderColor(n) == PositionProperties.BorderColor(_editedNode)))
            {
                _cpBorderColor.SelectedColor = PositionProperties.BorderColor(_editedNode);
            }
            else
            {
                _cpBorderColor.SelectedColor = Colors.Transparent;
            }

            // Radii match within 0.01 pixels. The field shows a diameter in mm: a 10 px radius
            // shows as 2 × FromPixelToMm(10). Save reverses this as FromMmToPixel(d) / 2.
            if (_editedNodes.All(n => Math.Abs(PositionProperties.Radius(n) - PositionProperties.Radius(_editedNode)) < 0.01))
            {
                _tbDiameter.SetSelectedValue(2.0 * Conversions.FromPixelToMm(PositionProperties.Radius(_editedNode)));
            }
            else
            {
                _tbDiameter.SetSelectedValue(null);
            }

            if (_editedNodes.All(n => PositionProperties.VentType(n) == PositionProperties.VentType(_editedNode)))
            {
                // If the shared type is neither Reversed nor Regular, both radio buttons keep
                // their previous state.
                if (PositionProperties.VentType(_editedNode) == VentTypes.Reversed)
                {
                    _rbReversed.IsChecked = true;
                }
                else if (PositionProperties.VentType(_editedNode) == VentTypes.Regular)
                {
                    _rbRegular.IsChecked = true;
                }
            }
            else
            {
                // With both buttons unchecked, Save does not touch the vent type.
                _rbRegular.IsChecked = false;
                _rbReversed.IsChecked = false;
            }

            if (_editedNodes.All(n => PositionProperties.FontFamily(n) == PositionProperties.FontFamily(_editedNode)))
            {
                _cbFontFamily.Text = PositionProperties.FontFamily(_editedNode);
            }
            else
            {
                // Empty text means mixed fonts, and Save skips a blank font name.
                _cbFontFamily.Text = "";
            }

            // The jump button is shown only for a single node that has a main-position id.
            if (_editedNodes.Count == 1)
            {
                if (PositionProperties.MainPositionId(_editedNode) != null)
                {
                    _btGoToMainPosition.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    _btGoToMainPosition.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
            else
            {
                _btGoToMainPosition.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        public ISceneCommand Save()
        {
            var editedNodes = _editedNodes.ToList();
            for (int i = 0; i < editedNodes.Count; i++)
            {
                INode editedNode = editedNodes[i];
                // Applied to every node, so saving several nodes with one name gives them all that
                // name.
                if (!string.IsNullOrWhiteSpace(_tbNumber.Text))
                {
                    PositionProperties.SetName(editedNode, _tbNumber.Text.Trim());
                }

                var number = _tbScenarioNumber.Text.Trim();
                // After Trim, a blank field clears the number ("  " becomes "" and is stored as
                // ""), while "..." leaves each node's number unchanged.
                if (!string.IsNullOrEmpty(number) && number != MultiValueStr)
                {
                    PositionProperties.SetScenarioNumber(editedNode, number);
                }
                else if (number != MultiValueStr)
                {
                    PositionProperties.SetScenarioNumber(editedNode, "");
                }

                if (_cbVentMode.SelectedItem != null)
                {
                    // Relies on the combo's SelectedValue being the mode's Guid, which SetVentMode
                    // looks up in _ventModes.
                    PositionProperties.SetVentMode(editedNode, (Guid)_cbVentMode.SelectedValue, _ventModes);
                }

                if (_cbSameBackground.IsChecked != null)
                {
                    PositionProperties.SetSameBackground(editedNode, _cbSameBackground.IsChecked == true);
                }

                if (_cpBackground.SelectedColor != Colors.Transparent)
                {
                    PositionProperties.SetBackground(editedNode, _cpBackground.SelectedColor);
                }

                if (_cpBorderColor.SelectedColor != Colors.Transparent)
                {
                    PositionProperties.SetBorderColor(editedNode, _cpBorderColor.SelectedColor);
                }

                if (_rbReversed.IsChecked == true || _rbRegular.IsChecked == true)
                {
                    PositionProperties.SetVentType(editedNode, _rbReversed.IsChecked == true ? VentTypes.Reversed : VentTypes.Regular);
                }

                if (_cbIsAppliedToAllRibs.IsChecked != null)
                {
                    PositionProperties.SetIsForAllRibs(editedNode, _cbIsAppliedToAllRibs.IsChecked == true);
                }

                if (_cbAccidentType.SelectedItem != null)
                {
                    PositionProperties.SetAccidentType(editedNode, (AccidentTypes)((ComboBoxItem)_cbAccidentType.SelectedItem).Tag);
                }

                // Parses the text first, so the value checked below matches what the user typed.
                // The diameter in mm is stored as a pixel radius.
                _tbDiameter.ReadSelectedValueFromText();
                if (_tbDiameter.SelectedValue.HasValue && _tbDiameter.SelectedValueIsValid())
                {
                    PositionProperties.SetRadius(editedNode, Conversions.FromMmToPixel(_tbDiameter.SelectedValue.Value) / 2.0);
                }

                if (!string.IsNullOrWhiteSpace(_cbFontFamily.Text))
                {
                    PositionProperties.SetFontFamily(editedNode, _cbFontFamily.Text.Trim());
                }

                // Re-renders every rib linked to the position; a rib id with no rib in the scene
                // is skipped. Copies and the main position are re-rendered next.
                foreach (var positionRib in PositionProperties.Ribs(editedNode))
                {
                    var rib = IoC.Scene.Rib(positionRib.RibId);
                    rib?.Render(false);
                }
                PositionProperties.Copies(editedNode).ForEach(p => p.Render(false));
                PositionProperties.MainPosition(editedNode).Render(false);
            }

            // No scene command is returned; the changes have already been applied to the nodes
            // above.
            return null;
        }

        private void PopulateVentModes()
        {
            _ventModes.Clear();
            // Keeps only UserVentMode entries, ordered by DisplayName.
            _ventModes.AddRange(from m in VentModeService.Default.VentModes.OfType<UserVentMode>() orderby m.DisplayName select m);
            _cbVentMode.ItemsSource = _ventModes;
        }

        /// <summary>
        /// Handles user changes only. It sets the border picker to red for Fire, blue for Flood and
        /// black for Other, and leaves it alone for any other type. The colour reaches the nodes
        /// only on Save.
        /// </summary>
        private void CbAccidentTypeChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_accidentTypeIsChangingProgrammatically)
            {
                return;
            }

            if (_cbAccidentType.SelectedItem == null)
            {
                return;
            }

            switch ((AccidentTypes)((ComboBoxItem)_cbAccidentType.SelectedItem).Tag)
            {
                case AccidentTypes.Fire:
                    _cpBorderColor.SelectedColor = Colors.Red;
                    break;
                case AccidentTypes.Flood:
                    _cpBorderColor.SelectedColor = Colors.Blue;
                    break;
                case AccidentTypes.Other:
                    _cpBorderColor.SelectedColor = Colors.Black;
                    break;
            }
        }

        /// <summary>
        /// Uses the first snapshot node and does nothing without a node or a main-position id.
        /// Otherwise it moves the view to the main node and selects it through a registered
        /// command.
        /// </summary>
        private void GoToMainPosition(object sender, System.Windows.RoutedEventArgs e)
        {
            var node = _editedNodes.FirstOrDefault();
            if (node == null)
            {
                return;
            }

            var mainNodeId = PositionProperties.MainPositionId(node);
            if (mainNodeId == null)
            {
                return;
            }

            var mainNode = IoC.Scene.Node((Guid)mainNodeId);
            IoC.Scene.MoveToLocation(mainNode.Location);
            new SetSelectedObjectCommand(mainNode).Execute().Register();
        }

        /// <summary>
        /// Writes _tbNumber's trimmed text as the name of every snapshot node at once, without
        /// waiting for Save. It then raises ChangePositionNumberEventId even when the text was
        /// blank and nothing was written.
        /// </summary>
        private void TbNameLostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            foreach (INode editedNode in _editedNodes.ToList())
            {
                if (!string.IsNullOrWhiteSpace(_tbNumber.Text))
                {
                    PositionProperties.SetName(editedNode, _tbNumber.Text.Trim());
                }
            }

            IoC.Shell.RaiseShellEvent(ChangePositionNumberEventId);
        }

        private void OnEditPositionName(object sender, System.Windows.RoutedEventArgs e)
        {
            // Opens the position editor, passing null as the command parameter.
            new OpenPositionRedactorCommand().Execute(null);
        }
    }
}
