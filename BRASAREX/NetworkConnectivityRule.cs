/*
 * Detects whether the rib network splits into subnets by counting source nodes, which are nodes
 * that start some rib but end none. Verify writes that set into _nonRepeating, and
 * StartsAtNonRepeatingNode reads it, so Verify must be enumerated first. More than one source
 * yields a single error listing the ribs that leave those nodes. ExecuteCommand toggles one
 * display mode off and on, re-rendering every rib after each change. When given a rib id, it also
 * selects that rib and moves the view to its start node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;
using BRASAREX.WelmeRen.Common;
using MathNet.Numerics.LinearAlgebra.Double;

namespace BRASAREX
{
	public class NetworkConnectivityRule: IVerificationRule
	{
		/// <summary>
		/// Filled by Verify and read by StartsAtNonRepeatingNode; it stays null until Verify's
		/// results are enumerated.
		/// </summary>
		private List<long> _nonRepeating;

		public bool IsNewVerification { get { return true; } }

		public Guid RuleId
		{
			get { return new Guid("60637bfb-312a-46ae-9d8b-d63527ae895f"); }
		}

		public VerificationRuleTypes? RuleType
		{
			get { return VerificationRuleTypes.DatabaseProblem; }
		}

		public VerificationRuleGroups? RuleGroup
		{
			get { return VerificationRuleGroups.SecondPriority; }
		}

		public IEnumerable<VerificationResult> Verify()
		{
			var allRibs = IoC.Scene.Ribs().ToList();

			if (allRibs.Count != 0)
			{
				// Node identifiers are parsed from their string form, so a node whose ToString is
				// not an integer makes Convert.ToInt64 throw FormatException.
				var fromNodes = allRibs.Select(w => Convert.ToInt64(w.FromNode.ToString()))
					.OrderBy(o => o).ToList();
				var toNodes = allRibs.Select(w => Convert.ToInt64(w.ToNode.ToString()))
					.OrderBy(o => o).ToList();
				
				// Example: ribs 1→2, 2→3 and 4→5 give from-nodes [1,2,4] and to-nodes [2,3,5],
				// leaving [1,4]. The result is 2, so an error is reported.
				_nonRepeating = fromNodes.Where(w => !toNodes.Contains(w)).ToList();
				_nonRepeating = _nonRepeating.Distinct().ToList();

				var nonRepeatingGuids = allRibs.Where(StartsAtNonRepeatingNode)
					.Select(s => s.Id).ToList();

				var result = _nonRepeating.Count;

				if (result > 1)
				{
					yield return new VerificationResult(null)
					{
						Severity = ErrorSeverities.Error,
						ErrorMessage = IoC.LanguageIsEnglish ? $"Model contains ({result}) subnets" : $"Модель содержит ({result}) подсети",
						CommentMessage = IoC.LanguageIsEnglish ? "For some calculations it is required that the model does not contain subnets. It is necessary to remove subnets or merge them into one network." : "Для проведение некоторых расчетов требуется, чтобы модель не содержала подсетей. Необходимо удалить подсети или объединить их в одну сеть.",
						CanShowOnSchema = false,
						Inspector = this,
						ErrorObjects = nonRepeatingGuids
					};
				}
			}
		}

		private Boolean StartsAtNonRepeatingNode(IRib w)
		{
			// Compares string forms, so the match depends on FromNode.ToString producing the same
			// digits that were parsed in Verify.
			return _nonRepeating.Select(s => s.ToString()).ToList().Contains(w.FromNode.ToString());
		}

		public void ExecuteCommand(Object args = null)
		{
			var modeId = new Guid("c013ec86-4e33-4afb-afe9-997f6c3d2830");

			var bMode = IoC.Scene.DisplayModes.FirstOrDefault(w => w.Id == modeId);

			if (bMode != null)
			{
				bMode.IsEnabled = false;
				IoC.Scene.Ribs().ToList().ForEach(f => f.Render(false));
				bMode.IsEnabled = true;
				IoC.Scene.Ribs().ToList().ForEach(f => f.Render(false));
			}

			if (args != null)
			{
				// The argument's string form must be a Guid, or the Guid constructor throws
				// FormatException.
				var id = new Guid(args.ToString());
				var elem = IoC.Scene.Ribs().FirstOrDefault(w => w.Id == id);
				if (elem != null)
				{
					IoC.Scene.ClearSelection();
					IoC.Scene.AddSelectedObject(new IVisualObject[] { elem });
					var cmd = new SetSelectedObjectCommand(elem);
					cmd.Execute();
					IoC.Scene.Refresh();
					IoC.Scene.MoveToLocation(elem.FromNode.Location);
				}
			}
		}
	}
}
