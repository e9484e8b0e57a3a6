using System;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
	/// <summary>
	/// Команда добавления указания пути отряда спасателей.
	/// </summary>
	internal class AddRescueRouteCommand : SceneCommandBase
	{
		private readonly INode _position;
		private readonly IRib _rib;
		private readonly string _rescuePartyId;

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="AddRescueRouteCommand"/>.
		/// </summary>
		/// <param name="position">Позиция, для которой задается путь отряда спасателей.</param>
		/// <param name="rib">Выработка, которую будет пометлена как путь отряда спасателей.</param>
		/// <param name="rescuePartyId">Идентификатор отряда спасателей.</param>
		/// <exception cref="ArgumentNullException">Перечисленные аргументы не могут быть <b>null</b></exception>
		public AddRescueRouteCommand(INode position, IRib rib, string rescuePartyId)
		{
			if (position == null) throw new ArgumentNullException(nameof(position));
			if (rib == null) throw new ArgumentNullException(nameof(rib));
			if (rescuePartyId == null) throw new ArgumentNullException(nameof(rescuePartyId));
			// Routes are stored on the main position; copies share them.
			_position = PositionProperties.MainPosition(position);
			_rib = rib;
			_rescuePartyId = rescuePartyId;
		}

		/// <summary>
		/// Получает имя команды, предназначенное для вывода его пользователю
		/// </summary>
		public override string DisplayName => IoC.LanguageIsEnglish ? "Setting the rescue party's search path" : "Задание пути подхода отряда спасателей";

		/// <summary>
		/// Выполняет команду.
		/// </summary>
		/// <returns>True, если команда изменила состояние объектов.</returns>
		protected override bool ExecuteInternal()
		{
			// The same rib for the same party counts as a duplicate, so the command changes
			// nothing.
			if (PositionProperties.RescueRoutes(_position)
				.Any(l => l.RibId == _rib.Id && l.RescuePartyId == _rescuePartyId)) return false;
			PositionProperties.AddRescueRoute(_position, _rib, _rescuePartyId);
			_rib.Render();
			// The ribbon modes are rebuilt because the set of routes per party affects them.
			RibbonBrasarexTabVM.Default?.PopulateModes();
			return true;
		}

		private bool AlgorithmIsRunning
		{
			get
			{
				if (!(IoC.Algorithm.Current is SelectRescueRoutesAlgorithm algorithm)) return false;
				// The rescue party must match too, because one position can have routes for
				// several parties.
				return !algorithm.IsFinishedOrCancelled && ReferenceEquals(algorithm.Position, _position) && algorithm.RescuePartyId == _rescuePartyId;
			}
		}

		/// <summary>
		/// Отменяет команду.
		/// </summary>
		protected override void UndoInternal()
		{
			PositionProperties.RemoveRescueRoute(_position, _rib.Id, _rescuePartyId);
			if (AlgorithmIsRunning)
			{
				_rib.IsHighlighted = false;
			}

			_rib.Render();
			RibbonBrasarexTabVM.Default?.PopulateModes();
		}
	}
}
