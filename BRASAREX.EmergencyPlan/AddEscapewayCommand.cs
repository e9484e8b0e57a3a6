using System;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
	/// <summary>
	/// Команда добавления указания на эвакуационный путь.
	/// </summary>
	internal class AddEscapewayCommand : SceneCommandBase
	{
		private readonly INode _position;
		private readonly IRib _rib;

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="AddEscapewayCommand"/>.
		/// </summary>
		/// <param name="position">Позиция, для которой задается эвакуационный путь.</param>
		/// <param name="rib">Выработка, которая будет пометлена как эвакуационный путь.</param>
		/// <exception cref="ArgumentNullException">Перечисленные аргументы не могут быть <b>null</b></exception>
		public AddEscapewayCommand(INode position, IRib rib)
		{
			if (position == null) throw new ArgumentNullException(nameof(position));
			if (rib == null) throw new ArgumentNullException(nameof(rib));
			// Escapeways are always stored on the main position, so a copy and its original share
			// one set.
			_position = PositionProperties.MainPosition(position);
			_rib = rib;
		}

		/// <summary>
		/// Возвращает или задает значения, показывающие, нужно ли пометить эвакуационный путь, как запасной.
		/// </summary>
		public bool ReserveEscapeway { get; set; }

		/// <summary>
		/// Получает имя команды, предназначенное для вывода его пользователю
		/// </summary>
		public override string DisplayName => IoC.LanguageIsEnglish ? "Setting the escapeway" : "Задание эвакуационного выхода";

		/// <summary>
		/// Выполняет команду.
		/// </summary>
		/// <returns>True, если команда изменила состояние объектов.</returns>
		protected override bool ExecuteInternal()
		{
			// null means the rib is not yet an escapeway of this position.
			bool? previousReserveEscapeway = PositionProperties.Escapeways(_position).FirstOrDefault(l => l.RibId == _rib.Id)?.IsReserve;
			bool newReserveEscapeway = ReserveEscapeway;
			// If the rib already has the same reserve flag, the command changes nothing and
			// returns false.
			if (previousReserveEscapeway == newReserveEscapeway) return false;

			PositionProperties.AddEscapeway(_position, _rib, ReserveEscapeway);
			// The reserve route is forced visible only while the escapeway selection is open for
			// this same position.
			if (ReserveEscapeway && AlgorithmIsRunning)
			{
				RibProperties.SetReserveEscapewayAlwaysShown(_rib, true);
				_rib.UpdateGeometry();
			}

			_rib.Render();

			return true;
		}

		private bool AlgorithmIsRunning
		{
			get
			{
				// The command only touches highlighting when the running algorithm edits this
				// position.
				if (!(IoC.Algorithm.Current is SelectEscapewaysAlgorithm algorithm)) return false;
				return !algorithm.IsFinishedOrCancelled && ReferenceEquals(algorithm.Position, _position);
			}
		}

		/// <summary>
		/// Отменяет команду.
		/// </summary>
		protected override void UndoInternal()
		{
			PositionEscapeWay escapeway = PositionProperties.Escapeway(_position, _rib.Id);
			if (escapeway == null) return;

			// A rib that is both main and reserve keeps the other role on undo, not the one this
			// command added. Anything else is removed.
			if (escapeway.Type == EscapewayTypes.Both)
			{
				if (ReserveEscapeway)
				{
					PositionProperties.SetEscapewayType(_position, _rib, EscapewayTypes.Main);
				}
				else
				{
					PositionProperties.SetEscapewayType(_position, _rib, EscapewayTypes.Reserve);
				}
			}
			else
			{
				PositionProperties.RemoveEscapeway(_position, _rib.Id);
			}

			_rib.UpdateGeometry();

			// Highlight and forced visibility are cleared only while the selection for this
			// position is still open.
			if (AlgorithmIsRunning)
			{
				_rib.IsHighlighted = false;
				RibProperties.SetReserveEscapewayAlwaysShown(_rib, false);
			}

			_rib.Render();
		}
	}
}
