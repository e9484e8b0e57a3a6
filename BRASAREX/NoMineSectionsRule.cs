/*
 * Yields a single warning when the mine has no sections at all and nothing otherwise, so each run
 * gives at most one result. The warning carries no action and is not shown on the schema.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	internal class NoMineSectionsRule : IVerificationRule
	{
		public bool IsNewVerification { get { return false; } }

		public Guid RuleId
		{
			get { return new Guid("0901ea3d-74fd-4005-adbc-c19aeafe2bf5"); }
		}

		public VerificationRuleTypes? RuleType { get; private set; }

		public VerificationRuleGroups? RuleGroup { get; private set; }

		public IEnumerable<VerificationResult> Verify()
		{
			var mineSections = IoC.MineSections.Sections.ToList();

			if (mineSections.Count == 0)
			{
				yield return new VerificationResult(null)
				{
					Severity = ErrorSeverities.Warning,
					ErrorMessage = IoC.LanguageIsEnglish ? "No mine sections" : "Ни одного участка рудника",
					CanShowOnSchema = false
				};
			}
		}

		public void ExecuteCommand(Object args = null)
		{
		}
	}
}
