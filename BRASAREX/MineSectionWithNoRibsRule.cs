/*
 * Yields one warning for each mine section with no ribs and names the section by its display name.
 * Sections with at least one rib produce nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	internal class MineSectionWithNoRibsRule : IVerificationRule
	{
		public bool IsNewVerification { get { return false; } }

		public Guid RuleId
		{
			get { return new Guid("6454a4dc-9ede-4a98-b912-13c25c8af99e"); }
		}

		public VerificationRuleTypes? RuleType { get; private set; }

		public VerificationRuleGroups? RuleGroup { get; private set; }

		public IEnumerable<VerificationResult> Verify()
		{
			var mineSections = IoC.MineSections.Sections.ToList();
			for (int i = 0; i < mineSections.Count; i++)
			{
				var mineSection = mineSections[i];
				if (mineSection.Ribs().Count == 0)
				{
					// No action is passed and CanShowOnSchema is false, so the section's display
					// name in the message is what identifies it.
					yield return new VerificationResult(null)
					{
						Severity = ErrorSeverities.Warning,
						ErrorMessage = (IoC.LanguageIsEnglish ? "Section with no airways: " : "Участок без связи с выработками: ") + mineSection.DisplayName,
						CanShowOnSchema = false
					};
				}
			}
		}

		public void ExecuteCommand(Object args = null)
		{
		}
	}
}
