/*
 * Shell command that edits fire resistance analysis parameters in a modal dialog. Only a confirmed
 * dialog triggers follow-up: a refresh of the scene and the base execution. The refresh happens
 * only while the dangerous overturning ribs display mode is enabled.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.EmergencyPlan
{
	using static IoC;

	internal class EditFireResistanceAnalysisParamsCommand : ShellCommandBase
	{

		public static readonly Guid IdValue = new Guid("c6e055b3-91b7-4a60-981b-fe7d98cc8a19");

		public override Guid Id
		{
			get { return IdValue; }
		}

		public override string DisplayName
		{
			get
			{
				return !LanguageIsEnglish ? "Редактирование параметров расчета «Анализ устойчивости при пожаре»"
					: "Edit fire resistance analysis parameters";
			}
		}

		public override string CategoryName
		{
			get { return Language.Text(CommonUITextModule.EmergencyPlanId); }
		}

		public override void Execute(object args)
		{
			var form = new FireResistanceAnalysisParamsForm();
			form.Owner = BRASAREX.WelmeRen.Common.IoC.Shell.OwnerForDialogs;
			var result = form.ShowDialog();
			// ShowDialog returns a nullable bool, so comparing with true treats both false and
			// null as a cancel that skips everything below.
			if(result == true)
			{
				if (BRASAREX.WelmeRen.Common.IoC.Scene.HasDisplayModeEnabled(DisplayDangerousOverturningRibsMode.ModeId))
				{
					// The re-render is queued through InvokeOnIdle rather than run inline. Each
					// rib in the scene is cast to IVisualObject and rendered with false.
					UIHelpers.InvokeOnIdle(() =>
					{
						foreach (var rib in BRASAREX.WelmeRen.Common.IoC.Scene.Ribs())
						{
							((IVisualObject)rib).Render(false);
						}
					});
				}

				base.Execute(args);
			}
			
		}

		public override bool CanBeAutoRepeated
		{

			get
			{
				return false;
			}
		}
	}
}
