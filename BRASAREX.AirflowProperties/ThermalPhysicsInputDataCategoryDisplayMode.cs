/*
 * Supplies the input-data category for heat display modes: a fixed id, a localized name and sort
 * position 6, one before the output category's 7. The large icon is loaded again on each read.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
    public abstract class ThermalPhysicsInputDataCategoryDisplayMode : ThermalPhysicsGroupDisplayMode
    {
        public override Guid CategoryId => new Guid("91b4f3ed-9e77-45d0-8890-304657a6ae7c");

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.InputDataId);

        public override double CategoryIndex => 6.0;

        public override ImageSource LargeCategoryIcon => UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Resources/Images/source_data_heat_32.xaml");
    }
}
