using System;
using System.ComponentModel;
using System.Windows.Input;

namespace BRASAREX.WelmeRen.Common
{
	/// <summary>
	/// Выбор узла в графе
	/// </summary>
	[Localizable(false)]
	public class SelectNodeAlgorithm : ActionAlgorithm
	{
		/// <summary>
		/// Идентификатор алгоритма
		/// </summary>
		public static readonly Guid IdValue = new Guid("d509b1a8-10d4-4e8b-a0a5-e889cf0a928c");

		#region Constructors

		/// <summary>
		/// Конструктор
		/// </summary>
		public SelectNodeAlgorithm()
		{
			SelectedNode = null;
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// Идентификатор алгоритма
		/// </summary>
		/// <remarks>Должен быть уникальным для различного рода алгоритмов</remarks>
		public override Guid Id
		{
			get
			{
				return IdValue;
			}
		}

		/// <summary>
		/// Имя алгоритма, которое может быть использовано в пользовательском интерфейсе
		/// (окошко статуса, подсказка, меню и т.п.)
		/// </summary>
		public override string Name
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
				{
					return "Выбор объекта на схеме";
				}
				else
				{
					return "Selecting Object";
				}
			}
		}

		/// <summary>
		/// Критерии выбора узла.
		/// Если NULL, то можно выбрать любой узел.
		/// </summary>
		public Func<INode, bool> NodeSelector { get; set; }

		/// <summary>
		/// Выбранный узел
		/// </summary>
		public INode SelectedNode { get; private set; }

		#endregion // Properties

		#region EventHandling

		/// <summary>
		/// Алгоритм стартовал
		/// </summary>
		public override void Start()
		{
			// Сохранить и обновить состояние окошка статуса
			if (IoC.StatusBar != null)
			{
				// Saving first lets FinishOrCancel restore whatever the status bar showed before
				// this algorithm replaced its message.
				IoC.StatusBar.SaveCurrentSettings();
				IoC.StatusBar.Message = IoC.LanguageIsEnglish
					? "Click on the target object to select it, press Escape to cancel"
					: "Щелкните объект на объекте, чтобы выбрать его (Escape - отмена)";
			}

			// Базовая реализация запуска алгоритма
			base.Start();
		}

		private bool NodeCanBeSelected(INode node)
		{
			// With no selector set, every visible node under the cursor is selectable.
			if (NodeSelector == null)
			{
				return true;
			}
			else
			{
				return NodeSelector((INode)node);
			}
		}

		INode _candidateForSelectionNode;

		/// <summary>
		/// Перемещение мыши
		/// </summary>
		/// <param name="e">Аргументы</param>
		public override void OnMouseMove(AlgorithmMouseEventArgs e)
		{
			// Базовая реализация - запуск события OnMouseMove
			base.OnMouseMove(e);

			// Курсор над узлом?
			var node = IoC.Navigator.HitTestVisibleNode(e);
			// A node rejected by the selector is treated like empty space, so any current
			// highlight is dropped.
			if (node != null && NodeCanBeSelected((INode)node))
			{
				// Указали на новый узел?
				if (node != _candidateForSelectionNode)
				{
					// Снять подсветку
					if (_candidateForSelectionNode != null)
					{
						// The previous candidate must be unhighlighted before the new one is lit,
						// so at most one node stays highlighted.
						_candidateForSelectionNode.IsHighlighted = false;
						_candidateForSelectionNode.Render(false);
					}

					// Подсветить
					_candidateForSelectionNode = (INode)node;
					_candidateForSelectionNode.IsHighlighted = true;
					_candidateForSelectionNode.Render(false);
				}
			}
			else
			{
				// Снять подсветку
				if (_candidateForSelectionNode != null)
				{
					_candidateForSelectionNode.IsHighlighted = false;
					_candidateForSelectionNode.Render(false);
				}

				// Запомнить
				_candidateForSelectionNode = null;
			}
		}

		/// <summary>
		/// Клик мыши
		/// </summary>
		/// <param name="e">Аргументы</param>
		public override void OnMouseDown(AlgorithmMouseEventArgs e)
		{
			// Базовая реализация - запуск события OnMouseDown
			base.OnMouseDown(e);

			// Нажата левая кнопка мыши и выбран узел?
			if ((e.LeftButton == MouseButtonState.Pressed) && (_candidateForSelectionNode != null))
			{
				// Запомнить выбранный узел
				SelectedNode = _candidateForSelectionNode;

				// Завершить алгоритм
				Finish();
			}
		}

		/// <summary>
		/// Завершение алгоритма с отменой предыдущей (текущей) выполняемой операции или без таковой
		/// </summary>
		/// <param name="newAlgo">Алгоритм, который становится текущим после окончания этого</param>
		protected override void FinishOrCancel(IAlgorithm newAlgo = null)
		{
			// Снять подсветку
			if (_candidateForSelectionNode != null)
			{
				// Highlight is removed on both finish and cancel, so the selected node is not left
				// lit on the scene.
				_candidateForSelectionNode.IsHighlighted = false;
				_candidateForSelectionNode.Render(false);
			}

			// Вернуть окошко статуса в исходное состояние
			if (IoC.StatusBar != null)
			{
				// Pairs with SaveCurrentSettings in Start.
				IoC.StatusBar.RestoreSettings();
			}

			// Стандартное завершение алгоритма
			base.FinishOrCancel(newAlgo);
		}

		#endregion // EventHandling
	}
}
