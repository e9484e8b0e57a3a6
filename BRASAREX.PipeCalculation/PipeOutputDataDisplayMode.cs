namespace BRASAREX.PipeCalculation
{
    using System;
    using System.Windows.Media;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Базовый класс для режимов отображения схемы с водопроводами, предназначенных для вывода РАСЧЕТНЫХ данных.
    /// </summary>
    abstract class PipeOutputDataDisplayMode : PipeDisplayMode
    {
        #region Public interface

        /// <summary>
        /// Shared by every calculated-result pipe mode; changing it splits these modes into a
        /// separate category.
        /// </summary>
        public override Guid CategoryId => new Guid("a80c1588-4106-4527-9de3-462780fcbb32");

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.OutputDataId);

        /// <summary>
        /// Results are listed after input data, which uses index 1.0.
        /// </summary>
        public override double CategoryIndex => 2.0;

        public override ImageSource LargeCategoryIcon => UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/model_data_new32.xaml");

        #endregion
    }
}
