using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;
using BRASAREX.EmergencyPlan.Tasks.Explosion.Distribution;

namespace BRASAREX.EmergencyPlan
{
	/// <summary>
	/// Алгоритм построения графика развития ударной волны по выбранной пользователем траектории, начинающейся в выработке с местом взрыва.
	/// Для концов выработок пути выводится давление ударной волны, по завершении показывается график.
	/// </summary>
	internal class ImpactWaveChartAlgorithm : SelectPathAlgorithm
	{
		/// <summary>
		/// Stable identifier of the algorithm; Id returns it, so changing it changes how the
		/// algorithm is identified.
		/// </summary>
		public static readonly Guid IdValue = new Guid("eea97087-4ee3-4477-969f-f24b358b1112");

		/// <summary>
		/// Display mode that shows rib end nodes. It is turned on while the algorithm runs and
		/// turned off again at the end only if it was off at start.
		/// </summary>
		private static readonly Guid DisplayRibEndNodesModeId = new Guid("f4817527-3139-4602-bbb9-9c95e3aede3c");

		private static readonly Guid DisplayEmergencyModeId = new Guid("ae402996-a4e3-4e23-8f7f-d63a57a0cf1e");

		/// <summary>
		/// Overpressure per end node Id from the last calculation. Labels read from it, and a node
		/// missing here gets an empty label.
		/// </summary>
		private readonly Dictionary<Guid, double> _explosionPressures = new Dictionary<Guid, double>();

		/// <summary>
		/// Задает калькулятор распределения ударной волны
		/// </summary>
		private ExplosionDistributionTask ExplosionDistributionTask { get; } = new ExplosionDistributionTask();

		/// <summary>
		/// Идентификатор алгоритма
		/// </summary>
		public override Guid Id => IdValue;

		/// <summary>
		/// Имя алгоритма
		/// </summary>
		public override string Name => IoC.LanguageIsEnglish ? "Creating impact wave chart" : "Создание графика ударной волны";

		/// <summary>
		/// Whether the end-node display mode was already on before Start, so FinishOrCancel leaves
		/// the user's setting as it found it.
		/// </summary>
		private bool _displayRibEndNodes;
		private ExplosionDistributionParams _explosionParams;
		/// <summary>
		/// True when the path leaves the explosion rib through its FromNode. It decides which
		/// explosion item counts as the source and the direction of the calculation.
		/// </summary>
		private bool _startWithFromNode;

		/// <inheritdoc />
		/// <summary>
		/// Стартует алгоритм
		/// </summary>
		public override void Start()
		{
			base.Start();
			// The current state must be read before the mode is enabled on the next line, or the
			// restore in FinishOrCancel would always see it as on.
			_displayRibEndNodes = IoC.Scene.HasDisplayModeEnabled(DisplayRibEndNodesModeId);
			IoC.Scene.EnableDisplayMode(DisplayRibEndNodesModeId);
			IoC.Scene.EnableDisplayMode(DisplayEmergencyModeId);

			// Subscribed here and removed in FinishOrCancel, so a finished algorithm stops
			// recalculating.
			SelectedPathChanged += OnSelectedPathChanged;
			if (IoC.StatusBar != null)
			{
				IoC.StatusBar.Message = IoC.LanguageIsEnglish
					? "Click at airways that should be a part of the path (Enter to finish, right click to cancel)"
					: "Щелкните на выработках, которые должны войти в путь (Enter - завершение, правая кнопка - отмена)";
			}
		}

		/// <summary>
		/// Обрабатывает событие при изменении выбранного пути
		/// </summary>
		/// <param name="sender">Объект, с изменениями которого связано сообщение</param>
		/// <param name="e">Аргументы события</param>
		private void OnSelectedPathChanged(object sender, EventArgs e)
		{
			// The direction flag and the stored source segment are reset before anything else, so
			// an emptied path leaves no earlier explosion state behind.
			ExplosionDistributionTask.SetRibsTrackStartWithFromNode(false);
			ErPlan.ExplosionWaveSourceRibSegment = null;
			// Nothing is recalculated on an empty path, and the old labels stay in
			// _explosionPressures.
			if (SelectedPath.Ribs.Count <= 0) return;
			IRib explosionRib = SelectedPath.Ribs.FirstOrDefault();
			// The first rib of the path is always treated as the explosion rib; the selection
			// filter admits only ribs with an explosion location as the first pick.
			_startWithFromNode = SelectedPath.FirstEndNode == explosionRib.FromNode;

			// With more than two ribs, only the path is replaced; the explosion parameters built
			// while the path had one or two ribs are kept.
			if (SelectedPath.Ribs.Count > 2)
			{
				_explosionParams.ExplosionPath = SelectedPath.Ribs.ToArray();
			}
			else
			{
				// With one or two ribs, the explosion source and its parameters are read again
				// from the explosion item on the first rib.
				IRibItem explosionItem = GetRibExplosion(explosionRib);
				// A first rib without an explosion item leaves the earlier pressures and labels
				// unchanged.
				if (explosionItem == null) return;

				// The location must be set before the parameters are built, because
				// ExplodedRibOffset is read from ErPlan right after.
				ExplosionDistributionTask.SetExplosionLocation(explosionRib, explosionItem.CalculateLocationOnRib());
				_explosionParams = new ExplosionDistributionParams
				{
					ExplosionPath = SelectedPath.Ribs.ToArray(),
					ExplodedRibOffset = ErPlan.ExplosionRibOffset,
					ExplosiveMixtureType = RibItemProperties.ExplosiveMixtureType(explosionItem),
					ExplosivesMass = RibItemProperties.ExplosivesMass(explosionItem),
					HeatOfCombustion = RibItemProperties.HeatOfCombustion(explosionItem),
					CombustibleMixtureAirDistance = RibItemProperties.CombustibleMixtureAirDistance(explosionItem),
					ExplosionInitialPressure = RibItemProperties.ExplosionInitialPressure(explosionItem),
					ExplosionSetupType = RibItemProperties.CalculatorAlgorithmExplosionSetupType(explosionItem)
				};
			}

			// Only the per-node pressure map (Item1) is used here; Finish calculates the full
			// chart data on its own.
			IDictionary<Guid, double> nodeRadiusDictionary = ExplosionDistributionTask
				.Calculate(_explosionParams, _startWithFromNode)
				.Item1;

			// Entries are copied one by one so the labels never see a partly updated or foreign
			// dictionary.
			_explosionPressures.Clear();
			foreach (KeyValuePair<Guid, double> value in nodeRadiusDictionary)
			{
				_explosionPressures.Add(value.Key, value.Value);
			}

			UpdateAllTextLabels();
			ShowLabels();
		}

		/// <summary>
		/// Выполняет действия при нажатии клавиши
		/// </summary>
		/// <param name="e">Аргументы события</param>
		/// <returns>
		/// Значение, показывающее было ли обработано событие
		/// </returns>
		public override bool OnKeyDown(AlgorithmKeyEventArgs e)
		{
			// Enter ends path selection and opens the chart.
			if (e.Key == Key.Return)
			{
				Finish();
				return true;
			}

			// Escape is reported as not handled, so it is not passed on to the base selection
			// logic here.
			if (e.Key == Key.Escape) return false;
			return base.OnKeyDown(e);
		}

		/// <summary>
		/// Получает место взрыва в выработке с учетом направления пути.
		/// </summary>
		/// <param name="explosionRib">Выработка с местом взрыва</param>
		/// <returns>Объект места взрыва или null</returns>
		private IRibItem GetRibExplosion(IRib explosionRib)
		{
			// Picks which explosion location on the rib starts the path. With several, the one
			// nearest the rib end the path leaves from is chosen.
			List<IRibItem> explosionItems = explosionRib.Items
				.Where(i => i.Template is ExplosionLocation)
				.ToList();

			if (explosionItems.Count < 1) return null;
			IRibItem result = explosionItems.First();
			// With exactly one item there is nothing to compare.
			if (explosionItems.Count <= 1) return result;

			// An item's place along the rib is its segment index plus its distance from that
			// segment's FromNode. For example, segment 2 at 5 m comes after segment 1 at 40 m.
			IRibSegment explosionRibSegment = explosionRib.ClosestSegment(result.CalculateLocationOnRib(), out Point intersection);
			int explosionItemIndex = explosionRibSegment.Index;
			double explosionItemDistance = explosionRibSegment.FromNode.Location.DistanceTo(intersection);

			foreach (IRibItem item in explosionItems)
			{
				if (result.Id == item.Id) continue;
				IRibSegment ribSegment = explosionRib.ClosestSegment(item.CalculateLocationOnRib(), out Point intersectionPoint);
				int ribSegmentIndex = ribSegment.Index;
				double ribSegmentDistance = ribSegment.FromNode.Location.DistanceTo(intersectionPoint);
				// Going from FromNode, the item furthest along the rib is kept, so
				// earlier-or-equal candidates are skipped.
				if (_startWithFromNode && (ribSegmentIndex < explosionItemIndex || ribSegmentIndex == explosionItemIndex &&
				    ribSegmentDistance.CompareTo(explosionItemDistance) <= 0)) continue;
				// Going the other way, the item nearest FromNode is kept.
				if (!_startWithFromNode && (ribSegmentIndex > explosionItemIndex || ribSegmentIndex == explosionItemIndex &&
				    ribSegmentDistance.CompareTo(explosionItemDistance) >= 0)) continue;
				result = item;
				explosionItemIndex = ribSegmentIndex;
				explosionItemDistance = ribSegmentDistance;
			}

			return result;
		}

		/// <summary>
		/// Получает текст с давлением ударной волны для конца выработки
		/// </summary>
		/// <param name="findedRibEndNode">Найденный конец выработки</param>
		/// <returns>
		/// Описание конца выработки
		/// </returns>
		private string GetEndNodeLabel(IRibEndNode findedRibEndNode)
		{
			// A null node or a node not on the calculated path gets an empty label.
			if (findedRibEndNode == null ||
			    !_explosionPressures.ContainsKey(findedRibEndNode.Id))
				return string.Empty;

			var unitStr = IoC.UnitStr(ExplosionPressureQuantity.IdValue);
			// The pressure is converted to the user's display unit before rounding, so the label
			// matches the unit text.
			return GetStringRoundValue(IoC.UnitDisplayValue(ExplosionPressureQuantity.IdValue, _explosionPressures[findedRibEndNode.Id], true).Value) + @" " + unitStr;
		}

		private double CalculateExplosionLocationPressure()
		{
			// The pressure at the explosion site itself, as opposed to the per-node values along
			// the path.
			CalculateExplosionParams explosionePipeParams = ExplosionDistributionTask.GetCalculatedExplosionParams(_explosionParams);
			return ExplosionDistributionTask.CalculateExplosionPressure(explosionePipeParams);
		}

		/// <summary>
		/// Завершает алгоритм
		/// </summary>
		public override void Finish()
		{
			// An empty path skips the calculation and the chart, and only ends the algorithm.
			if (SelectedPath.Ribs.Count > 0)
			{
				double explosionPressure = CalculateExplosionLocationPressure();
				// The explosion pressure is stored in ErPlan before the chart opens, so it is kept
				// after the dialog closes.
				ErPlan.ExplosionPressure = explosionPressure;
				(ExplodedNetRib[] pressures, IDictionary<string, Tuple<Guid, double>> distances) =
					ExplosionDistributionTask.CalculateOverpressureByPath(_explosionParams.ExplosionPath.ToArray(),
						explosionPressure,
						_explosionParams.ExplodedRibOffset,
						ExplosionDistributionTask.CalculateCombustibleMixtureAirDistance(_explosionParams));

				// The dialog is modal, so base.Finish runs only after the user closes the chart.
				new ImpactWaveChartForm(SelectedPath, explosionPressure, distances, pressures)
				{
					Owner = IoC.Shell.OwnerForDialogs
				}.ShowDialog();
			}

			base.Finish();
		}

		/// <summary>
		/// Заканчивает алгоритм
		/// </summary>
		/// <param name="newAlgo">Новый алгоритм</param>
		protected override void FinishOrCancel(IAlgorithm newAlgo = null)
		{
			// Unsubscribing first stops path changes made during teardown from starting another
			// calculation.
			SelectedPathChanged -= OnSelectedPathChanged;
			if (!_displayRibEndNodes) IoC.Scene.DisableDisplayMode(DisplayRibEndNodesModeId);
			base.FinishOrCancel(newAlgo);
		}

		private static string GetStringRoundValue(double value)
		{
			// Whole numbers with banker's rounding: 2.5 gives 2 and 3.5 gives 4. The invariant
			// culture keeps the label independent of locale.
			return Math.Round(value, 0, MidpointRounding.ToEven).ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Получает текст для конца выработки в соответствии с пройденным путем
		/// </summary>
		/// <param name="ribEndNode">Конец выработки</param>
		/// <returns>Текст с давлением ударной волны</returns>
		protected override string GetPathValueByEndNode(IRibEndNode ribEndNode)
		{
			return GetEndNodeLabel(ribEndNode);
		}

		/// <summary>
		/// Возвращает фильтр для отбора выработок
		/// </summary>
		protected override Func<IRib, bool> SelectionFilter => rib => (SelectedPath.Ribs.Count > 0 || rib.Items.Any(i => i.Template is ExplosionLocation)) && !SelectedPath.Ribs.Contains(rib);

		/// <summary>
		/// Возвращает фильтр направления пути
		/// </summary>
		protected override Func<IRibEndNode, IRib, bool> PathFilter => (_, rib) => !SelectedPath.Ribs.Contains(rib);


		/// <inheritdoc />
		protected override bool ShowLabelByClick => true;

		/// <inheritdoc />
		protected override bool UpdateLabelsOnPathChange => true;

		/// <inheritdoc />
		protected override bool FindPathOnlyFromLastNode => true;

		/// <inheritdoc />
		protected override bool PrepareNotPassableRibs => false;
	}
}
