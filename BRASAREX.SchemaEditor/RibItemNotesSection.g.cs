namespace BRASAREX.SchemaEditor {
    using BRASAREX.WelmeRen.Common;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    
    
    /// <summary>
    /// RibItemNotesSection
    /// </summary>
    internal partial class RibItemNotesSection : System.Windows.Controls.UserControl, BRASAREX.WelmeRen.Common.IVisualObjectPropertiesSection {
        
        
        public const string MultiValueStr = "...";
        
        private readonly List<IRibItem> _editedRibItems = new List<IRibItem>();
        
        public RibItemNotesSection() {
            InitializeComponent();
        }
        
        public Guid Id {
            get { return new Guid("cfbca2df-c204-4d4d-a071-a902df7f2f27"); }
        }
        
        public double OrderIndex {
            get { return 1000d; }
        }
        
        public string DisplayName {
            get { return IoC.LanguageIsEnglish ? "Notes" : "Заметки"; }
        }
        
        public Guid TabId {
            get { return new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645"); }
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
            return visualObject is IRibItem;
        }
        
        public IEnumerable<IRibItem> SelectedRibItems {
            get { return IoC.Scene.SelectedObjects.OfType<IRibItem>(); }
        }
        
        public void RegisterEventHandlers() {
        }
        
        public void Initialize(IVisualObject visualObject) {
            _editedRibItems.Clear();
            _editedRibItems.AddRange(SelectedRibItems);
            if (!_editedRibItems.Any()) {
                return;
            }
            
            var firstRibItem = _editedRibItems.First();
            if (_editedRibItems.All(i => i.Notes == firstRibItem.Notes)) {
                _tbDescription.Text = firstRibItem.Notes;
            } else if (_editedRibItems.Count > 1) {
                _tbDescription.Text = MultiValueStr;
            } else {
                _tbDescription.Text = "";
            }
        }
        
        public ISceneCommand Save() {
            foreach (var ribItem in _editedRibItems) {
                if (!string.IsNullOrEmpty(_tbDescription.Text) && _tbDescription.Text.Trim() != MultiValueStr) {
                    ribItem.Notes = _tbDescription.Text.Trim();
                } else if (_tbDescription.Text.Trim() != MultiValueStr) {
                    ribItem.Notes = "";
                }
            }
            return null;
        }
        
        public bool PanelIsVisible { get; set; }
        
        public bool IsResizable {
            get { return true; }
        }
    }
}
