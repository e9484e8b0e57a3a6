/*
 * Edits the default font and background settings for notes in an options tab. InitializeForm loads
 * values from the shared NoteOptions.Default object into the font panel, checkbox and colour
 * picker, and Save writes the controls back into that same object. Font size is shown in
 * millimetres but stored in pixels, so it is converted in each direction through Conversions.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Note
{
    /// <summary>
    /// Логика взаимодействия для NoteOptionsForm.xaml
    /// </summary>
    internal partial class NoteOptionsForm : UserControl, IOptionsForm
    {
        /// <summary>
        /// Fixed identifier returned by Id for this tab.
        /// </summary>
        public static readonly Guid IdValue = new Guid("f1061359-eb88-4f36-af5d-b8137ad9bb3b");


        /// <summary>
        /// Возвращает идентификатор элемента.
        /// </summary>
        public Guid Id
        {
            get { return IdValue; }
        }


        public NoteOptionsForm()
        {
            this.InitializeComponent();
        }


        /// <summary>
        /// Имя, которое будет показано в заголовке закладки.
        /// </summary>
        public string DisplayName
        {
            // Chosen each time the property is read, so it follows the current
            // IoC.LanguageIsEnglish value.
            get { return IoC.LanguageIsEnglish ? "Notes" : "Надписи"; }
        }


        /// <summary>
        /// Пользовательский порядок закладки.
        /// </summary>
        public double OrderIndex
        {
            get { return 2.5; }
        }


        /// <summary>
        /// Закладка.
        /// </summary>
        public FrameworkElement UI
        {
            get { return this; }
        }


        /// <summary>
        /// Выполняет начальную инициализацию.
        /// </summary>
        public void InitializeForm()
        {
            NoteOptions options = NoteOptions.Default;

            _fontPanel.TextFontFamily = options.DefaultFontFamily;
            // Stored size is in pixels, while the panel edits it in millimetres.
            _fontPanel.TextFontSize = Conversions.FromPixelToMm(options.DefaultFontSize);
            _fontPanel.TextColor = options.DefaultFontColor;
            _fontPanel.TextIsBold = options.DefaultFontIsBold;
            _fontPanel.TextIsItalic = options.DefaultFontIsItalic;

            _cbHasBackground.IsChecked = options.DefaultHasBackground;
            _cpBackgroundColor.SelectedColor = options.DefaultBackgroundColor;
        }


        /// <summary>
        /// Сохраняет настройки.
        /// </summary>
        public void Save()
        {
            // Сохранение общих настроек.
            NoteOptions options = NoteOptions.Default;

            // An empty or whitespace family name leaves the stored family unchanged.
            if (string.IsNullOrWhiteSpace(_fontPanel.TextFontFamily) == false)
              options.DefaultFontFamily= _fontPanel.TextFontFamily;
            // A null size leaves the stored size unchanged.
            if (_fontPanel.TextFontSize.HasValue)
              options.DefaultFontSize = Conversions.FromMmToPixel(_fontPanel.TextFontSize.Value);
            options.DefaultFontColor = _fontPanel.TextColor;
            // A null (indeterminate) value counts as false, here and for italic and background.
            options.DefaultFontIsBold = _fontPanel.TextIsBold == true;
            options.DefaultFontIsItalic = _fontPanel.TextIsItalic == true;

            options.DefaultHasBackground = _cbHasBackground.IsChecked == true;
            options.DefaultBackgroundColor = _cpBackgroundColor.SelectedColor;
        }
    }
}
