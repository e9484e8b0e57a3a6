/*
 * Supplies the output-data category for heat display modes: a fixed category id, a localized name,
 * sort position 7 and two icons. Both icons are loaded once into static fields, so every derived
 * mode shares the same drawings.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
    public abstract class ThermalPhysicsDataDisplayMode : ThermalPhysicsGroupDisplayMode
    {
        private static readonly DrawingImage _categoryIcon = UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/view_model_data_new_32.xaml");
        private static readonly DrawingImage _smallCategoryIcon = UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/view_model_data_new_16.xaml");

        /// <summary>
        /// The string is parsed into a new Guid on each read, but the value is always the same.
        /// </summary>
        public override Guid CategoryId => new Guid("03b605ab-eea6-4be3-b693-eaddafe25edf");

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.OutputDataId);

        public override double CategoryIndex => 7.0;

        public override ImageSource LargeCategoryIcon => _categoryIcon;

        public override ImageSource SmallCategoryIcon => _smallCategoryIcon;
    }
}
