/*
 * Registers the seven sensor templates with the kernel and gives the module its id, localized
 * display name and group. Each template is bound to IRibItemTemplate in singleton scope, so the
 * kernel keeps one instance per sensor type, while each template's Copy returns a fresh one.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Sensors
{
	public class SensorsModule : ModuleInfoBase
	{
		public readonly Guid IdValue = new Guid("40608982-f9b3-44c3-9b39-15d13823d4ea");

		public override Guid Id
		{
			get { return IdValue; }
		}

		public override void Initialize()
		{
			Kernel.Bind<IRibItemTemplate>().To<VelocitySensor>
				().InSingletonScope();

			Kernel.Bind<IRibItemTemplate>().To<CH4Sensor>
				().InSingletonScope();

			Kernel.Bind<IRibItemTemplate>().To<COSensor>()
				.InSingletonScope();

			Kernel.Bind<IRibItemTemplate>().To<CO2Sensor>()
				.InSingletonScope();

			Kernel.Bind<IRibItemTemplate>().To<O2Sensor>()
				.InSingletonScope();

			Kernel.Bind<IRibItemTemplate>().To<NOxSensor>()
				.InSingletonScope();

			Kernel.Bind<IRibItemTemplate>().To<H2SSensor>()
				.InSingletonScope();
		}

		public override string DisplayName
		{
			get
			{
				return  IoC.LanguageIsEnglish ? "Sensors" : "Датчики";
			}
		}

		public override string GroupName
		{
			get
			{
				return IoC.Language.Text(CommonUITextModule.RibItemsId);
			}
		}

		public override string IsLicensedStr
		{
			get { return "EAAAAF5b3BMOqJ7ARy5dIqL2N0BYCxNeDe3iQa8/fFp9BG6J"; }
		}

		/// <summary>
		/// Left empty; this module does all its registration in Initialize.
		/// </summary>
		public override void Load()
		{
		}
	}
}
