/*
 * Checks that every top-level mine section heads a tree at least three levels deep. It yields one
 * warning for each root that falls short.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	internal class ThreeLayersOfMineSectionsRule : IVerificationRule
	{
		public bool IsNewVerification { get { return false; } }

		public Guid RuleId
		{
			get { return new Guid("c59809fa-8a6b-45bc-bb8f-0fb4ab175232"); }
		}

		public VerificationRuleTypes? RuleType { get; private set; }

		public VerificationRuleGroups? RuleGroup { get; private set; }

		public IEnumerable<VerificationResult> Verify()
		{
			var mineSections = IoC.MineSections.Sections.ToList();

			for (int i = 0; i < mineSections.Count; i++)
			{
				var mineSection = mineSections[i];

				// Only roots are checked; the depth test below looks two levels down from each
				// root.
				if (mineSection.Parent() == null)
				{
					// A root fails if it has no children, or if any child has none. For example,
					// root A with children B (which has child C) and D (childless) fails because
					// of D.
					if (mineSection.ChildSections.Any(s => s.ChildSections.Count() == 0) ||
						mineSection.ChildSections.Count() == 0)
					{
						yield return new VerificationResult(null)
						{
							Severity = ErrorSeverities.Warning,
							ErrorMessage = IoC.LanguageIsEnglish ? "Section tree is not deep enough" : "Дерево участков должно иметь глубину в три уровня",
							CanShowOnSchema = false
						};
					}
				}
			}
		}

		public void ExecuteCommand(Object args = null)
		{
		}
	}
}
