/*
 * A dialog lets the user pick a selector for objects similar to a given visual object. The view
 * model built from that object is the window's DataContext and holds the chosen selector. The
 * select button closes the dialog with a true result only after a selector is chosen. A text
 * module supplies the window title in Russian or English.
 */
using BRASAREX.WelmeRen.Core.Services;
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.SchemaEditor
{
    public partial class SimilarObjectsSelectorForm : Window
    {
        internal SimilarObjectsSelectorFormVM ViewModel
        {
            get
            {
                // The as cast yields null if DataContext holds some other type.
                return this.DataContext as SimilarObjectsSelectorFormVM;
            }

            set
            {
                this.DataContext = value;
            }
        }

        public SimilarObjectsSelectorForm(IVisualObject currentObject)
        {
            // A null object is rejected before any UI is built.
            if (currentObject == null) { throw new ArgumentNullException(nameof(currentObject)); }

            InitializeComponent();

            this.ViewModel = new SimilarObjectsSelectorFormVM(currentObject);
        }

        private void BtSelectSelectorClick(object sender, RoutedEventArgs e)
        {
            // With no selector chosen the click is ignored and the dialog stays open.
            if (this.ViewModel.SelectedSelector == null) { return; }

            // Setting DialogResult closes a window that was opened with ShowDialog.
            this.DialogResult = true;
        }
    }

    /// <summary>
    /// Текст формы выделения подобных объектов
    /// </summary>
    internal class SimilarObjectsSelectorFormTextModule : IUITextModule
    {
        #region Read-only fields

        /// <summary>
        /// Идентификатор текста заголовка формы
        /// </summary>
        public static readonly Guid TitleId = new Guid(0x4ad35126, 0x04c9, 0x4237, 0xbf, 0xf4, 0x50, 0x94, 0xb9, 0x57, 0xbd, 0x5c);

        #endregion Read-only fields

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return TitleId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Any language id other than English gets the Russian title.
            var isRu = languageId != EnglishUILanguage.IdValue;

            if (textId == TitleId)
            {
                return isRu ? "Выделение подобного" : "Selecting Similar";
            }

            return "";
        }
    }
}
