/*
 * Shell command that opens the results of the heat model at a given 1-based position in
 * RibbonHeatTabVM.Default.HeatModels. Each position gets its own instance with its own Id. The
 * default shortcut is the chord T followed by the position's digit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
	internal class ViewNthHeatModelCommand : ShellCommandBase
	{
		#region Members

		public static readonly Guid IdValue = new Guid("e28f26b7-73fd-4d97-b384-416af5d04a01");

		public ViewNthHeatModelCommand(int orderIndex)
		{
			// Positions are 1-based, so 0 and negative values are rejected.
			if (orderIndex < 1)
			{
				throw new ArgumentOutOfRangeException(nameof(orderIndex));
			}

			OrderIndex = orderIndex;
		}
		#endregion

		#region ShellCommandBase Members

		/// <summary>
		/// The Id is computed from OrderIndex and the shared IdValue, so instances for different
		/// positions are registered under their own ids.
		/// </summary>
		public override Guid Id => Conversions.GuidFromInt(OrderIndex, IdValue);

		public int OrderIndex { get; }

		public override string DisplayName => IoC.LanguageIsEnglish ? $"Show heat model {OrderIndex}" : $"Просмотр {OrderIndex} теплофизической модели";

		public override string CategoryName => IoC.Language.Text(CommonUITextModule.HeatId);

		public override bool CanBeAutoRepeated => false;

		public override void Execute(object args)
		{
			var modelViews = RibbonHeatTabVM.Default.HeatModels;
			// For example, OrderIndex 3 with only two models returns here without calling
			// base.Execute.
			if (OrderIndex > modelViews.Count)
			{
				return;
			}

			// Converts to a 0-based index: OrderIndex 1 selects the first model.
			modelViews.ElementAt(OrderIndex - 1).ViewModelResultsCommand.Execute(null);
			base.Execute(args);
		}

		public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
		{
			// D1 is the fallback, so an index above 9, such as 12, gets the same T, 1 chord as
			// index 1.
			var secondKey = Key.D1;
			switch (OrderIndex)
			{
				case 1:
					secondKey = Key.D1;
					break;
				case 2:
					secondKey = Key.D2;
					break;
				case 3:
					secondKey = Key.D3;
					break;
				case 4:
					secondKey = Key.D4;
					break;
				case 5:
					secondKey = Key.D5;
					break;
				case 6:
					secondKey = Key.D6;
					break;
				case 7:
					secondKey = Key.D7;
					break;
				case 8:
					secondKey = Key.D8;
					break;
				case 9:
					secondKey = Key.D9;
					break;
			}
			// Uses Id rather than IdValue so the shortcut is bound to this position's command.
			yield return new KeyboardShortcut { ShellCommandId = Id, FirstKey = Key.T, SecondKey = secondKey };
		}
		#endregion
	}
}
