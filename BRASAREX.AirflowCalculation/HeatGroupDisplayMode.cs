/*
 * Abstract base that puts derived display modes into the heat group. The group name comes from the
 * language text module, the group sits at index 3.0, and its icon is a XAML drawing loaded from
 * the application's resources.
 */
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Base display mode for the heat group.
    /// </summary>
    internal abstract class HeatGroupDisplayMode : SceneDisplayModeBase
    {
        #region Properties

        public override string GroupName { get { return IoC.Language.Text(CommonUITextModule.HeatId); } }
        public override double GroupIndex { get { return 3.0; } }
        public override ImageSource GroupIcon
        {
            get
            {
                return UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/tgd_group_16.xaml");
            }
        }

        #endregion
    }
}
