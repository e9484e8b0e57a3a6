/*
 * Registers this module's rib item templates, the emergency exit display mode and the escapeway
 * properties section with the Ninject kernel. Initialize binds nine IRibItemTemplate
 * implementations to the same interface, so a consumer that resolves all of them receives each
 * one. Load separately binds the escapeway UI text module.
 */
using System;
using BRASAREX.WelmeRen.Common;
using Ninject;


namespace BRASAREX.OptionalRibItems
{

	public class OptionalRibItemsModule : ModuleInfoBase
	{

		public readonly Guid IdValue = new Guid("ad0ca76a-78cf-4b54-be76-3902d3417f98");

		public override Guid Id
		{
			get { return IdValue; }
		}

		public override void Initialize()
		{
			// ToConstant registers a single EscapewayProps instance, so every resolution of the
			// section returns that same object.
			Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new EscapewayProps());

			Kernel.Bind<IRibItemTemplate>().To<MetallicKoper>();
			Kernel.Bind<IRibItemTemplate>().To<TowerKoper>();
			Kernel.Bind<IRibItemTemplate>().To<AudibleEmergencyAlarm>();
			Kernel.Bind<IRibItemTemplate>().To<AuxiliaryVentilationAxialFan>();
			Kernel.Bind<IRibItemTemplate>().To<FireDoor>();
			Kernel.Bind<IRibItemTemplate>().To<BlockEscapeway>();
			Kernel.Bind<IRibItemTemplate>().To<MineEscapeway>();
			Kernel.Bind<IRibItemTemplate>().To<Pump>();
			Kernel.Bind<IRibItemTemplate>().To<Picket>();
			Kernel.Bind<ISceneDisplayMode>().To<DisplayEmergencyExitMode>();
		}

		public override string DisplayName
		{
			get
			{
				return "Дополнительные объекты на выработках (РД 15-11-2007)";
			}
		}

		public override string GroupName
		{
			get
			{
				return IoC.Language.Text(CommonUITextModule.ComponentsId);
			}
		}

		public override string IsLicensedStr
		{
			get
			{
				return "EAAAAJ0qrogCoG6xBM8Vdk2xOzXAD+2xUI51cdmeDip2UvsM";
			}
		}

		public override void Load()
		{
			Kernel.Bind<IUITextModule>().To<EscapewayPropsText>();
		}
	}

}
