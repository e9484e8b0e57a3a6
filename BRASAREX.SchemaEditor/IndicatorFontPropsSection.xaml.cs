/*
 * Edits the font, placement, reference-mark thickness and background of the indicators on the
 * selected objects that carry them. Initialize takes a snapshot of the selection into
 * _editedObjects. It then loads each control with the value the objects share, or with a mixed
 * marker when they disagree: Transparent, an empty family, null or no selection. Save walks the
 * same snapshot and writes back only the controls that no longer hold their mixed marker, so each
 * object keeps any value the user did not settle. Save relies on the list that Initialize filled,
 * so Initialize must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    // Секция с шрифтом индикаторов - панель настроек
    partial class IndicatorFontPropsSection : IVisualObjectPropertiesSection
    {
        public IndicatorFontPropsSection()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Id and TabId are fixed GUIDs. TabId and TabOrderIndex match those of
        /// RibItemIndicatorPropsSection, so both sections share the indicators tab, where
        /// OrderIndex 2 places this one after that section's 1.
        /// </summary>
        public Guid Id => new Guid("6f85525d-3d42-45e7-9537-d354c2f935a7");
        public double OrderIndex => 2;
        public string DisplayName => IoC.Language.Text(CommonUITextModule.OptionsId);
        public Guid TabId => new Guid("44cf67bf-59f0-47b2-a1ca-9f624ce81457");
        public string TabDisplayName => IoC.Language.Text(CommonUITextModule.IndicatorsId);
        public double TabOrderIndex => 1000;              
        public bool IsApplicable(IVisualObject visualObject)
        {
            return (visualObject is VisualObjectWithIndicators);
        }
        /// <summary>
        /// Turns the scene selection into the objects to edit. A rib with an inner node selected
        /// contributes only its selected inner nodes, not itself. Any other rib, and every non-rib
        /// object, is yielded as it is. The sequence is lazy and reads the scene selection again
        /// each time it is enumerated.
        /// </summary>
        public IEnumerable<IVisualObjectWithIndicators> SelectedObjects
        {
            get
            {
                var selectedObjects = IoC.Scene.SelectedObjects.OfType<VisualObjectWithIndicators>().ToList();
                foreach (var obj in selectedObjects)
                {
                    if (obj is IRib rib)
                    {
                        if (rib.HasInnerNodeSelected)
                        {
                            var innerNodes = rib.InnerNodes.ToList();
                            for (int i = 0; i < innerNodes.Count; i++)
                            {
                                var innerNode = innerNodes[i];
                                if (innerNode.IsSelected)
                                {
                                    yield return innerNode;
                                }
                            }
                        }
                        else
                        {
                            yield return rib;
                        }
                    }
                    else
                    {
                        yield return obj;
                    }
                }
            }
        }
        public FrameworkElement UI => this;
        public void RegisterEventHandlers()
        {
        }
        /// <summary>
        /// The objects shown in the panel; each Initialize refills it and Save reads it.
        /// </summary>
        private readonly List<IVisualObjectWithIndicators> _editedObjects = new List<IVisualObjectWithIndicators>();
        public void Initialize(IVisualObject visualObject)
        {
            _editedObjects.Clear();
            _editedObjects.AddRange(SelectedObjects);
            // With an empty selection the controls keep whatever they showed before.
            if (!_editedObjects.Any()) return;
            var firstObject = _editedObjects.First();
            // Цвет текста
            if (_editedObjects.All(i => i.IndicatorsFontColor() == firstObject.IndicatorsFontColor()))
            {
                _fontPanel.TextColor = firstObject.IndicatorsFontColor();
            }
            else
            {
                _fontPanel.TextColor = Colors.Transparent;
            }
            // Семейство шрифта текста
            if (_editedObjects.All(i => i.IndicatorsFontFamily() == firstObject.IndicatorsFontFamily()))
            {
                _fontPanel.TextFontFamily = firstObject.IndicatorsFontFamily();
            }
            else
            {
                _fontPanel.TextFontFamily = "";
            }
            // Жирный ли у текста шрифт
            if (_editedObjects.All(i => i.IndicatorsFontIsBold() == firstObject.IndicatorsFontIsBold()))
            {
                _fontPanel.TextIsBold = firstObject.IndicatorsFontIsBold();
            }
            else
            {
                _fontPanel.TextIsBold = null;
            }
            // Наклонный ли у текста шрифт
            if (_editedObjects.All(i => i.IndicatorsFontIsItalic() == firstObject.IndicatorsFontIsItalic()))
            {
                _fontPanel.TextIsItalic = firstObject.IndicatorsFontIsItalic();
            }
            else
            {
                _fontPanel.TextIsItalic = null;
            }
            // Размер шрифта текста
            if (_editedObjects.All(i => (int)i.IndicatorsFontSize() == (int)firstObject.IndicatorsFontSize()))
            {
                _fontPanel.TextFontSize = firstObject.IndicatorsFontSize().FromPixelToMm();
            }
            else
            {
                _fontPanel.TextFontSize = null;
            }
            // Расположение индикаторов
            if (_editedObjects.All(i => ObjectWithIndicators.IndicatorsLocation(i) == ObjectWithIndicators.IndicatorsLocation(firstObject)))
            {
                _cbLocation.SelectedItem = _cbLocation.Items.OfType<ComboBoxItem>()
                    .FirstOrDefault(i => (IndicatorLocations)i.Tag == ObjectWithIndicators.IndicatorsLocation(firstObject));
            }
            else
            {
                _cbLocation.SelectedItem = null;
            }
            // Толщина линии указательной отметки
            if (_editedObjects.All(i => Math.Abs(i.IndicatorsRefMarkThickness() - firstObject.IndicatorsRefMarkThickness()) < 0.1))
            {
                _tbRefMarkThickness.SetSelectedValue(firstObject.IndicatorsRefMarkThickness().FromPixelToMm());
            }
            else
            {
                _tbRefMarkThickness.SetSelectedValue(null);
            }
            // Подзадние индикаторов
            if (_editedObjects.All(o => o.IndicatorsBackground() != null))
            {
                _cbHasBackground.IsChecked = true;
            }
            else if (_editedObjects.All(o => o.IndicatorsBackground() == null))
            {
                _cbHasBackground.IsChecked = false;
            }
            else
            {
                _cbHasBackground.IsChecked = null;
            }
            // Updates the visibility of the colour controls from the checkbox. It must run before
            // the colour step below, because a checked box resets the picker to White, which that
            // step then overwrites with the real colour.
            CbHasBackgroundChecked(this, null);
            // Цвет подложки индикаторов
            if (_editedObjects.All(o => o.IndicatorsBackground() == firstObject.IndicatorsBackground()) && firstObject.IndicatorsBackground() != null)
            {
                _cpBackgroundColor.SelectedColor = firstObject.IndicatorsBackground().Value;
            }
            else
            {
                _cpBackgroundColor.SelectedColor = Colors.Transparent;
            }
        }
        /// <summary>
        /// Applies each control to every edited object in turn. Changes are made directly on the
        /// objects, and the method returns null instead of a scene command.
        /// </summary>
        public ISceneCommand Save()
        {
            for (int i = 0; i < _editedObjects.Count; i++)
            {
                var editedObject = _editedObjects[i];
                // Цвет шрифта
                if (_fontPanel.TextColor != Colors.Transparent)
                {
                    editedObject.SetIndicatorsFontColor(_fontPanel.TextColor);
                }
                // Семейство шрифта
                if (!String.IsNullOrEmpty(_fontPanel.TextFontFamily))
                {
                    editedObject.SetIndicatorsFontFamily(_fontPanel.TextFontFamily);
                }
                // Является ли текст полужирным
                if (_fontPanel.TextIsBold != null)
                {
                    editedObject.SetIndicatorsFontIsBold(_fontPanel.TextIsBold == true);
                }
                // Является ли текст наклонным
                if (_fontPanel.TextIsItalic != null)
                {
                    editedObject.SetIndicatorsFontIsItalic(_fontPanel.TextIsItalic == true);
                }
                // Размер шрифта
                if (_fontPanel.TextFontSize != null)
                {
                    // The size is converted back from millimetres to pixels, mirroring Initialize.
                    editedObject.SetIndicatorsFontSize(_fontPanel.TextFontSize.Value.FromMmToPixel());
                }
                // Размещение индикаторов
                if (_cbLocation.SelectedItem != null)
                {
                    editedObject.SetIndicatorsLocation((IndicatorLocations)((ComboBoxItem)_cbLocation.SelectedItem).Tag);
                }
                // Толщина линии указательной отметки
                _tbRefMarkThickness.ReadSelectedValueFromText();
                if (_tbRefMarkThickness.SelectedValue != null && _tbRefMarkThickness.SelectedValueIsValid())
                {
                    editedObject.SetIndicatorsRefMarkThickness(_tbRefMarkThickness.SelectedValue.Value.FromMmToPixel());
                }
                // Подложка индикаторов
                if (_cbHasBackground.IsChecked != null)
                {
                    if (_cbHasBackground.IsChecked == true)
                    {
                        if (_cpBackgroundColor.SelectedColor != Colors.Transparent)
                        {
                            editedObject.SetIndicatorsBackground(_cpBackgroundColor.SelectedColor);
                        }
                    }
                    else
                    {
                        editedObject.SetIndicatorsBackground(null);
                    }
                }
            }
            return null;
        }
        public bool PanelIsVisible { get; set; }

        public bool IsResizable => false;

        /// <summary>
        /// Hides the background colour label and picker, and shows them again only when the box is
        /// checked, selecting White as the starting colour.
        /// </summary>
        private void CbHasBackgroundChecked(object sender, RoutedEventArgs e)
        {
            _tBackgroundColor.Visibility = Visibility.Collapsed;
            _cpBackgroundColor.Visibility = Visibility.Collapsed;
            if (_cbHasBackground.IsChecked == true)
            {
                _tBackgroundColor.Visibility = Visibility.Visible;
                _cpBackgroundColor.Visibility = Visibility.Visible;
                _cpBackgroundColor.SelectedColor = Colors.White;
            }
        }
    }
}
