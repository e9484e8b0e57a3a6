using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Панель настройки общих свойств фоновых изображений.
    /// </summary>
    partial class BackgroundImagePropsSection : UserControl, IVisualObjectPropertiesSection
    {
        public BackgroundImagePropsSection()
        {
            InitializeComponent();
        }

        #region IVisualObjectPropertiesSection members
        public Guid Id => new Guid("222faa80-bd49-49dc-a9c9-b0fe1e25f812");

        public double OrderIndex => 1;

        public string DisplayName => IoC.LanguageIsEnglish ? "Size" : "Общие свойства"; // Tab header in a schema properties panel.

        public Guid TabId => new Guid("5e50369d-bb9d-4a1f-9aec-89dee05bf249");

        public string TabDisplayName => IoC.Language.Text(CommonUITextModule.CommonId); // Tab header in a schema properties panel.

        public double TabOrderIndex => 1;

        public System.Windows.FrameworkElement UI => this;

        public bool IsApplicable(IVisualObject visualObject)
        {
            return visualObject is IBackgroundImage;
        }

        IEnumerable<IBackgroundImage> SelectedRibs => IoC.Scene.SelectedObjects.OfType<IBackgroundImage>();

        public void RegisterEventHandlers()
        {
        }

        /// <summary>
        /// Синхронизирует панель со свойствами в настраиваемом объекте.
        /// </summary>
        public void Initialize(IVisualObject visualObject)
        {
            _editedImages.Clear();
            _editedImages.AddRange(SelectedRibs);

            if (!_editedImages.Any())
            {
                return;
            }

            var firstImage = _editedImages.First();

            // Widths within 0.1 pixel of the first image count as equal; otherwise the box is
            // cleared with null so a mixed selection shows no single value.
            if (_editedImages.All(i => Math.Abs(i.ActualWidth - firstImage.ActualWidth) < 0.1))
            { // All width properties are equal
                _tbWidth.SetSelectedValue(Conversions.FromPixelToMm(firstImage.ActualWidth));
            }
            else
            { // Different width values in images
                _tbWidth.SetSelectedValue(null);
            }

            if (_editedImages.All(i => Math.Abs(i.ActualHeight - firstImage.ActualHeight) < 0.1))
            { // All height properties are equal
                _tbHeight.SetSelectedValue(Conversions.FromPixelToMm(firstImage.ActualHeight));
            }
            else
            { // Different height values in images
                _tbHeight.SetSelectedValue(null);
            }
        }

        /// <summary>
        /// Передает изменения свойств из панели в редактируемый объект.
        /// Если есть обязательные поля, то возвращает команду изменения свойств редактируемого объекта.
        /// В противном случае возвращает null.
        /// </summary>
        public ISceneCommand Save()
        {
            for (int i = 0; i < _editedImages.Count; i++)
            {
                var image = _editedImages[i];
                double oldScale = image.Scale;

                // The text is re-read for every image, so each image receives the same width typed
                // in the panel.
                _tbWidth.ReadSelectedValueFromText();

                if (_tbWidth.SelectedValue.HasValue && _tbWidth.SelectedValueIsValid())
                {
                    image.ActualWidth = Conversions.FromMmToPixel(_tbWidth.SelectedValue.Value);
                }

                // Setting the width may also change Scale; the height is applied only when the
                // scale stayed within 0.001 of its earlier value, so a width change that rescaled
                // the image is not then overridden by the height.
                if (Math.Abs(image.Scale - oldScale) < 0.001)
                { // The width change did not alter the scale.
                    _tbHeight.ReadSelectedValueFromText();

                    if (_tbHeight.SelectedValue.HasValue && _tbHeight.SelectedValueIsValid())
                    {
                        image.ActualHeight = Conversions.FromMmToPixel(_tbHeight.SelectedValue.Value);
                    }
                }

                // Redraws every image after the edit, whether or not a value was applied.
                image.Render(false);
            }

            // No scene command is returned, so these size changes are applied directly and not
            // passed back as a command.
            return null;
        }

        public bool PanelIsVisible { get; set; }

        public bool IsResizable => false;
        #endregion

        /// <summary>
        /// Filled by Initialize from the current selection and read by Save; it stays empty when no
        /// background images are selected.
        /// </summary>
        readonly List<IBackgroundImage> _editedImages = new List<IBackgroundImage>();    // Редактируемые фоновые изображения.
    }
}
