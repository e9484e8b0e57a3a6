/*
 * Starts interactive placement of a new network vertex built from a given template. The command's
 * identity, caption and shortcuts all come from the template. Execute prepares a fresh IRibItem
 * and hands it to AddRibItemAlgorithm as the scene's current algorithm. Because CanBeAutoRepeated
 * is true, a completed Execute is recorded by the base class, so RepeatLastShellCommand can run it
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ninject;

namespace BRASAREX.WelmeRen.Common
{
	/// <summary>
	///     Добавление вершины
	/// </summary>
	public class AddRibItemShellCommand : ShellCommandBase
	{
		/// <summary>
		///     Конструктор
		/// </summary>
		/// <param name="ribItemTemplate">Шаблон вершины сети</param>
		/// <exception cref="T:System.ArgumentNullException"><paramref name="ribItemTemplate" /> равно 
		///     <see langword="null" /></exception>
		public AddRibItemShellCommand (IRibItemTemplate ribItemTemplate)
		{
			if (ribItemTemplate == null)
			{
				throw new ArgumentNullException (nameof(ribItemTemplate));
			}

			RibItemTemplate = ribItemTemplate;
		}

		#region #9 свойства доступные только для чтения

		/// <summary>
		///     Шаблон вершины сети
		/// </summary>
		public IRibItemTemplate RibItemTemplate { get; private set; }


		/// <summary>
		///     Мнемокод команды, который получается по коду вершины сети
		/// </summary>
		/// <param name="itemCode">Код вершины</param>
		public static Guid CommandId(int itemCode)
		{
			// The id is derived only from the vertex code, so two templates with the same Code
			// produce commands with the same Id.
			return Conversions.GuidFromInt(itemCode);
		}

		/// <inheritdoc />
		public override Guid Id => AddRibItemShellCommand.CommandId(RibItemTemplate.Code);

		#endregion

		#region #8 свойства

		/// <inheritdoc />
		public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

		/// <inheritdoc />
		public override string DisplayName
		{
			get
			{
				return String.Format(IoC.LanguageIsEnglish ? "Add '{0}'" : "Добавление '{0}'",
									 RibItemTemplate.DisplayName);
			}
		}

		#endregion

		#region #5 команды

		/// <inheritdoc />
		public override void Execute(object args)
		{
			if (!RibItemTemplate.CanAdd())
			{
				// Returning here also skips base.Execute, so a refused add is not recorded as the
				// last repeatable command.
				return;
			}

			IoC.Scene.EnabledDisplayEditMode();

			var ribitem = IoC.Default.Get<IRibItem>();

			ribitem.ItemCode = RibItemTemplate.Code;

			// Picks the milestone with the latest DateTime and uses its Value, not its DateTime,
			// as the start date; with no milestones the date from GetFirstMonthDate is used
			// instead.
			var lastMilestone = IoC.Scene.Milestones().OrderByDescending(m => m.DateTime).FirstOrDefault();
			ribitem.StartDate = lastMilestone != null ? lastMilestone.Value : CommonUtils.GetFirstMonthDate();
			IoC.Algorithm.Current = new AddRibItemAlgorithm(ribitem);


			base.Execute(args);
		}

		/// <inheritdoc />
		public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
		{
			return RibItemTemplate.DefaultShortcuts();
		}

		#endregion

		#region #7 свойства переопределяемые

		/// <inheritdoc />
		public override bool CanBeAutoRepeated => true;

		#endregion
	}
}
