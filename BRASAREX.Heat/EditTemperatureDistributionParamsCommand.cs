/*
 * Command that shows the air temperature distribution parameters form modally and finishes through
 * the base class only when the user confirms the form.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
	internal class EditTemperatureDistributionParamsCommand : ShellCommandBase
	{
		public static readonly Guid IdValue = new Guid( "af837ff3-a379-4c47-925a-13331c35c3db" );

		public override Guid Id => IdValue;

		public override string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Edit the air temperatures distribution's parameters" : "Редактирование параметров распределения температуры воздуха"; }
		}

		public override string CategoryName => IoC.Language.Text( CommonUITextModule.HeatId );

		public override void Execute( object args )
		{
			var form = new TDistributionParamsForm
			{
				Owner = IoC.Shell.OwnerForDialogs
			};

			// Comparing with != true treats false and a null result alike, so both end the command
			// without calling base.Execute.
			if ( form.ShowDialog() != true )
				return;

			base.Execute( args );
		}

		public override bool CanBeAutoRepeated => false;
	}
}
