using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using SolidColorBrush = System.Windows.Media.SolidColorBrush;
using StatusBar = System.Windows.Controls.Primitives.StatusBar;

namespace BRASAREX
{
    /// <summary>
    /// Взаимодействие с пользователем для элемента управления StatusBarControl.xaml
    /// </summary>
    internal partial class StatusBarControl 
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public StatusBarControl()
        {
            //загружаем компоненты формы
            InitializeComponent();

            // Every status bar instance binds to the same shared StatusBarService.Default.
            DataContext = StatusBarService.Default;
        }
    }
}
