/*
 * Plugin module whose Initialize registers with the Kernel container the borehole node template,
 * its display mode, two property sections and a resizing handler; Load does nothing.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Borehole
{
	public class СважинаСЦеликомМодуль : ModuleInfoBase
	{
		public readonly Guid IdValue = new Guid("81571ee5-bcb0-4203-8bdc-dce9f383d6dd");

		public override Guid Id
		{
			get { return IdValue; }
		}

		public override void Initialize()
		{
			Kernel.Bind<INodeTemplate>().To<Borehole>();
			Kernel.Bind<ISceneDisplayMode>().To<DisplayBoreholesMode>();
			// ToConstant shares one instance of each section across all resolutions, so the
			// general section's edited-node list persists between uses, whereas the movement
			// handler is created anew per resolution.
			Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new BoreholeGeneralPropertiesSection());
			Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new BoreholeFontPropertiesSection());
			Kernel.Bind<IVisualObjectMovementHandler>().To<BoreholeResizingHandler>().InTransientScope();
		}

		public override string DisplayName
		{
			get { return !IoC.LanguageIsEnglish ? "Скважины с целиком" : "Boreholes"; }
		}

		public override string GroupName
		{
			get { return IoC.Language.Text(CommonUITextModule.NodesId); }
		}

		public override string IsLicensedStr
		{
			get { return "EAAAAA7wyRHSYsEuOfUHIKbj4mGksyypNzZTdFaR3iwE2BGJ"; }
		}

		public override void Load()
		{
		}
	}
}
