/*
 * Abstract base that places derived modes in the input data category of the heat group inherited
 * from HeatGroupDisplayMode, with a fixed category id, index 6.0, and large and small icons.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Base display mode for the input data category of the heat group.
    /// </summary>
    internal abstract class HeatInputDataCategoryDisplayMode : HeatGroupDisplayMode
    {
        #region Properties

        /// <summary>
        /// A new Guid is parsed on each access, but the literal never changes, so the category id
        /// stays stable.
        /// </summary>
        public override Guid CategoryId { get { return new Guid("91B4F3ED-9E77-45D0-8890-304657A6AE7C"); } }
        public override string CategoryName { get { return IoC.Language.Text(CommonUITextModule.InputDataId); } }
        public override double CategoryIndex { get { return 6.0; } }
        public override ImageSource LargeCategoryIcon
        {
            get
            {
                return UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/heat_display_32.xaml");
            }
        }
        public override ImageSource SmallCategoryIcon
        {
            get
            {
                return UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/heat_display_16.xaml");
            }
        }

        #endregion
    }
}
