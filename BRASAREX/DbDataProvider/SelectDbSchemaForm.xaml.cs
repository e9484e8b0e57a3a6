/*
 * Dialog window for choosing a mine and a schema in the database, either to open a schema or to
 * save into one. The constructor sets the captions for the mode and the UI language, then installs
 * a SelectDbSchemaFormVM as DataContext, and that view model does all the loading. OK closes the
 * dialog with a true result only when a schema is selected.
 */
using System;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.DbDataProvider
{
    /// <summary>
    /// Lets the user pick the mine and the schema to open or to save to.
    /// </summary>
    internal partial class SelectDbSchemaForm : Window
    {
        public SelectDbSchemaForm(DataProvider dataContext, SelectDbSchemaFormModes mode)
        {
            if (dataContext == null)
            {
                throw new ArgumentNullException(nameof(dataContext));
            }
            // InitializeComponent has to run before the captions are set, because the named
            // controls such as _colName are created by it.
            InitializeComponent();

            var en = IoC.LanguageIsEnglish;
            Title = mode == SelectDbSchemaFormModes.SchemaSaving
                ? (en ? "Save the schema to the database" : "Сохранение схемы в базу данных")
                : (en ? "Open a schema from the database" : "Открытие схемы из базы данных");
            _colName.Header = en ? "Schema" : "Схема";
            _colModified.Header = en ? "Last modified" : "Изменена";
            _btnAddMine.Content = en ? "New mine" : "Новый рудник";
            _btnAddSchema.Content = en ? "New schema" : "Новая схема";
            _btnOk.Content = "OK";
            _btnCancel.Content = en ? "Cancel" : "Отмена";

            ViewModel = new SelectDbSchemaFormVM(dataContext, mode);
        }

        public SelectDbSchemaFormVM ViewModel
        {
            get { return DataContext as SelectDbSchemaFormVM; }
            set { DataContext = value; }
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            // Without a selected schema the click leaves DialogResult unset, so the window stays
            // open.
            if (ViewModel.SelectedSchema != null)
            {
                DialogResult = true;
            }
        }
    }
}
