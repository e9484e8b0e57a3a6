/*
 * Property-panel section that edits the section number of every selected item whose template is a
 * SectionNumber. Initialize captures the current selection into _editedItems. It shows the shared
 * number, or an empty box when the items' numbers differ. Save writes the box back to the captured
 * items, so it relies on Initialize having run for the same selection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems{
	/// <summary>
	/// Номер участка (подготовительного)
	/// </summary>
	internal partial class SectionNumberProps:UserControl,IVisualObjectPropertiesSection{
		readonly List<IRibItem> _editedItems=new List<IRibItem>();
		public static readonly System.Guid IdValue=new System.Guid("cef16c99-1e7e-4bd9-be81-0f8b83dd0c68");

		public SectionNumberProps(){
			InitializeComponent();
		}

		public System.Guid Id{
			get{return IdValue;}
		}

		public double OrderIndex{
			get{return 0;}
		}

		public string DisplayName{
			get{return IoC.LanguageIsEnglish?"Section":"Участок";}
		}

		public System.Guid TabId{
			get{return new System.Guid("625d4b52-9cad-457a-8d07-2078c2ba4645");}
		}

		public string TabDisplayName{
			get{return IoC.Language.Text(CommonUITextModule.CommonId);}
		}

		public double TabOrderIndex{
			get{return 1;}
		}

		public System.Windows.FrameworkElement UI{
			get{return this;}
		}

		public bool IsApplicable(IVisualObject visualObject){
			// The conditional access yields null for objects that are not IRibItem, so the is-test
			// is false for them.
			return (visualObject as IRibItem)?.Template is SectionNumber;
		}

		IEnumerable<IRibItem> SelectedSections{
			get{return IoC.Scene.SelectedObjects.Where(o=>IsApplicable(o)).OfType<IRibItem>();}
		}

		public void RegisterEventHandlers(){
		}

		public void Initialize(IVisualObject visualObject){
			_editedItems.Clear();
			_editedItems.AddRange(SelectedSections);
			var firstItem=_editedItems.FirstOrDefault();
			if(firstItem==null){
				return;
			}
			// An empty box marks mixed values across the selected items.
			if(_editedItems.All(i=>i.SectionNumber()==firstItem.SectionNumber())) _tbNumber.Text=firstItem.SectionNumber();
			else _tbNumber.Text="";
		}

		public ISceneCommand Save(){
			for(int i=0; i<_editedItems.Count; i++){
				var editedItem=_editedItems[i];
				// With several items, an empty box leaves their numbers untouched; with exactly
				// one item, an empty box is written through and clears its number. Example: two
				// items numbered "3" and "5" with the box left empty both stay unchanged.
				if(_tbNumber.Text!="" || _editedItems.Count==1) editedItem.SetSectionNumber(_tbNumber.Text);
			}
			// The items are changed directly inside the loop, and no scene command is returned.
			return null;
		}

		public bool PanelIsVisible { get; set; }

		public bool IsResizable {
			get { return false; }
		}
	}
}
