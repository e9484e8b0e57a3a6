using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
	/// <summary>
	/// Команда добавления места действия позиции.
	/// </summary>
	internal class AddPositionRibCommand : SceneCommandBase
	{
		private readonly INode _position;
		private readonly IRib _rib;
		private INode _previousPaintingPosition;
		private bool _previousIsForAllRibs;
		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="AddPositionRibCommand"/>.
		/// </summary>
		/// <param name="position">Позиция, для которой задается место действия.</param>
		/// <param name="rib">Выработка, которая будет добавлена в место действия позиции.</param>
		/// <exception cref="ArgumentNullException">Перечисленные аргументы не могут быть <b>null</b></exception>
		public AddPositionRibCommand(INode position, IRib rib)
		{
			if (position == null) throw new ArgumentNullException(nameof(position));
			if (rib == null) throw new ArgumentNullException(nameof(rib));
			// Stored on the main position, so ribs added through a copy belong to the original.
			_position = PositionProperties.MainPosition(position);
			_rib = rib;
			// By default the rib takes the position's color and can take over painting from
			// another position.
			UsePositionColor = true;
		}

		/// <summary>
		/// Определяет нужно ли смена позиции для окраски выработки.
		/// </summary>
		public bool UsePositionColor { get; set; }

		/// <summary>
		/// Получает имя команды, предназначенное для вывода его пользователю
		/// </summary>
		public override string DisplayName => IoC.LanguageIsEnglish ? "Setting the hazard's location" : "Задание места действия позиции";

		/// <summary>
		/// Выполняет команду.
		/// </summary>
		/// <returns>True, если команда изменила состояние объектов.</returns>
		protected override bool ExecuteInternal()
		{
			// A rib already in the location changes nothing and returns false.
			if (PositionProperties.Rib(_position, _rib.Id) != null) return false;
			// The earlier "all ribs" flag is saved, because adding a single rib always clears it.
			_previousIsForAllRibs = PositionProperties.IsForAllRibs(_position);
			if (UsePositionColor)
			{
				var previousPaintingPosition = RibProperties.PaintingPosition(_rib);
				if (previousPaintingPosition != null)
				{
					// The position that painted the rib before is remembered, so undo can give the
					// color back.
					_previousPaintingPosition = previousPaintingPosition;
				}
				PositionProperties.AddRib(_position, _rib, true);
			}
			else
			{
				PositionProperties.AddRib(_position, _rib, false);
			}
			PositionProperties.SetIsForAllRibs(_position, false);
			IoC.Scene.RaiseVisualObjectChanged(_position);
			_rib.Render();
			return true;
		}

		private bool AlgorithmIsRunning
		{
			get
			{
				if (!(IoC.Algorithm.Current is SelectPositionRibsAlgorithm algorithm)) return false;
				return !algorithm.IsFinishedOrCancelled && ReferenceEquals(algorithm.Position, _position);
			}
		}

		/// <summary>
		/// Отменяет команду.
		/// </summary>
		protected override void UndoInternal()
		{
			// The rib is removed first, then given back to the earlier painting position as its
			// painting rib.
			PositionProperties.RemoveRib(_position, _rib.Id);
			if (UsePositionColor && _previousPaintingPosition != null)
			{
				PositionProperties.RemoveRib(_previousPaintingPosition, _rib.Id);
				PositionProperties.AddRib(_previousPaintingPosition, _rib, true);
			}

			if (AlgorithmIsRunning)
			{
				_rib.IsHighlighted = false;
			}

			// The "all ribs" flag is restored after the ribs, so the position ends in its state
			// from before execute.
			PositionProperties.SetIsForAllRibs(_position, _previousIsForAllRibs);
			IoC.Scene.RaiseVisualObjectChanged(_position);
			_rib.Render();
		}
	}
}
