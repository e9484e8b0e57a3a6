/*
 * Editor section that shows a position's rescue-party routes in a ListView backed by
 * RoutesPositionRedactorSectionVM. Initialize, Save and IsValidate pass through to that view
 * model. The Route column is resized to fill the remaining width when the list loads and whenever
 * the shell raises the position-redactor resize event.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan.UI.Forms.PositionRedactor
{
    /// <summary>
    /// Логика взаимодействия для RoutesPositionRedactorSection.xaml
    /// </summary>
    internal partial class RoutesPositionRedactorSection : UserControl, IPositionRedactorSection
    {
        public static readonly Guid IdValue = new Guid("d20da032-0bf2-43a6-83d6-e127acc72df4");

        public RoutesPositionRedactorSection()
        {
            InitializeComponent();
            ViewModel = new RoutesPositionRedactorSectionVM();
            // Reacts only to the shell event whose id matches the position redactor's resize
            // event.
            IoC.Shell.OnShellEvent += (_, e) =>
            {
                if (e.EventId == PositionRedactorForm.ResizePositionRedactorId)
                    ResizeListView();
            };
        }

        private RoutesPositionRedactorSectionVM ViewModel
        {
            get { return DataContext as RoutesPositionRedactorSectionVM; }
            set { DataContext = value; }
        }

        public Guid Id => IdValue;

        public string DisplayName => IoC.Language.Text(RoutesPositionRedactorSectionText.TitleId);

        /// <summary>
        /// Placed relative to the paths section, which returns 2.
        /// </summary>
        public double OrderIndex => 3;

        public FrameworkElement UI => this;

        public void Initialize(INode position, PositionRedactorFormVM parentVM)
        {
            ViewModel.Initialize(position, parentVM);
        }

        public void Save()
        {
            ViewModel.Save();
        }

        public bool IsValidate()
        {
            return ViewModel.IsValidate();
        }

        /// <summary>
        /// Handling RequestBringIntoView stops the list from scrolling automatically when an item
        /// asks to be brought into view.
        /// </summary>
        private void RequestBringIntoViewHandler(object sender, RequestBringIntoViewEventArgs e)
        {
            e.Handled = true;
        }

        private void OnRoutesLoaded(object sender, RoutedEventArgs e)
        {
            ResizeListView();
        }

        private void ResizeListView()
        {
            var control = _routesListView;
            // Without a GridView there are no columns to size.
            if (!(control?.View is GridView gView))
                return;

            // Index 1 is the Route column, the only one that absorbs spare width.
            var column = gView.Columns[1];
            if (column == null)
                return;

            // Example: a list 800 wide with other columns of 150 and 100 gives 40+250=290, so
            // Route gets 510. If the list were 500 wide, the result of 210 is raised to the 300
            // minimum.
            var otherColumnsWidth = 40 + gView.Columns.Where((_, i) =>
                i != 1).Sum(t => t.Width); // Column 1 (Route) just 'stretches' in listview
            var width = control.ActualWidth - otherColumnsWidth;
            column.Width = Math.Max(width, 300);
        }
    }
}
