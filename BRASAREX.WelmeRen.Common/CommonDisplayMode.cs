/*
 * Abstract base that places display modes in the common group, with the group name from the
 * language module's common text id, group index 1.0 and a shared 16x16 icon.
 */
namespace BRASAREX.WelmeRen.Common
{
	using System.Windows.Media;

	public abstract class CommonDisplayMode : SceneDisplayModeBase
	{
		public override string GroupName {
			get {
				return IoC.Language.Text(CommonUITextModule.CommonId);
			}
		}

		public override double GroupIndex {
			get {
				return 1.0;
			}
		}

		public override ImageSource GroupIcon {
			get {
				return UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Resources/Images/instead_of_general_16x16.xaml");
			}
		}
	}
}
