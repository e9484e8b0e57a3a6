/*
 * Registers UTurnCamera as the IRibItemTemplate implementation in the Ninject kernel when
 * Initialize runs. It also supplies the module's fixed id, a Russian or English display name
 * chosen by the current language, a localized group name and a license string. Load is left empty.
 */
using System;
using BRASAREX.WelmeRen.Common;
using Ninject;
using Ninject.Modules;

namespace BRASAREX.TurnChamber
{
	// Ninject - инверсия зависимостей
    public class КамераРазворотаМодуль : ModuleInfoBase
	{
	    public readonly Guid IdValue = new Guid("44aff626-601d-4d72-b713-2bfc5426804d");


		public override Guid Id { get { return IdValue; } }

		public override void Initialize()
		{
			Kernel.Bind<IRibItemTemplate>().To<UTurnCamera>();
		}
		
		public override string DisplayName
        {
			get { return IoC.LanguageIsEnglish ? "Turn chamber" : "Камера разворота"; }
		}

		public override string GroupName
        {
			get { return IoC.Language.Text(CommonUITextModule.RibItemsId); }
		}

		public override string IsLicensedStr
        {
			get { return "EAAAAIfHOD80AT7NatgTz3uprebyAX1H/eSflbB3lRGKU1qh"; }
		}
		
		public override void Load()
        {
			
		}
	}
}
