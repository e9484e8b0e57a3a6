using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
	/// <summary>
	/// Обработчик удаления позиции или ее копии, следит за удалением связанных с позицией вершин графа.
	/// </summary>
	internal class PositionOrCopyDeleteHandler : IVisualObjectDeleteHandler
	{
		private readonly List<DeleteCommand> _nodeRefMarkDeleteCommands = new List<DeleteCommand>();
		private INode _position;

		/// <summary>
		/// Возвращает приоритет обработчика, чем выше, тем раньше обработчик получит возможность посмотреть на удаляемый объект.
		/// </summary>
		public double Priority => 0.0;

		/// <summary>
		/// Возвращает или задает значения, показывающие, работает ли обработчик с удалением объекта из внутреннего выделения объекта.
		/// </summary>
		public bool IsForInnerSelection => false;

		/// <summary>
		/// Возвращает или задает значения, показывающие, можно ли удалить объект указанным обработчиком.
		/// </summary>
		/// <param name="visualObject">Объект для удаления.</param>
		/// <returns>
		///   <c>true</c> если обработчик может удалить объект, иначе, <c>false</c>.
		/// </returns>
		public bool IsApplicable(IVisualObject visualObject)
		{
			// Applies only to nodes that are positions; copies pass too if IsPosition reports true
			// for them.
			return visualObject is INode node && node.IsPosition();
		}

		/// <summary>
		/// Выполняет подготовку удаления объекта.
		/// </summary>
		/// <param name="visualObject">Объект для удаления.</param>
		/// <returns><c>true</c>, если объект действительно можно удалить, иначе - <c>false</c>.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="visualObject"/> не может быть <b>null</b></exception>
		public bool Delete(IVisualObject visualObject)
		{
			// A non-node argument throws just like null does.
			_position = visualObject as INode ?? throw new ArgumentNullException(nameof(visualObject));
			if (_position == null) return false;
			// The commands list is per deletion, so one handler instance undoes only its own last
			// Delete.
			_nodeRefMarkDeleteCommands.Clear();
            // The list is copied because each DeleteCommand changes _position.RefMarks while it is
            // being enumerated.
            foreach (var nodeRefMark in _position.RefMarks.ToList())
            {
                var deleteCommand = new DeleteCommand(nodeRefMark);
                _nodeRefMarkDeleteCommands.Add(deleteCommand);
                deleteCommand.Execute();
            }
			return true;
		}

		/// <summary>
		/// Отменяет удаление объекта.
		/// </summary>
		public void Restore()
		{
			if (_position == null) return;
			// Undo order follows the order of deletion.
			foreach (DeleteCommand deleteCommand in _nodeRefMarkDeleteCommands)
			{
				deleteCommand.Undo();
			}
		}

		/// <summary>
		/// Создает обработчика удаления.
		/// </summary>
		/// <returns>Новый <see cref="IVisualObjectDeleteHandler"/>.</returns>
		public IVisualObjectDeleteHandler CreateNew()
		{
			// A fresh instance per deletion, because the handler keeps state for Restore.
			return new PositionOrCopyDeleteHandler();
		}
	}
}
