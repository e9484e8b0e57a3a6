using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Участки, у которых не задан (не рассчитан) требуемый расход воздуха
	/// </summary>
	internal class MinQSpecifiedRule : IVerificationRule
	{
		public bool IsNewVerification => false;

		public Guid RuleId => new Guid("5b0c1e5e-6f2a-4d1b-9c55-2d8f0b7a3e41");

		public VerificationRuleTypes? RuleType => null;

		public VerificationRuleGroups? RuleGroup => null;

		public IEnumerable<VerificationResult> Verify()
		{
			foreach (var mineSection in IoC.MineSections.Sections.ToList())
			{
				if (mineSection.MinQ() <= 0)
				{
					yield return new VerificationResult(null)
					{
						Severity = ErrorSeverities.Warning,
						ErrorMessage = (IoC.LanguageIsEnglish ? "Required air quantity is not specified: " : "Не задан требуемый расход воздуха: ") + mineSection.DisplayName,
						CanShowOnSchema = false
					};
				}
			}
		}

		public void ExecuteCommand(object args = null)
		{
		}
	}
}
