using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Модель формы фильтрации выделения: виды выделенных объектов, из которых в выделении остаются отмеченные.
    /// </summary>
    internal class SelectionFilteringFormVM : ViewModelBase
    {
        /// <summary>
        /// Вид объектов в выделении и его отметка.
        /// </summary>
        internal class ObjectKindVM
        {
            public string DisplayName { get; set; }
            public bool IsChecked { get; set; } = true;
            public List<IVisualObject> Objects { get; } = new List<IVisualObject>();
        }

        private RelayCommand _filterCommand;

        public SelectionFilteringFormVM()
        {
            ObjectKinds = IoC.Scene.SelectedObjects
                .GroupBy(KindName)
                .Select(g =>
                {
                    var kind = new ObjectKindVM { DisplayName = g.Key };
                    kind.Objects.AddRange(g);
                    return kind;
                })
                .OrderBy(k => k.DisplayName)
                .ToList();
        }

        public IList<ObjectKindVM> ObjectKinds { get; }

        /// <summary>
        /// Снимает выделение с объектов неотмеченных видов.
        /// </summary>
        public ICommand FilterCommand => _filterCommand ?? (_filterCommand = new RelayCommand(args => Filter()));

        public event EventHandler SelectionFiltered;

        private void Filter()
        {
            var objectsToUnselect = ObjectKinds.Where(k => !k.IsChecked).SelectMany(k => k.Objects).ToArray();
            if (objectsToUnselect.Length > 0)
                IoC.Scene.RemoveSelectedObject(objectsToUnselect);
            SelectionFiltered?.Invoke(this, EventArgs.Empty);
        }

        private static string KindName(IVisualObject visualObject)
        {
            switch (visualObject)
            {
                case IRib _:
                    return IoC.LanguageIsEnglish ? "Airways" : "Выработки";
                case IRibItem ribItem:
                    return ribItem.Template?.DisplayName ?? ribItem.GetType().Name;
                case IRibEndNode _:
                    return IoC.LanguageIsEnglish ? "Nodes" : "Узлы";
                case INode node:
                    return IoC.Default.TryGet<INodeTemplateService>()?.Template(node.ItemCode)?.DisplayName ?? node.GetType().Name;
                default:
                    return visualObject.GetType().Name;
            }
        }
    }
}
