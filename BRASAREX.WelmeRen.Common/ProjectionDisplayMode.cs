/*
 * Abstract base that places display modes in the projection group, with the group name from the
 * language module, group index 1.0 and the same icon the common group uses.
 */
namespace BRASAREX.WelmeRen.Common
{
	using System.Windows.Media;

	public abstract class ProjectionDisplayMode : SceneDisplayModeBase
	{
		public override string GroupName
		{
			get
			{
				return IoC.Language.Text(CommonUITextModule.ProjectionTextId);
			}
		}

		public override double GroupIndex
		{
			get
			{
				return 1.0;
			}
		}

		public override ImageSource GroupIcon
		{
			get
			{
				return UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Resources/Images/instead_of_general_16x16.xaml");
			}
		}
	}
}
