/*
 * Places heat display modes in one group with a localized name, sort index 3 and an icon, which is
 * loaded again on every read of GroupIcon.
 */
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
    public abstract class ThermalPhysicsGroupDisplayMode : SceneDisplayModeBase
    {
        public override string GroupName => IoC.Language.Text(CommonUITextModule.HeatId);

        public override double GroupIndex => 3.0;

        public override ImageSource GroupIcon => UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Resources/Images/emergency_response_plan_16.xaml");
    }
}
