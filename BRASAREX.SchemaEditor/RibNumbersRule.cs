/*
 * Checks airways for a missing number, treating null and empty alike. It reports only the first
 * airway found as an error that can be shown on the schema. Showing that error moves the view to
 * the airway's start node and selects the airway.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
	/// <summary>
	/// Правило проверки: у всех выработок задан номер.
	/// </summary>
	class RibNumbersRule : IVerificationRule
	{
		#region IVerificationRule Members

		public bool IsNewVerification
		{
			get { return false; }
		}


		public Guid RuleId
		{
			get { return new Guid("ddec36a2-9a8b-47d3-846c-153b8e2758a4"); }
		}


		public Nullable<VerificationRuleTypes> RuleType
		{
			get { return null; }
		}


		public Nullable<VerificationRuleGroups> RuleGroup
		{
			get { return null; }
		}


		public IEnumerable<VerificationResult> Verify()
		{
			List<IRib> ribs = IoC.Scene.Ribs().ToList();
			foreach (IRib rib in ribs)
			{
				if (string.IsNullOrEmpty(rib.Number))
				{
					var result = new VerificationResult(
						() =>
						{
							// The view is centered on the airway's FromNode location, while the
							// selection goes to the airway itself.
							IoC.Scene.MoveToLocation(rib.FromNode.Location);
							new SetSelectedObjectCommand(rib)
								.Execute()
								.Register();
						})
					{
						CanShowOnSchema = true,
						Severity = ErrorSeverities.Error,
						ErrorMessage = IoC.LanguageIsEnglish ? "Airway with no number" : "Не задан номер у выработки",
					};

					yield return result;
					// Stopping here means that one run yields at most one result, even if several
					// airways have no number.
					yield break;
				}
			}
		}


		public void ExecuteCommand(object args = null)
		{
		}

		#endregion
	}
}
