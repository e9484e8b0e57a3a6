/*
 * Three abstract display-mode bases build on one another. The first places derived modes in one
 * localized group with index 2 and a group icon. The other two inherit that group, and each adds a
 * category with a fixed Guid, a localized name, an index and a large and small icon.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
    public abstract class VentilationGroupDisplayMode : SceneDisplayModeBase
    {
        public override string GroupName => IoC.Language.Text(CommonUITextModule.VentilationId);
        public override double GroupIndex => 2;

        /// <summary>
        /// The drawing is loaded again on every read of this property.
        /// </summary>
        public override ImageSource GroupIcon =>
            UIHelpers.LoadDrawing(
                "pack://application:,,,/BRASAREX;component/Resources/Images/ventilation_group_16.xaml");
    }

    public abstract class FanInputDataCategoryDisplayMode : VentilationGroupDisplayMode
    {
        /// <summary>
        /// A new Guid is built on each read, but always from the same text, so the id compares
        /// equal across reads.
        /// </summary>
        public override Guid CategoryId => new Guid("c68c7fef-32be-4d74-9b44-1c2e3c3d0031");

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.InputDataId);

        public override double CategoryIndex => 3;

        public override ImageSource LargeCategoryIcon =>
            UIHelpers.LoadDrawing(
                "pack://application:,,,/BRASAREX;component/Resources/Images/source_data_ventilation_32.xaml");

        public override ImageSource SmallCategoryIcon =>
            UIHelpers.LoadDrawing(
                "pack://application:,,,/BRASAREX;component/Resources/Images/source_data_ventilation_16.xaml");
    }

    public abstract class FanModelDataDisplayMode : VentilationGroupDisplayMode
    {
        private static DrawingImage _categoryIcon;
        private static DrawingImage _smallCategoryIcon;

        /// <summary>
        /// These icons are loaded once, before the type is first used, and the same instances are
        /// returned on every read. The group icon and the input-data category icons are loaded anew
        /// on each access instead.
        /// </summary>
        static FanModelDataDisplayMode()
        {
            _categoryIcon = UIHelpers.LoadDrawing(
              "pack://application:,,,/BRASAREX;component/Images/view_model_data_new_32.xaml");

            _smallCategoryIcon = UIHelpers.LoadDrawing(
                "pack://application:,,,/BRASAREX;component/Images/view_model_data_new_16.xaml");
        }

        public override Guid CategoryId => new Guid("c7241c16-2e9d-408b-a0c7-4c566c770f88");

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.OutputDataId);

        public override double CategoryIndex => 4;

        public override ImageSource LargeCategoryIcon => _categoryIcon;

        public override ImageSource SmallCategoryIcon => _smallCategoryIcon;
    }
}
