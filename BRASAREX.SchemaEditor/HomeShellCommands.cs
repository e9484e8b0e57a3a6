using BRASAREX.WelmeRen.Common;
using Ninject;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace BRASAREX.SchemaEditor
{
	/// <summary>Команда добавления пачки выработок</summary>
	internal class AddMultipleRibsShellCommand : ShellCommandBase
	{
		/// <summary>Идентификатор команды</summary>
		public static readonly Guid IdValue = new Guid("8aa72709-bccf-427f-a8c2-9b7ea546797a");

		/// <summary>Идентификатор команды</summary>
		public override Guid Id => IdValue;

		/// <summary>Отображаемое имя команды</summary>
		public override string DisplayName => IoC.LanguageIsEnglish
			? @"Add multiple airways"
			: @"Добавление нескольких новых выработок";

		/// <summary>Имя категории, к которой принадлежит команда</summary>
		public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

		/// <summary>Выполнение команды</summary>
		/// <param name="args">Аргументы команды</param>
		public override void Execute(object args)
		{
			// Adding airways is refused on a layer that cannot be edited; the algorithm is left
			// unchanged and the base handling is skipped.
			if (!IoC.Scene.CurrentLayer.IsEditable)
				return;
			IoC.Scene.EnabledDisplayEditMode();
			// AddRibAlgorithm.Default is shared with the single airway command, so the flag must
			// be set on every run before the algorithm is made current; otherwise the mode last
			// set by the other command would persist.
			AddRibAlgorithm.Default.AddMultipleRibs = true;
			IoC.Algorithm.Current = AddRibAlgorithm.Default;
			base.Execute(args);
		}

		/// <summary>Признак автоматически повторяемой команды</summary>
		/// <remarks>Это требуется в случае, если горячая клавиша задейтствуется при вводе символов в текстовое поле</remarks>
		public override bool CanBeAutoRepeated => true;

		/// <summary>Назначенные по умолчанию клавиатурные сокращения</summary>
		/// <returns>Перечисление</returns>
		public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
		{
			// Two shortcuts for the same command: Ctrl+Shift+M and Ctrl+Shift+R, the Shift
			// variants of the single airway shortcuts.
			yield return new KeyboardShortcut {FirstKey = Key.M, ShellCommandId = IdValue, HasControlModifier = true, HasShiftModifier = true};
			yield return new KeyboardShortcut {FirstKey = Key.R, ShellCommandId = IdValue, HasControlModifier = true, HasShiftModifier = true};
		}
	} // class AddMultipleRibsShellCommand

	/// <summary>Команда добавления внутренней вершины у выработки </summary>
	internal class AddRibInnerNodeShellCommand : ShellCommandBase
	{
		/// <summary>Идентификатор команды</summary>
		public static readonly Guid IdValue = new Guid("b97dec08-183e-47fb-963b-14ed2208caa2");

		/// <summary>Идентификатор команды</summary>
		public override Guid Id => IdValue;

		/// <summary>Отображаемое имя команды</summary>
		public override string DisplayName => IoC.LanguageIsEnglish
			? @"Add a new airway vertex"
			: @"Добавление внутренней вершины у выработки";

		/// <summary>Имя категории, к которой принадлежит команда</summary>
		public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

		/// <summary>Выполнение команды</summary>
		/// <param name="args">Аргументы команды</param>
		public override void Execute(object args)
		{
			// A new algorithm instance is created on each run, unlike the shared instance used for
			// adding airways, and no layer editability check is made here.
			IoC.Algorithm.Current = new AddRibInnerNodeAlgorithm();
			base.Execute(args);
		}

		/// <summary>Признак автоматически повторяемой команды</summary>
		/// <remarks>Это требуется в случае, если горячая клавиша задейтствуется при вводе символов в текстовое поле</remarks>
		public override bool CanBeAutoRepeated => true;

		/// <summary>Назначенные по умолчанию клавиатурные сокращения</summary>
		/// <returns>Перечисление</returns>
		public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
		{
			yield return new KeyboardShortcut {FirstKey = Key.D, ShellCommandId = IdValue, HasControlModifier = true};
			// Two-key chord R then V, next to R then R for a single airway.
			yield return new KeyboardShortcut {ShellCommandId = IdValue, FirstKey = Key.R, SecondKey = Key.V};
		}
	} // class AddRibInnerNodeShellCommand

	/// <summary>Команда добавления одной выработки</summary>
	public class AddRibShellCommand : ShellCommandBase
	{
		/// <summary>Идентификатор команды</summary>
		public static readonly Guid IdValue = new Guid("0fd9c63a-f93e-4d83-85e4-91b2aaa6dd6a");

		/// <summary>Идентификатор команды</summary>
		public override Guid Id => IdValue;

		/// <summary>Отображаемое имя команды</summary>
		public override string DisplayName
			=> IoC.LanguageIsEnglish ? @"Add a new airway" : @"Добавление новой выработки";

		/// <summary>Имя категории, к которой принадлежит команда</summary>
		public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

		/// <summary>Выполнение команды</summary>
		/// <param name="args">Аргументы команды</param>
		public override void Execute(object args)
		{
			// Same editability guard as for multiple airways: on a locked layer nothing happens.
			if (!IoC.Scene.CurrentLayer.IsEditable)
				return;
			IoC.Scene.EnabledDisplayEditMode();
			// Resets the shared algorithm to single-airway mode, since the multiple airways
			// command may have left it on.
			AddRibAlgorithm.Default.AddMultipleRibs = false;
			IoC.Algorithm.Current = AddRibAlgorithm.Default;
			base.Execute(args);
		}

		/// <summary>Признак автоматически повторяемой команды</summary>
		/// <remarks>Это требуется в случае, если горячая клавиша задейтствуется при вводе символов в текстовое поле</remarks>
		public override bool CanBeAutoRepeated => true;

		/// <summary>Назначенные по умолчанию клавиатурные сокращения</summary>
		/// <returns>Перечисление</returns>
		public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
		{
			yield return new KeyboardShortcut {FirstKey = Key.M, ShellCommandId = IdValue, HasControlModifier = true};
			yield return new KeyboardShortcut { FirstKey = Key.R, SecondKey = Key.R, ShellCommandId = IdValue };
		}
	} // class AddRibShellCommand

	/// <summary>Команда копирования</summary>
	internal class CopyShellCommand : ShellCommandBase
	{
		/// <summary>Идентификатор команды</summary>
		public static readonly Guid IdValue = new Guid("21176880-d9e2-444d-a703-c4a954e587d0");

		/// <summary>Идентификатор команды</summary>
		public override Guid Id => IdValue;

		/// <summary>Отображаемое имя команды</summary>
		public override string DisplayName =>
			IoC.LanguageIsEnglish ? @"Copy to the clipboard" : @"Копирование выделенных объектов";

		/// <summary>Имя категории, к которой принадлежит команда</summary>
		public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

		/// <summary>Возможность выполнения команды</summary>
		/// <param name="args">Аргументы команды</param>
		/// <returns>Признак возможности выполнения</returns>
		public override bool CanExecute(object args) =>
			IoC.Scene.SelectedObjects.Any(o => o is IRib || o is INode || o is IRibItem);

		/// <summary>Выполнение команды</summary>
		/// <param name="args">Аргументы команды</param>
		public override void Execute(object args)
		{
			// Copy places the live selection collection on the clipboard by reference; later
			// changes to the selection may affect what the clipboard holds.
			RibbonEditTabVM.Default.TurnEditModeOn();
			IoC.Clipboard.Objects = IoC.Scene.SelectedObjects;
			base.Execute(args);
		}

		/// <summary>Признак автоматически повторяемой команды</summary>
		/// <remarks>Это требуется в случае, если горячая клавиша задейтствуется при вводе символов в текстовое поле</remarks>
		public override bool CanBeAutoRepeated => false;

		/// <summary>Назначенные по умолчанию клавиатурные сокращения</summary>
		/// <returns>Перечисление</returns>
		public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
		{
			yield return new KeyboardShortcut {FirstKey = Key.C, ShellCommandId = IdValue, HasControlModifier = true};
		}
	} // class CopyShellCommand

	/// <summary>Команда вырезания</summary>
	internal class CutShellCommand : ShellCommandBase
	{
		/// <summary>Идентификатор команды</summary>
		public static readonly Guid IdValue = new Guid("4e8e8440-5f1e-45cc-8713-22ce035cb410");

		/// <summary>Идентификатор команды</summary>
		public override Guid Id => IdValue;

		/// <summary>Отображаемое имя команды</summary>
		public override string DisplayName
			=> IoC.LanguageIsEnglish ? @"Cut to the clipboard" : @"Вырезание выделенных объектов";

		/// <summary>Имя категории, к которой принадлежит команда</summary>
		public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

		/// <summary>Возможность выполнения команды</summary>
		/// <param name="args">Аргументы команды</param>
		/// <returns>Признак возможности выполнения</returns>
		public override bool CanExecute(object args) =>
			IoC.Scene.SelectedObjects.Any(o => o is IRib || o is INode || o is IRibItem);

		/// <summary>Выполнение команды</summary>
		/// <param name="args">Аргументы команды</param>
		public override void Execute(object args)
		{
			RibbonEditTabVM.Default.TurnEditModeOn();
			// The cut is executed and then registered, so it can be undone like other scene
			// commands.
			new CutCommand().Execute().Register();
			base.Execute(args);
		}

		/// <summary>Признак автоматически повторяемой команды</summary>
		/// <remarks>Это требуется в случае, если горячая клавиша задейтствуется при вводе символов в текстовое поле</remarks>
		public override bool CanBeAutoRepeated => false;

		/// <summary>Назначенные по умолчанию клавиатурные сокращения</summary>
		/// <returns>Перечисление</returns>
		public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
		{
			yield return new KeyboardShortcut { FirstKey = Key.X, ShellCommandId = IdValue, HasControlModifier = true };
		}
	} // class CutShellCommand

	/// <summary>Команда удаления выделенных объектов</summary>
	internal class DeleteSelectedObjectsShellCommand : ShellCommandBase
	{
		/// <summary>Идентификатор команды</summary>
		public static readonly Guid IdValue = new Guid("5500f810-d7a5-46a1-a24f-6fac7d7b00b9");

		/// <summary>Идентификатор команды</summary>
		public override Guid Id => IdValue;

		/// <summary>Отображаемое имя команды</summary>
		public override string DisplayName =>
			IoC.LanguageIsEnglish ? @"Delete the selected objects" : @"Удаление выделенных объектов";

		/// <summary>Имя категории, к которой принадлежит команда</summary>
		public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

		/// <summary>Возможность выполнения команды</summary>
		/// <param name="args">Аргументы команды</param>
		/// <returns>Признак возможности выполнения</returns>
		public override bool CanExecute(object args) => IoC.Scene.LastSelected != null;

		/// <summary>Выполнение команды</summary>
		/// <param name="args">Аргументы команды</param>
		public override void Execute(object args)
		{
			if (IoC.Scene.LastSelected == null)
				return;
			// Only visible selected objects are deleted; hidden selected ones are left in place.
			var selectedObjects = IoC.Scene.SelectedObjects.Where(o => o.IsVisible).ToArray();
			var deletedObjects = AddRibItemsIfNecessary(selectedObjects);
			var count = deletedObjects.Length;
			// Confirmation is asked only when more than one object is to be deleted; a single
			// object is deleted without asking. When IoC.MessageBox is null the question is
			// skipped and deletion proceeds.
			if (count > 1)
			{
				// DeclinesWord picks the Russian form by count, for example 2 gives "объекта" and
				// 5 gives "объектов"; the English forms are all "objects".
				string word = CommonUtils.DeclinesWord(count,
					IoC.LanguageIsEnglish ? "objects" : "объект",
					IoC.LanguageIsEnglish ? "objects" : "объекта",
					IoC.LanguageIsEnglish ? "objects" : "объектов");
				string message = IoC.LanguageIsEnglish
					? $"Do you really want to delete {count} {word}?"
					: $"Вы действительно хотите удалить {count} {word}?";
				if (IoC.MessageBox != null && IoC.MessageBox.ShowAskMessage(message) != System.Windows.MessageBoxResult.Yes)
					return;
			}
			// Reference marks of the selected nodes that are not selected themselves are added, so
			// deleting a node also removes its marks. Only visible selected nodes are considered.
			var allRefMarks = selectedObjects.OfType<INode>()
				.SelectMany(n => n.GetRefMarks().Where(r => r.IsSelected == false)).ToArray();
			// Distinct keeps a mark from getting two delete commands when it is both selected and
			// added here.
			deletedObjects = deletedObjects.Concat(allRefMarks).Distinct().ToArray();
			// Every applicable handler must confirm; the first refusal cancels the whole deletion
			// before anything changes.
			foreach (var h in IoC.Default.GetAll<IDeleteConfirmationHandler>().Where(h => h.IsApplicableFor(deletedObjects)))
			{
				if (!h.ConfirmDeletion())
					return;
			}
			var commands = new List<DeleteCommand>();
			for (int index = 0; index < deletedObjects.Length;index++)
			{
				var o = deletedObjects[index];
				commands.Add(new DeleteCommand(o));
			}
			// All deletions run as one container command, so a single undo restores them all.
			// Per-object selection and visual events are suppressed, and one batched removed or
			// added notification is raised instead.
			var cc = new ContainerCommand(commands.ToArray())
			{
				SupressSelectionChanged = true,
				SupressVisualObjectEvents = true,
				UpdateLegends = true
			};
			cc.AfterExecution += (o, e) => { IoC.Scene.RaiseVisualObjectRemoved(deletedObjects); };
			cc.AfterUndo += (o, e) => { IoC.Scene.RaiseVisualObjectAdded(deletedObjects);};
			// Node links to deleted reference marks are removed before the container runs and
			// outside it; an undo adds each mark back to a layer level, which links it to its
			// node again.
			DeleteLinkOnRefMarkFromNode(deletedObjects.OfType<INodeRefMark>());
			cc.Execute();
			cc.Register();
			base.Execute(args);
		}

		/// <summary>
		/// Expands the selection with each selected airway's items and node reference marks. An
		/// airway is not expanded when its indicators or their mark are selected, or when any inner
		/// vertex is selected, because then only that part is being deleted. The HashSet removes
		/// duplicates.
		/// </summary>
		private static IVisualObject[] AddRibItemsIfNecessary(IVisualObject[] selectedObjects)
		{
			var result = new HashSet<IVisualObject>();
			foreach (var o in selectedObjects)
			{
				result.Add(o);
				if (o is IRib rib)
				{
					if ((o as VisualObjectWithIndicators)?.IndicatorsRefMarkIsSelected == true || (o as VisualObjectWithIndicators)?.IndicatorsAreSelected == true)
						continue;
					if (rib.InnerNodes.Any(n=>n.IsSelected))
						continue;
					foreach (var item in rib.Items)
					{
						result.Add(item);
					}

					foreach (var item in rib.NodeRefMarks)
					{
						result.Add(item);
					}
				}
			}
			return result.ToArray();
		}

		/// <summary>
		/// For each node owning a deleted mark, removes the node's own record of that mark by Id.
		/// An empty input returns at once.
		/// </summary>
		private void DeleteLinkOnRefMarkFromNode(IEnumerable<INodeRefMark> deletedRefMarks)
		{
			var deletedRefMarksIds = deletedRefMarks as INodeRefMark[] ?? deletedRefMarks.ToArray();
			if (deletedRefMarksIds.Length == 0)
				return;
			var nodes = deletedRefMarksIds.Select(s => s.Node).Distinct();
			var rMarks = deletedRefMarksIds.Select(s => s.Id);
			var deletedIds = rMarks as Guid[] ?? rMarks.ToArray();
			foreach (var node in nodes)
			{
				// The node's marks are copied to an array first, because RemoveRefMark changes the
				// collection being walked.
				var allRMark = node.RefMarks.ToArray();
				for (int i = 0; i < allRMark.Length; i++)
				{
					if (deletedIds.Contains(allRMark[i].Id))
					{
						node.RemoveRefMark(allRMark[i].Id);
					}
				}
			}
		}

		/// <summary>Признак автоматически повторяемой команды</summary>
		/// <remarks>Это требуется в случае, если горячая клавиша задейтствуется при вводе символов в текстовое поле</remarks>
		public override bool CanBeAutoRepeated => false;

		/// <summary>Назначенные по умолчанию клавиатурные сокращения</summary>
		/// <returns>Перечисление</returns>
		public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
		{
			yield return new KeyboardShortcut {FirstKey = Key.Delete, ShellCommandId = IdValue};
		}
	} // class DeleteSelectedObjectsShellCommand
}
