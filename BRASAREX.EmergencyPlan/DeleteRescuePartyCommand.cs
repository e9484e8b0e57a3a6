using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
	/// <summary>
	/// Удаляет отряд спасателей из схемы
	/// </summary>
	internal class DeleteRescuePartyCommand : SceneCommandBase
	{
		public RescueParty RescueParty { get; private set; }

		/// <summary>
		/// Список удаленных указаний пути спасательного отряда
		/// </summary>
		private List<PositionRescueRoute> _deletedRescueRoutes = new List<PositionRescueRoute>();

		/// <summary>
		/// Список удаленных объектов "Направление спасательного отряда"
		/// </summary>
		private List<IRibItem> _deletedDirections = new List<IRibItem>();

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="DeleteRescuePartyCommand"/>.
		/// </summary>
		/// <param name="rescueParty">Отряд спасателей</param>
		public DeleteRescuePartyCommand(RescueParty rescueParty)
		{
			if (rescueParty == null) throw new ArgumentNullException(nameof(rescueParty));
			RescueParty = rescueParty;
		}

		/// <summary>
		/// Получает имя команды, предназначенное для вывода его пользователю
		/// </summary>
		public override string DisplayName => IoC.LanguageIsEnglish ? "Deleting the rescue party" : "Удаление отряда спасателей";

		/// <summary>
		/// Выполняет команду.
		/// </summary>
		/// <returns>True, если команда изменила состояние объектов.</returns>
		protected override bool ExecuteInternal()
		{
			// A party already gone from the service means nothing changes and the command returns
			// false.
			if (RescuePartyService.Default.RescueParty(RescueParty.Id) == null) return false;

			// Links are cleared before the party is removed, while its Id is still registered.
			_deletedRescueRoutes.Clear();
			_deletedDirections.Clear();
			DeleteRescueRoutes();
			DeleteRescueRouteDirections();
			RescuePartyService.Default.RemoveRescueParty(RescueParty.Id);
			if (RibbonBrasarexTabVM.Default != null)
			{
				RibbonBrasarexTabVM.Default.PopulateModes();
			}

			return true;
		}

		/// <summary>
		/// Удаляет указания на пути спасательного отряда
		/// </summary>
		private void DeleteRescueRoutes()
		{
			// All positions (code 1001) are scanned, because routes are stored per position and
			// not per party.
			List<INode> positions = IoC.Scene.Nodes(Position.CodeValue).ToList();
			for (int i = 0; i < positions.Count; i++)
			{
				INode position = positions[i];
				// The list is copied, since RemoveRescueRoute changes the collection returned by
				// RescueRoutes.
				List<PositionRescueRoute> rescueRoutes = PositionProperties.RescueRoutes(position).ToList();
				for (int j = 0; j < rescueRoutes.Count; j++)
				{
					PositionRescueRoute rescueRoute = rescueRoutes[j];
					if (rescueRoute.RescuePartyId != RescueParty.Id) continue;
					PositionProperties.RemoveRescueRoute(position, rescueRoute.RibId, RescueParty.Id);
					_deletedRescueRoutes.Add(rescueRoute);
				}
			}
		}

		/// <summary>
		/// Удаляет объекты "Направление спасательного отряда" связанные с отрядом спасателей
		/// </summary>
		private void DeleteRescueRouteDirections()
		{
			List<IRibItem> directions = IoC.Scene.RibItems(RescueRouteDirection.CodeValue).ToList();
			for (int i = 0; i < directions.Count; i++)
			{
				IRibItem direction = directions[i];
				if (RibItemProperties.RescuePartyId(direction) != RescueParty.Id) continue;
				// Directions are not deleted but unlinked by clearing the party Id, so undo only
				// needs to set it again.
				RibItemProperties.SetRescuePartyId(direction, null);
				_deletedDirections.Add(direction);
			}
		}

		/// <summary>
		/// Отменяет команду.
		/// </summary>
		protected override void UndoInternal()
		{
			// The party is added back first, so the restored routes and directions point to a
			// registered party.
			RescuePartyService.Default.AddRescueParty(RescueParty);
			RestoreRescueRoutes();
			RestoreDirections();
			if (RibbonBrasarexTabVM.Default != null)
			{
				RibbonBrasarexTabVM.Default.PopulateModes();
			}
		}

		/// <summary>
		/// Восстанавливает указания на пути спасательного отряда
		/// </summary>
		private void RestoreRescueRoutes()
		{
			for (int i = 0; i < _deletedRescueRoutes.Count; i++)
			{
				PositionRescueRoute rescueRoute = _deletedRescueRoutes[i];
				var rib = IoC.Scene.Rib(rescueRoute.RibId);
				// Routes whose rib is no longer in the scene are skipped and not restored.
				if (rib == null) continue;
				PositionProperties.AddRescueRoute(rescueRoute.Position, rib, rescueRoute.RescuePartyId);
			}
		}

		/// <summary>
		/// Восстанавливает объекты "Направление спасательного отряда" связанные с отрядом спасателей
		/// </summary>
		private void RestoreDirections()
		{
			for (int i = 0; i < _deletedDirections.Count; i++)
			{
				RibItemProperties.SetRescuePartyId(_deletedDirections[i], RescueParty.Id);
			}
		}
	}
}
