/*
 * Yields one warning for each rib end node whose elevation is exactly zero, in scene order. Each
 * warning carries an action that moves the view to that node and selects it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	internal class ElevationsRule : IVerificationRule
	{
		public bool IsNewVerification { get { return false; } }

		public Guid RuleId
		{
			get { return new Guid("8fd50b7a-5437-4654-9f76-f7f3aa54f85d"); }
		}

		public VerificationRuleTypes? RuleType { get; private set; }

		public VerificationRuleGroups? RuleGroup { get; private set; }

		public IEnumerable<VerificationResult> Verify()
		{
			var ribEndNodes = IoC.Scene.RibEndNodes().ToList();

			for (int i = 0; i < ribEndNodes.Count; i++)
			{
				// Declared inside the loop so each closure below captures its own node rather than
				// the last one visited.
				var endNode = ribEndNodes[i];
				if (endNode.Elevation == 0)
				{
					yield return new VerificationResult(
						() =>
						{
							IoC.Scene.MoveToLocation(endNode.Location);
							new SetSelectedObjectCommand(endNode).Execute().Register();
						})
					{
						CanShowOnSchema = true,
						Severity = ErrorSeverities.Warning,
						ErrorMessage = IoC.LanguageIsEnglish ? "Elevations are not specified" : "Не заданы высотные отметки"
					};
				}
			}
		}

		public void ExecuteCommand(Object args = null)
		{
		}
	}
}
