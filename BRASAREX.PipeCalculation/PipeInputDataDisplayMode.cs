namespace BRASAREX.PipeCalculation
{
    using System;
    using System.Windows.Media;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Базовый класс для режимов отображения схемы с водопроводами, предназначенных для вывода ВХОДНЫХ данных.
    /// </summary>
    abstract class PipeInputDataDisplayMode : PipeDisplayMode
    {
        #region Public interface

        /// <summary>
        /// Shared by every input-data pipe mode; changing the GUID splits these modes away from any
        /// other component that uses the same category.
        /// </summary>
        public override Guid CategoryId => new Guid("48022e07-71f7-4a3b-b4d9-abdbe109a093");

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.InputDataId);

        /// <summary>
        /// Input data is listed before calculated results, which use index 2.0.
        /// </summary>
        public override double CategoryIndex => 1.0;

        public override ImageSource LargeCategoryIcon => UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/input_data_new32.xaml");

        #endregion
    }
}
