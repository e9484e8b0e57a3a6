/*
 * Command that opens the virgin rock temperature settings form as a modal dialog owned by the
 * shell's dialog owner window.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.Heat
{
	internal class EditRockTemperatureParamsCommand : ShellCommandBase
	{
		public static readonly Guid IdValue = new Guid( "a4786610-75d0-4dc8-a735-e35e26dc0e06" );

		public override Guid Id => IdValue;

		public override string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Edit the virgin rock temperatures ditribution's parameters" : "Задание параметров распределения температуры нетронутой породы"; }
		}

		public override string CategoryName => IoC.Language.Text( CommonUITextModule.HeatId );

		public override void Execute( object args )
		{
			var form = new SettingWallTemperatureForm
			{
				Owner = IoC.Shell.OwnerForDialogs
			};

			form.ShowDialog();

			// Reached whatever the dialog returns, unlike
			// EditTemperatureDistributionParamsCommand, which returns early when its dialog is not
			// confirmed.
			base.Execute( args );
		}

		public override bool CanBeAutoRepeated => false;
	}
}
