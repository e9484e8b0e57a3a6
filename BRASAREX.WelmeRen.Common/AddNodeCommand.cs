using System;
using System.ComponentModel;

namespace BRASAREX.WelmeRen.Common
{
	/// <summary>
	/// Добавление пустого узла в схему
	/// </summary>
	[Localizable(false)]
	public class AddNodeCommand : SceneCommandBase
	{
		private INode _node;

		#region Constructors

		public AddNodeCommand(INode node)
		{
			if (node == null)
			{
				// DisplayName and UndoInternal dereference the node, so it is required up front.
				throw new ArgumentNullException("node");
			}

			// Стартовое заполнение
			_node = node;
			// The node is already on the scene when the command is built, so the command starts in
			// the executed state.
			IsExecuted = true;
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// Видимое пользователю название команды (для списка истории действий в окошке истории)
		/// </summary>
		public override string DisplayName
		{
			get
			{
				return String.Format(IoC.LanguageIsEnglish ? "Adding an object ({0})" : "Добавление объекта ({0})", _node.Template.DisplayName);
			}
		}

		#endregion // Properties

		#region Command Execution

		/// <summary>
		/// Выполнить команду
		/// </summary>
		/// <returns>True, если успешно</returns>
		protected override bool ExecuteInternal()
		{
			// Nothing to do here: the node was added before the command was created.
			return true;
		}

		/// <summary>
		/// Отменить команду
		/// </summary>
		protected override void UndoInternal()
		{
			// Undo removes the added node from the scene.
			DeleteCommand.DeleteVisualObject(_node);
		}

		#endregion // Command Execution
	}
}
