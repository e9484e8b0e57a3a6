/*
 * A Fluent ribbon group that loads its XAML, takes a new AirControlRibbonVM as data context, and
 * presents itself as an extra UI element with fixed name, location and order values.
 */
using Fluent;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.OptimalControl
{
	internal partial class AirControlRibbon : RibbonGroupBox, IExtraUIElement
	{
		public AirControlRibbon()
		{
			this.InitializeComponent();
			base.DataContext = new AirControlRibbonVM();
		}
		public string ElementName
		{
			get
			{
				return "Air";
			}
		}
		public string Location
		{
			get
			{
				return "After";
			}
		}
		public double OrderIndex
		{
			get
			{
				return 1.0;
			}
		}
		public System.Windows.FrameworkElement UI
		{
			get
			{
				return this;
			}
		}
	}
}
