using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	/// <summary>
	/// Представляет панель отображения данных об участках для левой панели интерфейса
	/// </summary>
	internal class MineSectionPanelVM : ViewModelBase
	{ 
		#region Поля

		/// <summary>
		/// ID левой панели
		/// </summary>
		private readonly Guid _idMineSectionLeftPanel = new Guid("fc47fe87-563c-4fcf-909f-9ac9e51f4096"); // ID левой панели
		/// <summary>
		/// Верхние секции (без родительских секций)
		/// </summary>
		private readonly SmartCollection<MineSectionVM> _topSections = new SmartCollection<MineSectionVM>();
		/// <summary>
		/// Заголовки всех колонок таблицы
		/// </summary>
		private readonly SmartCollection<MineSectionColumnHeaderVM> _columnHeaders = new SmartCollection<MineSectionColumnHeaderVM>();

		/// <summary>
		/// Доступные режимы отображения
		/// </summary>
		private readonly SmartCollection<MineSectionDisplayModeVM> _modes = new SmartCollection<MineSectionDisplayModeVM>(); 

		/// <summary>
		/// Команда добавление секции
		/// </summary>
		private RelayCommand _addSectionCommand;

		/// <summary>
		/// Команда сохранения отчёта
		/// </summary>
		private RelayCommand _generateReportCommand;

		/// <summary>
		/// Команда обновления данных
		/// </summary>
		private RelayCommand _refreshCommand;

		/// <summary>
		/// Последняя добавленная секция
		/// </summary>
		private MineSection _lastCreatedMineSection;

		/// <summary>
		/// Идентификатор события изменения единиц измерения
		/// </summary>
		public static readonly Guid UnitChangedEventId = new Guid("8f2dc4af-8c5b-4e6c-b51c-64187258738e");

		#endregion

		#region Конструктор

		/// <summary>
		/// Конструктор
		/// </summary>
		public MineSectionPanelVM()
		{
			// The static Default points to the most recently constructed panel; a second instance
			// replaces the first.
			Default = this;

			// Поулчить заголовки колонок
			PopulateColumnHeaders();
			
			// Получить начальный список участков
			PopulateTopSections();
			PopulateModes();

			// Подписаться на событие перезагрузки данных текущей сцены
			IoC
				.Scene
				.SceneReloaded +=
				(o, e) =>
				{
					PopulateColumnHeaders();
					PopulateTopSections();
				};
			
			// Подписаться на событие изменения выделения объектов сцены
			IoC
				.Scene
				.SelectionChanged +=
				(o, e) =>
				{
					SelectSectionForSelectedObjects();
				};
			
			// Подписаться на событие изменения текущих участков сцены
			IoC
				.Scene
				.CurrentMineSectionsChanged +=
				(o, e) =>
				{
					UpdateTopSections();
				};

			// Подписаться на события оболочки для пересчёта индикаторов
			IoC
				.Shell
				.OnShellEvent +=
				(o, e) =>
				{
					// Any shell event may change whether adding a section is allowed, so command
					// availability is requeried first.
					RefreshCanExecuteAddMineSectionCommand();

					// A unit change affects every column, so all indicators are recalculated and
					// the per-event filter is skipped.
					if (e.EventId == UnitChangedEventId)
					{
						RecalculateAllIndicators();
						return;
					}

					// Only columns whose indicator declared this event id are recalculated; events
					// no indicator listens to cause no work.
					IEnumerable<Guid> indicatorIds =
						_columnHeaders
						.Where(c => c.Indicator.RecalculationEventIds.Contains(e.EventId))
						.Select(c => c.Indicator.Id);

					if (indicatorIds.Any())
					{
						RecalculateIndicators(indicatorIds);
					}
				};
		}

		#endregion

		#region Внутренние методы

		internal void RecalculateAllIndicators()
		{
			RecalculateIndicators(_columnHeaders.Select(c => c.Indicator.Id));
		}

		/// <summary>
		/// Выбрать верхний участок, к которому принадлежит выделеный объект
		/// </summary>
		private void SelectSectionForSelectedObjects()
		{
			// Выясняем
			var lastSelected = IoC.Scene.LastSelected as ILayerLevelObject;
			// Only ribs can be matched to sections; any other selection leaves the current
			// sections unchanged.
			var rib = lastSelected as IRib;
			if (rib == null)
				return;

			// Current sections are rebuilt from scratch, so a section stays current only if it
			// contains the selected rib.
			IoC.Scene.ClearCurrentMineSections();
			
			// Выделяем верхнее надо, если его подсекции пренадежат выделенному объекту
			_topSections
				.ToList()
				.ForEach(topSection =>
				{
					topSection
						.DoForeachSection(
							sectionVM =>
							{
								// Every section in the tree, not only top ones, is tested, so
								// nested sections containing the rib are highlighted too.
								bool isSelected = sectionVM.AllRibs().Contains(rib);
								sectionVM.IsSelected = isSelected;
								if (isSelected)
								{
									IoC.Scene.AddCurrentMineSection(sectionVM.MineSection);
								}
								sectionVM.Refresh(false);
							});
				});
		}

		/// <summary>
		/// Верхние секции (без родительских)
		/// </summary>
		public ReadOnlyObservableCollection<MineSectionVM> TopSections
		{
			get
			{
				return new ReadOnlyObservableCollection<MineSectionVM>(_topSections);
			}
		}

		/// <summary>
		/// Заголовки колонок
		/// </summary>
		public ReadOnlyObservableCollection<MineSectionColumnHeaderVM> ColumnHeaders
		{
			get
			{
				return new ReadOnlyObservableCollection<MineSectionColumnHeaderVM>(_columnHeaders);
			}
		}

		/// <summary>
		/// Получить доступные режимы отображения
		/// </summary>
		public ReadOnlyObservableCollection<MineSectionDisplayModeVM> Modes
		{
			get
			{
				return new ReadOnlyObservableCollection<MineSectionDisplayModeVM>(_modes);
			}
		}

		/// <summary>
		/// Получить доступные режимы отображения
		/// </summary>
		private void PopulateModes()
		{
			_modes.Clear();
			// Modes are sorted by display name, so their order follows the current language.
			var allModes = IoC.SectionDisplayModes().ToList();
			_modes
				.AddRange(
					allModes
						.OrderBy(m => m.DisplayName)
						.Select(m => new MineSectionDisplayModeVM(m, this)));
		}

		/// <summary>
		/// Обновить IsEnabled у всех режимов
		/// </summary>
		internal void UpdateAllModes()
		{
			foreach (MineSectionDisplayModeVM modeVM in _modes)
			{
				modeVM.UpdateIsEnabled();
			}
			// Mode changes can alter which indicators apply, so columns are rebuilt and each row's
			// value list is regenerated to match.
			PopulateColumnHeaders();
			_topSections
				.ToList()
				.ForEach(topSection =>
				{
					topSection
						.DoForeachSection(
							sectionVM =>
							{
								sectionVM.UpdateColumnValuesList();
								sectionVM.Refresh(false);
							});
				});
		}

		/// <summary>
		/// Выбранный раздел
		/// </summary>
		public MineSectionVM SelectedSection
		{
			get
			{
				MineSectionVM selectedSectionVM = null;
				foreach (MineSectionVM topVM in _topSections)
				{
					topVM.DoForeachSection(section =>
					{
						if (section.IsSelected)
						{
							selectedSectionVM = section;
						}
					});
				}
				return selectedSectionVM;
			}
		}

		/// <summary>
		/// Получить список верхних участков
		/// </summary>
		private void PopulateTopSections()
		{
			// Clear and re-add also drop view models for sections removed from the scene on
			// reload.
			_topSections.Clear();
			_topSections
				.AddRange(
					IoC
						.MineSections
						.Sections
						.Where(s => s.ParentId.HasValue == false)
						.OrderBy(s => s.ListIndex)
						.Select(s => new MineSectionVM(s, this, null)));

			// Установим индексы
			for (int i = 0; i < _topSections.Count; i++)
			{
				// Stored indices are rewritten to 0..n-1 in display order, closing any gaps or
				// duplicates in the loaded ListIndex values.
				_topSections[i].MineSection.ListIndex = i;
			}
		}

		/// <summary>
		/// Обновить выделение верхних разделов
		/// </summary>
		private void UpdateTopSections()
		{
			_topSections
				.ToList()
				.ForEach(
					topSection =>
					{
						topSection
							.DoForeachSection(
								sectionVM =>
								{
									// Selection follows the scene's current sections by id, so the
									// panel mirrors changes made elsewhere.
									sectionVM.IsSelected = IoC.Scene.CurrentMineSections.ContainsKey(sectionVM.MineSection.Id);
									sectionVM.Refresh(false);
								});
					});
		}

		/// <summary>
		/// Обновить данные списка колонок
		/// </summary>
		private void PopulateColumnHeaders()
		{
			// Only applicable indicators become columns, ordered by OrderIndex; the set is
			// re-evaluated on each call.
			_columnHeaders.Clear();
			_columnHeaders
				.AddRange(
					IoC.Default
						.GetAll<IMineSectionIndicator>()
						.Where(i => i.IsApplicable)
						.OrderBy(i => i.OrderIndex)
						.Select(i => new MineSectionColumnHeaderVM(i)));
		}

		/// <summary>
		/// Добавить новый участок
		/// </summary>
		private void AddNewSection()
		{
			// Создадим без привязки к родительскому разделу
			var newSection = new MineSection { DisplayName = IoC.LanguageIsEnglish ? "New Section" : "Новый участок" };
			IoC.MineSections.AddSection(newSection);

			// SelectedSection is computed by walking the whole tree on every read; with several
			// selected sections the last one visited wins.
			if (SelectedSection == null)
			{
				// Если не выбран раздел, то создадим раздел верхнего уровня.
				var newMineSectionVM = new MineSectionVM(newSection, this, null);
				_topSections.Add(newMineSectionVM);
				// TopSections returns a new wrapper on each read, so the binding is told to fetch
				// it again.
				RaisePropertyChanged("TopSections");
			}
			else
			{	
				// Если выбран раздев, то создадим как подсекцию
				var newMineSectionVM = new MineSectionVM(newSection, this, SelectedSection);
				// The model's ParentId is set alongside the view model link so both trees agree
				// after reload.
				newSection.ParentId = SelectedSection.MineSection.Id;
				SelectedSection.AddChildSection(newMineSectionVM);
				SelectedSection.IsExpanded = true;
			}

			_lastCreatedMineSection = newSection;
			
			RefreshCanExecuteAddMineSectionCommand();
		}

		/// <summary>
		/// Пересмотреть вычисляемость команды CanExecute AddMineSectionCommand
		/// </summary>
		private void RefreshCanExecuteAddMineSectionCommand()
		{
			CommandManager.InvalidateRequerySuggested();
		}

		/// <summary>
		/// Удалить участок
		/// </summary>
		/// <param name="sectionVM">Участки</param>
		internal void DeleteSection(MineSectionVM sectionVM)
		{
			if (sectionVM == null)
				throw new ArgumentNullException("sectionVM");

			// Запросим подтверждение
			var messageFormat = IoC.LanguageIsEnglish ? "Delete the mine section called '{0}'?" : "Удалить участок рудника '{0}'?";
			var result = IoC.MessageBox.ShowAskMessage(string.Format(messageFormat, sectionVM.DisplayName), false);
			if (result != System.Windows.MessageBoxResult.Yes)
				return;

			// Получим все выработки перерисовать потом
			var ribsToRender = sectionVM.AllRibs();

			// Удалим секцию (и все ее подсекции)
			if (sectionVM.ParentSectionVM == null)
			{
				if (_topSections.Contains(sectionVM))
				{
					_topSections.Remove(sectionVM);
				}
			}
			else
			{
				sectionVM.ParentSectionVM.RemoveChildSection(sectionVM);
			}

			// Children are deleted from the model before the parent so every delete handler sees
			// each section, deepest included.
			sectionVM
				.MineSection
				.AllChildSections()
				.ToList()
				.ForEach(
					childSection => DeleteMineSection(childSection)
				);
			DeleteMineSection(sectionVM.MineSection);

			// Пересчитаем индиаторы
			RecalculateAllIndicators();

			ribsToRender
				.ToList()
				.ForEach(r => r.Render(false));
		}

		/// <summary>
		/// Удалить раздел
		/// </summary>
		/// <param name="section">Раздел</param>
		private void DeleteMineSection(MineSection section)
		{
			// Each registered handler is run before the section leaves the model, so handlers can
			// still read it.
			foreach (var handler in IoC.SectionDeleteHandlers())
			{
				handler.Delete(section);
			}
			IoC.MineSections.DeleteSection(section.Id);
		}

		/// <summary>
		/// Отменить выделения всех секций
		/// </summary>
		internal void UnselectedAll()
		{
			if (SelectedSection != null)
			{
				SelectedSection.IsSelected = false;
			}
		}

		/// <summary>
		/// пересчитать индикаторы для колонок с заданными идентификаторами
		/// </summary>
		/// <param name="indicatorIds">Идентификаторы индикатора</param>
		private void RecalculateIndicators(IEnumerable<Guid> indicatorIds)
		{
			// В зависимости от режима, пересчет может быть запрещён
			if (IoC.Shell.PanelContainerIsVisible
				&& IoC.Shell.PanelContainer.CurrentPanelId == _idMineSectionLeftPanel)
			{
				// OK, нам нужно перерисовывать индикаторы в списке
			}
			else
			{
				return;
			}
			
			var timeConsumingProcess = new TimeConsumingProcess();
			timeConsumingProcess.OperationName = IoC.LanguageIsEnglish ? "Calculating mine section indicators" : "Вычисление индикаторов участков";
			
			// Flushes pending UI work so the progress display appears before the long calculation
			// starts.
			UIHelpers.UpdateUI();
			
			timeConsumingProcess.ExecuteOnUIThread(() =>
			{
				// One token is shared by the whole pass, so each section can tell calculations of
				// the same run apart from earlier ones.
				Guid calculationTokenId = Guid.NewGuid();
				
				_topSections.ToList()
					.ForEach(topSection => topSection.RecalculateIndicators(indicatorIds, calculationTokenId));
			}, null);
		}

		/// <summary>
		/// Переместить секцию
		/// </summary>
		/// <param name="sectionVM">Секция, которую перемещыем</param>
		/// <param name="newParentVM">Секция в которую перемещаем</param>
		/// <param name="defenition">Расстояние</param>
		public void MoveSection(MineSectionVM sectionVM, MineSectionVM newParentVM, double defenition)
		{
			if (sectionVM == null)
				throw new ArgumentNullException("sectionVM");

			MineSectionVM grandChildParent = null;

			if (newParentVM != null && newParentVM.ParentSectionVM != null)
			{
				 grandChildParent = newParentVM.ParentSectionVM;
			}

			// Threshold split: above 1.7 with a target, the value picks one of three drops: up to
			// 10 with a top-level target inserts the section at the target's position, 18 or more
			// places it after the target (one level up from a child target), anything else nests
			// it under the target. At 1.7 or below, or with no target, the section is nested or
			// made top-level directly.
			if (defenition > 1.7 && newParentVM != null)
			{
				//если высота dragable обьекта меньше или равна 10
				if (defenition <= 10 && grandChildParent == null)
				{
					// Удалить секцию из списка текущих подсекций
					if (sectionVM.ParentSectionVM == null)
					{
						if (_topSections.Contains(sectionVM))
						{
							_topSections.Remove(sectionVM);
						}
					}
					else
					{
						// ParentId is cleared before detaching and reassigned below in every
						// branch, so the model never keeps a stale parent while the section sits
						// in a new place.
						sectionVM.MineSection.ParentId = null;
						sectionVM.ParentSectionVM.RemoveChildSection(sectionVM);
						sectionVM.ParentSectionVM.RefreshPaintedRibs();
					}
					sectionVM.MineSection.ParentId = null;
					sectionVM.ParentSectionVM = null;

					// Обновляем индексы всех секций
					for (int i = 0; i < _topSections.Count; i++)
					{
						_topSections[i].MineSection.ListIndex = i;
					}

					// Обновляем индекс секции
					sectionVM.MineSection.ListIndex = newParentVM.MineSection.ListIndex;

					// Вставляем секцию в списке верхних в нужную позицию
					_topSections.Insert(newParentVM.MineSection.ListIndex, sectionVM);

					// Обновляем индексы всех секций
					for (int i = 0; i < _topSections.Count; i++)
					{
						_topSections[i].MineSection.ListIndex = i;
					}

				}
				//если высота dragable обьекта больше или равна 18
				else if (defenition >= 18)
				{
					// Удалить секцию из списка текущих подсекций
					if (sectionVM.ParentSectionVM == null)
					{
						if (_topSections.Contains(sectionVM))
						{
							_topSections.Remove(sectionVM);
						}
					}
					else
					{
						sectionVM.MineSection.ParentId = null;
						sectionVM.ParentSectionVM.RemoveChildSection(sectionVM);
						sectionVM.ParentSectionVM.RefreshPaintedRibs();
					}
					//помещаем секцию на уровень выше
					if (grandChildParent == null)
					{
						sectionVM.MineSection.ParentId = null;
						sectionVM.ParentSectionVM = null;

						// Обновляем индекс секции
						sectionVM.MineSection.ListIndex = newParentVM.MineSection.ListIndex;
						
						// Обновляем индексы всех секций
						for (int i = 0; i < _topSections.Count; i++)
						{
							_topSections[i].MineSection.ListIndex = i;
						}

						// Добавляем после родительской секции
						if (_topSections.Count == newParentVM.MineSection.ListIndex + 1)
						{
							_topSections.Add(sectionVM);
						}
						else
						{
							_topSections.Insert(newParentVM.MineSection.ListIndex + 1, sectionVM);
						}

						// Обновляем индексы всех секций
						for (int i = 0; i < _topSections.Count; i++)
						{
							_topSections[i].MineSection.ListIndex = i;
						}
					}
					else
					{
						// A child target means the section becomes a sibling placed right after it
						// under the same parent, not a child of it.
						sectionVM.MineSection.ParentId = grandChildParent.MineSection.Id;
						sectionVM.ParentSectionVM = grandChildParent;
						grandChildParent.InsertaAfterChildSections(sectionVM, newParentVM);
						newParentVM.RefreshPaintedRibs();
					}

				}
				//все остальные случаи
				else
				{
					// Удалить секцию из списка текущих подсекций
					if (sectionVM.ParentSectionVM == null)
					{
						if (_topSections.Contains(sectionVM))
						{
							_topSections.Remove(sectionVM);
						}
					}
					else
					{
						sectionVM.MineSection.ParentId = null;
						sectionVM.ParentSectionVM.RemoveChildSection(sectionVM);
						sectionVM.ParentSectionVM.RefreshPaintedRibs();
					}

					// Определим новый раздел верхнего уровня или подуровня
					if (newParentVM == null)
					{
						sectionVM.MineSection.ParentId = null;
						sectionVM.ParentSectionVM = null;
						if (_topSections.Contains(newParentVM) == false)
						{
							_topSections.Add(sectionVM);
						}
					}
					else
					{
						sectionVM.MineSection.ParentId = newParentVM.MineSection.Id;
						sectionVM.ParentSectionVM = newParentVM;
						newParentVM.AddChildSection(sectionVM);
						newParentVM.RefreshPaintedRibs();
					}
				}

			}
			else
			{
				// Удалить секцию из списка текущих подсекций
				if (sectionVM.ParentSectionVM == null)
				{
					if (_topSections.Contains(sectionVM))
					{
						_topSections.Remove(sectionVM);
					}
				}
				else
				{
					sectionVM.MineSection.ParentId = null;
					sectionVM.ParentSectionVM.RemoveChildSection(sectionVM);
					sectionVM.ParentSectionVM.RefreshPaintedRibs();
				}

				// Определим новый раздел верхнего уровня или подуровня
				if (newParentVM == null)
				{
					sectionVM.MineSection.ParentId = null;
					sectionVM.ParentSectionVM = null;
					if (_topSections.Contains(newParentVM) == false)
					{
						_topSections.Add(sectionVM);
					}
				}
				else
				{
					sectionVM.MineSection.ParentId = newParentVM.MineSection.Id;
					sectionVM.ParentSectionVM = newParentVM;
					newParentVM.AddChildSection(sectionVM);
					newParentVM.RefreshPaintedRibs();
				}

			}

			// Пересчитаем индиаторы
			RecalculateAllIndicators();

			sectionVM.RefreshPaintedRibs();
		}

		#endregion

		#region Привате

		/// <summary>
		/// Открыть окно формирования отчёта
		/// </summary>
		private void GenerateReport()
		{
			// With no selection the report form receives null.
			new MineSectionReportForm(SelectedSection?.MineSection) { Owner = IoC.Shell.OwnerForDialogs }
				.ShowDialog();
		}

		/// <summary>
		/// Команда добавление раздела
		/// </summary>
		public ICommand AddSectionCommand
		{
			get
			{
				return 
					_addSectionCommand ??
					(_addSectionCommand = new RelayCommand(CheckCanExecute, args => AddNewSection()));
			}
		}

		/// <summary>
		/// Adding is blocked only when the selected section is the one just created and the rule
		/// service refuses a child for it; any other selection, or none, allows it.
		/// </summary>
		private bool CheckCanExecute(object c)
		{
			return
				SelectedSection == null ||
				_lastCreatedMineSection != SelectedSection.MineSection ||
				HierarchySitesRuleService.AddSiteIsAllowed(_lastCreatedMineSection);
		}

		/// <summary>
		/// Команда сохранения отчёта
		/// </summary>
		public ICommand GenerateReportCommand
		{
			get
			{
				return 
					_generateReportCommand
					?? (_generateReportCommand = new RelayCommand(args => GenerateReport()));
			}
		}

		/// <summary>
		/// Команда для обновления данных
		/// </summary>
		public ICommand RefreshCommand
		{
			get
			{
				return
					_refreshCommand
					?? (_refreshCommand = new RelayCommand(args => RecalculateAllIndicators()));
			}
		}

		/// <summary>
		/// Получить экземпляр данного класса
		/// </summary>
		public static MineSectionPanelVM Default { get; private set; }

		#endregion
	}
}
