using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Участки, на которые по модели поступает меньше воздуха, чем требуется (как у индикатора MinQIndicator)
	/// </summary>
	internal class SectionMinQRule : IVerificationRule
	{
		public bool IsNewVerification => false;

		public Guid RuleId => new Guid("c3f4a8d2-0e7b-4b6a-8f1d-6a2e9c5d7b13");

		public VerificationRuleTypes? RuleType => null;

		public VerificationRuleGroups? RuleGroup => null;

		public IEnumerable<VerificationResult> Verify()
		{
			foreach (var mineSection in IoC.MineSections.Sections.ToList())
			{
				if (AirflowProperties.MineSectionProps.ModelInputQ(mineSection) < mineSection.MinQ())
				{
					yield return new VerificationResult(null)
					{
						Severity = ErrorSeverities.Error,
						ErrorMessage = (IoC.LanguageIsEnglish ? "Air quantity is less than required: " : "Расход воздуха меньше требуемого: ") + mineSection.DisplayName,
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
