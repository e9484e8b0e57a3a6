namespace BRASAREX.SchemaEditor {
    using BRASAREX.WelmeRen.Common;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    
    
    /// <summary>
    /// RibGeneralProps
    /// </summary>
    internal partial class RibGeneralProps : System.Windows.Controls.UserControl, BRASAREX.WelmeRen.Common.IVisualObjectPropertiesSection {
        
        
        public const string MultiValueStr = "...";
        
        public const string ThicknessErrorMsgEng = "The airway thickness must not be less than the border thickness";
        
        public const string ThicknessErrorMsgRus = "Ширина выработки не может быть меньше толщины ее границ";
        
        private readonly List<IRib> _editedRibs = new List<IRib>();
        
        public RibGeneralProps() {
            InitializeComponent();
            
            _tbRibThickness.AddValidationRule((double? ribThickness) => {
                var borderThickness = _tbRibBorderThickness.SelectedValue;
                if (borderThickness.HasValue && ribThickness - 2d * borderThickness.Value < 0.1) {
                    return new CheckResult(true, IoC.LanguageIsEnglish ? ThicknessErrorMsgEng : ThicknessErrorMsgRus);
                }
                return new CheckResult(false, "");
            });
            
            _tbRibBorderThickness.AddValidationRule((double? ribBorderThickness) => {
                var ribThickness = _tbRibThickness.SelectedValue;
                if (ribThickness.HasValue && ribThickness.Value - 2 * ribBorderThickness < 0.1) {
                    return new CheckResult(true, IoC.LanguageIsEnglish ? ThicknessErrorMsgEng : ThicknessErrorMsgRus);
                }
                return new CheckResult(false, "");
            });
        }
        
        public Guid Id {
            get { return new Guid("88b6a862-43eb-435e-93bf-318d90271695"); }
        }
        
        public double OrderIndex {
            get { return 1d; }
        }
        
        public string DisplayName {
            get { return IoC.LanguageIsEnglish ? "General Properties" : "Общие свойства"; }
        }
        
        public Guid TabId {
            get { return new Guid("900c516b-1ecc-4afd-8b90-dbeed5cbd22a"); }
        }
        
        public string TabDisplayName {
            get { return IoC.Language.Text(CommonUITextModule.CommonId); }
        }
        
        public double TabOrderIndex {
            get { return 1d; }
        }
        
        public FrameworkElement UI {
            get { return this; }
        }
        
        public bool IsApplicable(IVisualObject visualObject) {
            var rib = visualObject as IRib;
            if (rib == null) {
                return false;
            }
            return !rib.HasInnerNodeSelected;
        }
        
        private IEnumerable<IRib> SelectedRibs {
            get { return IoC.Scene.SelectedObjects.OfType<IRib>(); }
        }
        
        public void RegisterEventHandlers() {
        }
        
        public void Initialize(IVisualObject visualObject) {
            _editedRibs.Clear();
            _editedRibs.AddRange(SelectedRibs);
            if (!_editedRibs.Any()) {
                return;
            }
            
            var firstRib = _editedRibs.First();
            
            if (_editedRibs.All(r => r.Name == firstRib.Name)) {
                _tbName.Text = firstRib.Name;
            } else if (_editedRibs.Count > 1) {
                _tbName.Text = MultiValueStr;
            } else {
                _tbName.Text = "";
            }
            
            if (_editedRibs.All(r => r.Number == firstRib.Number)) {
                _tbNumber.Text = firstRib.Number;
            } else if (_editedRibs.Count > 1) {
                _tbNumber.Text = MultiValueStr;
            } else {
                _tbNumber.Text = "";
            }
            
            if (_editedRibs.All(r => (int)r.Thickness == (int)firstRib.Thickness)) {
                _tbRibThickness.SetSelectedValue(Conversions.FromPixelToMm(firstRib.Thickness));
            } else {
                _tbRibThickness.SetSelectedValue(null);
            }
            
            if (_editedRibs.All(r => (int)r.BorderThickness == (int)firstRib.BorderThickness)) {
                _tbRibBorderThickness.SetSelectedValue(Conversions.FromPixelToMm(firstRib.BorderThickness));
            } else {
                _tbRibBorderThickness.SetSelectedValue(null);
            }
            
            if (_editedRibs.All(r => r.HasDottedBorder == firstRib.HasDottedBorder)) {
                _cbHasDottedBorder.IsChecked = firstRib.HasDottedBorder;
            } else {
                _cbHasDottedBorder.IsChecked = null;
            }
            
            if (_editedRibs.All(r => r.IsVertical == firstRib.IsVertical)) {
                _cbRibIsVertical.IsChecked = firstRib.IsVertical;
            } else {
                _cbRibIsVertical.IsChecked = null;
            }
            
            if (_editedRibs.All(r => r.IgnoresColorTemplates == firstRib.IgnoresColorTemplates)) {
                _cbLayerColor.IsChecked = firstRib.IgnoresColorTemplates;
            } else {
                _cbLayerColor.IsChecked = null;
            }
            
            var startDate = string.IsNullOrEmpty(firstRib.StartDate) ? CommonUtils.GetFirstMonthDate() : firstRib.StartDate;
            if (_editedRibs.All(r => r.StartDate == startDate)) {
                _datetimePanelAppearance.SetDateTime(startDate, false);
            } else if (_editedRibs.Count > 1) {
                _datetimePanelAppearance.SetDateTime((string)null, true);
            } else {
                _datetimePanelAppearance.SetDateTime(startDate, false);
            }
            
            if (_editedRibs.All(r => r.EndDate == firstRib.EndDate)) {
                _datetimePanelDisappearance.SetDateTime(firstRib.EndDate, false);
            } else if (_editedRibs.Count > 1) {
                _datetimePanelDisappearance.SetDateTime((string)null, true);
            } else {
                _datetimePanelDisappearance.SetDateTime(string.Empty, false);
            }
            
            PopulateLayers();
        }
        
        private void PopulateLayers() {
            var firstRib = _editedRibs.FirstOrDefault();
            if (firstRib == null) {
                return;
            }
            
            var sameLayer = _editedRibs.All(r => r.Layer == firstRib.Layer);
            
            _cbLayer.Items.Clear();
            var layers = IoC.Scene.Layers.OrderByDescending(l => l.OrderIndex).ToList();
            for (int index = 0; index < layers.Count; index++) {
                var layer = layers[index];
                _cbLayer.Items.Add(new ComboBoxItem { Content = layer.DisplayName, Tag = layer });
                if (sameLayer && firstRib.Layer == layer) {
                    _cbLayer.SelectedIndex = index;
                }
            }
        }
        
        public ISceneCommand Save() {
            var command = new ContainerCommand(IoC.LanguageIsEnglish ? "Editing airways" : "Редактирование выработок");
            
            foreach (var rib in _editedRibs) {
                if (!string.IsNullOrWhiteSpace(_tbName.Text) && _tbName.Text.Trim() != MultiValueStr) {
                    rib.Name = _tbName.Text.Trim();
                } else if (_tbName.Text.Trim() != MultiValueStr) {
                    rib.Name = "";
                }
                
                if (!string.IsNullOrWhiteSpace(_tbNumber.Text) && _tbNumber.Text.Trim() != MultiValueStr) {
                    rib.Number = _tbNumber.Text.Trim();
                } else if (_tbNumber.Text.Trim() != MultiValueStr) {
                    rib.Number = "";
                }
                
                _tbRibThickness.ReadSelectedValueFromText();
                if (_tbRibThickness.SelectedValue.HasValue && _tbRibThickness.SelectedValueIsValid()) {
                    rib.Thickness = Conversions.FromMmToPixel(_tbRibThickness.SelectedValue.Value);
                }
                
                _tbRibBorderThickness.ReadSelectedValueFromText();
                if (_tbRibBorderThickness.SelectedValue.HasValue && _tbRibBorderThickness.SelectedValueIsValid()) {
                    rib.BorderThickness = Conversions.FromMmToPixel(_tbRibBorderThickness.SelectedValue.Value);
                }
                
                var selectedItem = _cbLayer.SelectedItem as ComboBoxItem;
                if (selectedItem != null) {
                    var layer = selectedItem.Tag as ILayer;
                    if (rib.Layer != layer) {
                        command.Add(new ChangeObjectLayerLevelCommand(rib, layer.CurrentLevel));
                    }
                }
                
                var startDate = string.IsNullOrEmpty(_datetimePanelAppearance.ResultDateTime)
                    ? CommonUtils.GetFirstMonthDate()
                    : _datetimePanelAppearance.ResultDateTime;
                var startIsMulti = _datetimePanelAppearance.ResultIsMulti;
                var endDate = _datetimePanelDisappearance.ResultDateTime;
                var endIsMulti = _datetimePanelDisappearance.ResultIsMulti;
                
                if (!string.IsNullOrEmpty(startDate) && !startIsMulti) {
                    rib.StartDate = startDate;
                } else if (!startIsMulti) {
                    rib.StartDate = string.Empty;
                }
                
                if (!string.IsNullOrEmpty(endDate) && !endIsMulti) {
                    rib.EndDate = endDate;
                    foreach (var ribItem in rib.Items) {
                        var itemEndDate = CommonUtils.StringToDatetime(ribItem.EndDate);
                        var ribEndDate = CommonUtils.StringToDatetime(endDate);
                        if (itemEndDate > ribEndDate) {
                            ribItem.EndDate = endDate;
                        }
                    }
                } else if (!endIsMulti) {
                    rib.EndDate = string.Empty;
                }
                
                if (_cbHasDottedBorder.IsChecked.HasValue) {
                    rib.HasDottedBorder = _cbHasDottedBorder.IsChecked == true;
                }
                if (_cbRibIsVertical.IsChecked.HasValue) {
                    rib.IsVertical = _cbRibIsVertical.IsChecked == true;
                }
                if (_cbLayerColor.IsChecked.HasValue) {
                    rib.IgnoresColorTemplates = _cbLayerColor.IsChecked == true;
                }
                
                rib.UpdateGeometry();
                rib.FromNode.Render(false);
                rib.ToNode.Render(false);
                foreach (var ribItem in rib.Items) {
                    ribItem.Render(false);
                }
            }
            
            return command;
        }
        
        public bool PanelIsVisible { get; set; }
        
        public bool IsResizable {
            get { return false; }
        }
        
        internal ComboBox CbLayer {
            get { return _cbLayer; }
        }
    }
}
