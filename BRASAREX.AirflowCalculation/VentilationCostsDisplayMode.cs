/*
 * Serves as the shared base for the cost display modes, placing them in one "Costs" category with
 * a fixed category id, an ordering index of 5.0, a localized category name and large and small
 * icons.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
    internal abstract class VentilationCostsDisplayMode : VentilationGroupDisplayMode
    {
        public override Guid CategoryId
        {
            // Constructs a new Guid from the same literal on every read, so each call returns an
            // equal value.
            get { return new Guid("5d8c4682-bb01-44d8-9bfe-a616867edfbe"); }
        }

        public override string CategoryName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Затраты";
                else
                    return "Costs";
            }
        }

        public override double CategoryIndex
        {
            // A fixed position value for the category. The base's ordering rules decide how it
            // sorts.
            get { return 5.0; }
        }

        public override ImageSource LargeCategoryIcon
        {
            // The drawing is loaded from the pack URI on each access. The small icon uses the
            // 16-pixel counterpart of this resource.
            get { return UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/cost_display_32.xaml"); }
        }

        public override ImageSource SmallCategoryIcon
        {
            get { return UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/cost_display_16.xaml"); }
        }
    }
}
