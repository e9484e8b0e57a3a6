/*
 * Dialog with two merge options, end nodes lying on airways and crossing airways, captioned in the
 * current language.
 */
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Выбор того, что соединять: конечные узлы над выработками и (или) пересекающиеся выработки.
    /// </summary>
    partial class IntegrateNodeOnRibsParamForm
    {
        public IntegrateNodeOnRibsParamForm()
        {
            InitializeComponent();
            // Owned by the shell's dialog owner when a shell exists; otherwise it has no owner.
            Owner = IoC.Shell?.OwnerForDialogs;
            Title = IoC.LanguageIsEnglish ? "Merging final nodes over ribs" : "Соединение конечных узлов над выработками";
            _cbNodesOverRibs.Content = IoC.LanguageIsEnglish ? "End nodes lying on ribs" : "Конечные узлы, лежащие на выработках";
            _cbRibsCrossRibs.Content = IoC.LanguageIsEnglish ? "Crossing ribs" : "Пересекающиеся выработки";
        }

        /// <summary>
        /// Marks the view model as not canceled, then closes. DataContext must be an
        /// IntegrateNodeOnRibsParamFormViewModel, or the cast throws.
        /// </summary>
        void OkClick(object sender, RoutedEventArgs e)
        {
            ((IntegrateNodeOnRibsParamFormViewModel)DataContext).IsCanceled = false;
            Close();
        }
    }
}
