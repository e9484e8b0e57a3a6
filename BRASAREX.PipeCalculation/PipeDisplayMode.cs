/*
 * Shared base for all pipe display modes: it supplies the group name, order and icon, while the
 * input and output subclasses add their category.
 */
namespace BRASAREX.PipeCalculation
{
    using System.Windows.Media;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Базовый класс для режимов отображения схемы с водопроводами.
    /// </summary>
    abstract class PipeDisplayMode : SceneDisplayModeBase
    {
        #region Public interface

        public override string GroupName => IoC.LanguageIsEnglish ? "Pipes" : "Водопровод";

        public override double GroupIndex => 6.0;

        /// <summary>
        /// Calls UIHelpers.LoadDrawing on each read of the property.
        /// </summary>
        public override ImageSource GroupIcon => UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/plumbing_16.xaml");

        #endregion
    }
}
