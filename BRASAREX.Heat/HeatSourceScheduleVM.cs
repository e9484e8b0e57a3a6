using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

using JetBrains.Annotations;

namespace BRASAREX.Heat
{
	/// <summary>
	/// Моделирует одну запись из расписания работы источников тепла.
	/// </summary>
	internal class HeatSourceScheduleVM: ViewModelBase
	{
		/// <summary>
		/// Ссылается на контейнер <see cref="Schedule"/>. Не может быть равным <c>null</c>.
		/// </summary>
		private readonly HeatModelParamsForm _parentVM;

		/// <summary>
		/// Команда удаления источника тепла из расписания.
		/// </summary>
		[CanBeNull]
		private RelayCommand _deleteCommand;

		/// <summary>
		/// Команда выбора объекта, работа которого моделируется расписанием.
		/// </summary>
		[CanBeNull]
		private RelayCommand _selectRibItemCommand;


		/// <summary>
		/// Команда удаления источника тепла из расписания.
		/// </summary>
		[NotNull]
		public ICommand DeleteCommand
		{
			get
			{
				// The command is created on first read and cached, so every binding shares one
				// instance.
				return _deleteCommand ?? (_deleteCommand = new RelayCommand(args => { Delete(); }));
			}
		}

		/// <summary>
		/// Команда выбора объекта, работа которого моделируется расписанием.
		/// </summary>
		[NotNull]
		public ICommand SelectRibItemCommand
		{
			get
			{
				return _selectRibItemCommand ?? (_selectRibItemCommand = new RelayCommand(args => { SelectRibItem(); }));
			}
		}

		/// <summary>
		/// <c>null</c> - если источник нагрева еще не создан пользователем.
		/// </summary>
		[CanBeNull]
		public HeatSourceSchedule Schedule { get; private set; }


		public HeatSourceScheduleVM([NotNull] HeatModelParamsForm parentVM, [CanBeNull] HeatSourceSchedule schedule = null)
		{
			if (parentVM == null)
			{
				throw new ArgumentNullException(nameof(parentVM));
			}

			_parentVM = parentVM;
			Schedule = schedule;
		}

		/// <summary>
		/// Объект, работа которого моделируется расписанием.
		/// </summary>
		[CanBeNull]
		public IRibItem TargetObject
		{
			get
			{
				return Schedule == null ? null : IoC.Scene.RibItem(Schedule.TargetObjectId);
			}

			set
			{
				if (value == null)
				{
					return;
				}

				// Choosing a target for an empty row creates the schedule first, so the row
				// becomes a real entry in the heat model.
				if (Schedule == null)
				{
					CreateNewSchedule();
				}

				Debug.Assert(Schedule != null, nameof(Schedule) + " != null");
				Schedule.TargetObjectId = value.Id;
			}
		}

		/// <summary>
		/// Время включения объекта. Задается в секундах.
		/// </summary>
		public double? StartTimeInSeconds
		{
			get
			{
				return Schedule?.StartTime == null ? null : (double?)Schedule.StartTime.Value;
			}

			set
			{
				// Negative times are ignored and the old value stays; nothing is written while the
				// row has no schedule, since a schedule only comes into being through
				// TargetObject.
				if (Schedule == null || value < 0)
				{
					return;
				}

				if (value != null)
				{
					Schedule.StartTime = value.Value;
				}
				else
				{
					Schedule.StartTime = null;
				}
			}
		}

		/// <summary>
		/// Время выключения объекта: <c>null</c>, если объект работает бесконечно долго. Задается в секундах.
		/// </summary>
		public double? EndTimeInSeconds
		{
			get
			{
				return Schedule?.EndTime == null ? null : (double?)Schedule.EndTime.Value;
			}

			set
			{
				// Same rule as the start time: negative values and rows without a schedule are
				// ignored, and null means the source never switches off.
				if (Schedule == null || value < 0)
				{
					return;
				}

				if (value != null)
				{
					Schedule.EndTime = value.Value;
				}
				else
				{
					Schedule.EndTime = null;
				}
			}
		}

		/// <summary>
		/// Создает новый источник тепла в контейнере.
		/// </summary>
		private void CreateNewSchedule()
		{
			// The schedule is added to the model before the visibility change and the event, so
			// handlers already find it in HeatModel.
			Schedule = new HeatSourceSchedule();
			_parentVM.HeatModel.AddSourceSchedule(Schedule);

			RaisePropertyChanged(nameof(EditControlsVisibility));

			// Listeners receive this row itself, which lets them detach from it and avoid creating
			// a second schedule for the same row.
			ScheduleWasCreated?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// <see cref="Visibility.Visible"/>, если <see cref="Schedule"/> не равно <c>null</c>,
		/// иначе <see cref="Visibility.Collapsed"/>.
		/// </summary>
		public Visibility EditControlsVisibility
		{
			get
			{
				return Schedule == null ? Visibility.Collapsed : Visibility.Visible;
			}
		}

		/// <summary>
		/// Возникает, когда был создан новый источник тепла. Невозможно использовать
		/// <c>event <see cref="PropertyChangedEventHandler"/> PropertyChanged</c>, потому что
		/// необходимо отключить обработку изменений во избежании повторного создания, а для этого нужно
		/// передать ссылку на <see cref="HeatSourceScheduleVM"/>.
		/// </summary>
		public event EventHandler ScheduleWasCreated;

		/// <summary>
		/// Выполняет удаление <see cref="HeatSourceSchedule"/> из <see cref="HeatModelParamsForm.HeatModel"/>.
		/// </summary>
		private void Delete()
		{
			// A row without a schedule has nothing in the model to remove, so the call is a no-op.
			if (Schedule == null)
			{
				return;
			}

			_parentVM.DeleteSchedule(this);
		}

		/// <summary>
		/// <inheritdoc cref="SelectRibItemCommand"/>
		/// </summary>
		private void SelectRibItem()
		{
			// The form is hidden so the user can pick an object in the scene; it is shown again
			// when the algorithm finishes or is cancelled.
			_parentVM.HideForm();

			var algorithm = new SelectRibItemAlgorithm
							{
								RibItemSelector = ribItem => ribItem.Template.HasPropertyEnabled("HasSchedule")
							};

			algorithm.FinishedOrCancelled += (o, e) =>
			{
				// On cancel SelectedRibItem is null and the current target stays as it was.
				if (algorithm.SelectedRibItem != null)
				{
					TargetObject = algorithm.SelectedRibItem;
					// The setter raises no notification itself, so the binding is refreshed here.
					RaisePropertyChanged(nameof(TargetObject));
				}

				_parentVM.DisplayForm();
				// Picking a target may have just created the first schedule, so the warning is
				// re-evaluated.
				_parentVM.UpdateNoSchedulesWarningVisibility();
			};

			// Making the algorithm current starts the interactive selection; the handler above
			// runs later.
			IoC.Algorithm.Current = algorithm;
		}
	}
}
