using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    /// <summary>
    /// Панель проверки схемы
    /// </summary>
    internal partial class SchemaControlPanel : UserControl, IShellPanel
    {
        //Id панели
        public static readonly Guid IdValue = new Guid("76cd19ec-529f-4dfc-9fd2-205769c00ab0");

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public SchemaControlPanel()
        {
            InitializeComponent();

            // Visible from the start. Initialize, not the constructor, sets the DataContext, so
            // the bindings are empty until Initialize runs.
            PanelIsVisible = true;
        }

        /// <summary>
        /// Видима ли панель
        /// </summary>
        public bool PanelIsVisible { get; set; }

        /// <summary>
        /// Уникальный Id панели
        /// </summary>
        public Guid Id => IdValue;

        /// <summary>
        /// Имя рабочей области, в которой следует отображать панель
        /// </summary>
        public string ContainerName => "LeftPanel";

        /// <summary>
        /// Короткий заголовок для закладки панели
        /// </summary>
        public string ShortHeader => IoC.LanguageIsEnglish ? "Verification" : "Проверка";

        /// <summary>
        /// Индекс сортировки панелей в своей рабочей области
        /// </summary>
        public double OrderIndex => 11.5;

        /// <summary>
        /// UI элемент, который соответствует данной панели
        /// </summary>
        public FrameworkElement UI => this;

        /// <summary>
        /// Видна ли данная панель только в режиме редактирования схемы
        /// </summary>
        public bool IsForEditModeOnly => false;

        /// <summary>
        /// Инициализация панели
        /// </summary>
        public void Initialize()
        {
            // Each call replaces the view model and drops any results the previous one held.
            DataContext = new SchemaControlPanelVM();
        }

        /// <summary>
        /// Панель становится активной
        /// </summary>
        public void Activate()
        {
        }

        /// <summary>
        /// Панель становится неактивной
        /// </summary>
        public void Deactivate()
        {
        }

        /// <summary>
        /// Обработчик события: двойной щелчок левой кнопки мыши по элементу в списке результата проверки
        /// </summary>
        /// <param name="sender">Объект, вызвавший событие</param>
        /// <param name="e">Аргументы события двойного щелчка левой кнопки мыши</param>
        private void ListItemDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The handler is attached through ItemContainerStyle, so sender is the TreeViewItem
            // container. Any other sender is ignored.
            var item = sender as TreeViewItem;

            if (item == null)
                return;

            // Items whose data is not a SchemaControlTreeVM do nothing on double-click, but the
            // event is still marked handled.
            var model = item.DataContext as SchemaControlTreeVM;

            model?.ShowCommand.Execute(null);

            e.Handled = true;
        }
    }
}
