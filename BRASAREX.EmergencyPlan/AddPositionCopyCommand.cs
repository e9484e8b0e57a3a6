using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
	/// <summary>
	/// Команда создания дубля позиции.
	/// </summary>
	internal class AddPositionCopyCommand : SceneCommandBase
	{
		private readonly INode _positionCopy;

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="AddPositionCopyCommand"/>.
		/// </summary>
		/// <param name="positionCopy">Дубль позиции.</param>
		/// <exception cref="ArgumentNullException">Перечисленные аргументы не могут быть <b>null</b></exception>
		public AddPositionCopyCommand(INode positionCopy)
		{
			// The copy already exists when the command is made, so it starts as executed; undo
			// removes it from the scene and a later execute puts it back.
			_positionCopy = positionCopy ?? throw new ArgumentNullException(nameof(positionCopy));
			IsExecuted = true;
		}

		/// <summary>
		/// Получает имя команды, предназначенное для вывода его пользователю
		/// </summary>
		public override string DisplayName => IoC.LanguageIsEnglish ? "Creating a hazard's copy" : "Создание позиции-дубля";

		/// <summary>
		/// Выполняет команду.
		/// </summary>
		/// <returns>True, если команда изменила состояние объектов.</returns>
		protected override bool ExecuteInternal()
		{
			IoC.Scene.AddVisualObject(_positionCopy);
			_positionCopy.Render(false);
			return true;
		}

		/// <summary>
		/// Отменяет команду.
		/// </summary>
		protected override void UndoInternal()
		{
			IoC.Scene.RemoveVisualObject(_positionCopy);
		}
	}
}
