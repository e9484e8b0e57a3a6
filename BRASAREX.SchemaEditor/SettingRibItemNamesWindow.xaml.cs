using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Окно задания названий объектов на выработках и их показа в списке выбора.
    /// </summary>
    partial class SettingRibItemNamesWindow
    {
        private readonly List<RibItemSettingsVM> _ribItems;

        public SettingRibItemNamesWindow()
        {
            InitializeComponent();
            Title = IoC.Language.Text(SettingRibItemWindowTextModule.TitleId);
            _colCurrentName.Header = IoC.Language.Text(SettingRibItemWindowTextModule.RibItemNameId);
            _ribItems = IoC.RibItemTemplates.Templates.OrderBy(t => t.OriginalDisplayName).Select(t => new RibItemSettingsVM(t)).ToList();
            _dgRibItems.ItemsSource = _ribItems;
        }

        /// <summary>
        /// Сохраняет изменённые названия и признаки показа.
        /// </summary>
        void OkClick(object sender, RoutedEventArgs e)
        {
            _dgRibItems.CommitEdit();
            foreach (var ribItem in _ribItems)
            {
                ribItem.SaveCurrentName();
                ribItem.SaveDisabling();
            }
            DialogResult = true;
        }
    }
}
