/*
 * Reports, as an error that can be shown on the schema, each airway end node for which a combine
 * command could still run. Verify yields results lazily. Each result carries an action that
 * centers the scene on the node and selects it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
	/// <summary>
	/// Правило проверки: все концы выработок объединены в узлы.
	/// </summary>
	class NodesToCombineRule : IVerificationRule
	{
		#region IVerificationRule Members

		public bool IsNewVerification
		{
			get { return false; }
		}


		public Guid RuleId
		{
			get { return new Guid("25b3eec8-91ce-45e6-b1b1-9ac581007e1b"); }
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
			// Because the iterator body is deferred, the end nodes are copied to a list at the
			// first MoveNext, not when Verify is called.
			List<IRibEndNode> ribEndNodes = IoC.Scene.RibEndNodes().ToList();
			foreach (IRibEndNode endNode in ribEndNodes)
			{
				RibEndNodeCombineCommand combineCommand = new RibEndNodeCombineCommand(endNode, true);
				// A node the combine command could still act on counts as not combined. Nodes it
				// cannot act on produce no result.
				if (combineCommand.CanExecute())
				{
					var result = new VerificationResult(
						() =>
						{
							// This action runs only when the result is shown. It moves the view to
							// the node first, then selects the node through a registered command.
							IoC.Scene.MoveToLocation(endNode.Location);
							new SetSelectedObjectCommand(endNode)
								.Execute()
								.Register();
						})
					{
						CanShowOnSchema = true,
						Severity = ErrorSeverities.Error,
						ErrorMessage = IoC.LanguageIsEnglish ? "Not combined airway end node" : "Необъединенный узел выработки",
					};

					yield return result;
				}
			}
		}


		public void ExecuteCommand(object args = null)
		{
		}

		#endregion
	}
}
