using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

using JetBrains.Annotations;

namespace BRASAREX.Heat
{
	/// <summary>
	/// Отображает теплофизические свойства конечного узла.
	/// </summary>
	internal partial class RibEndNodeHeatProps: IVisualObjectPropertiesSection
	{
		/// <summary>
		/// Конечные узлы, для которых в рамках текущей логики отображается панель данных.
		/// Инициализируется в <see cref="Initialize"/>.
		/// </summary>
		[NotNull]
		private readonly List<IRibEndNode> _editedNodes = new List<IRibEndNode>();


		public RibEndNodeHeatProps()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Тип объекта, к которому привязана данная панель свойств дополнительных данных.
		/// </summary>
		public Guid Id
		{
			get
			{
				return new Guid(@"83b3c8cd-02c7-4124-89d1-c2f57f0020fb");
			}
		}

		/// <summary>
		/// Порядок отображения данной панели свойств среди панелей других инструментов графа.
		/// </summary>
		public double OrderIndex
		{
			get
			{
				const double BalanceOrderIndex = 1.0;
				const double RiskOrderIndex = 3.0;

				// Halfway between the two neighbouring panels: (1 + 3) / 2 = 2, so it sits between
				// them.
				return (BalanceOrderIndex + RiskOrderIndex) / 2.0;
			}
		}

		/// <summary>
		/// Заголовок данной панели свойств.
		/// </summary>
		public string DisplayName
		{
			get
			{
				return IoC.LanguageIsEnglish ? "Heat" : "Теплофизика";
			}
		}

		/// <summary>
		/// Id вкладки, в которой расположена данная панель свойств.
		/// </summary>
		public Guid TabId
		{
			get
			{
				return new Guid(@"fdc78b71-4dff-4efe-8e62-9a0b38c93e7f");
			}
		}

		/// <summary>
		/// Имя вкладки, в которой расположена данная панель свойств.
		/// </summary>
		public string TabDisplayName
		{
			get
			{
				return IoC.LanguageIsEnglish ? "Parameters" : "Параметры";
			}
		}

		/// <summary>
		/// Относительный порядок вывода вкладки свойств, заданной через TabId этой панели свойств.
		/// </summary>
		public double TabOrderIndex
		{
			get
			{
				return 2;
			}
		}

		/// <summary>
		/// Объект, который содержит визуальную составляющую данной панели свойств.
		/// </summary>
		public FrameworkElement UI
		{
			get
			{
				return this;
			}
		}

		/// <summary>
		/// Возвращает истину, если <paramref name="visualObject"/> является конечным узлом.
		/// </summary>
		/// <param name="visualObject">
		/// Объект, который проверяется.
		/// Не может быть равным <c>null</c>.
		/// </param>
		/// <returns>
		/// <p>Истина, если <paramref name="visualObject"/> является конечным узлом.</p>
		/// <p>Ложь, если <paramref name="visualObject"/> не является конечным узлом.</p>
		/// </returns>
		public bool IsApplicable(IVisualObject visualObject)
		{
			return visualObject is IRibEndNode;
		}

		/// <summary>
		/// Выделенные в графе конечные узлы.
		/// </summary>
		private IEnumerable<IRibEndNode> SelectedRibEndNodes
		{
			get
			{
				// All selected end nodes are edited together, not only the object passed to
				// Initialize.
				return from obj in IoC.Scene.SelectedObjects where IsApplicable(obj) select obj as IRibEndNode;
			}
		}


		#region Члены IVisualObjectPropertiesSection

		/// <summary>
		/// Регистрирует обработчики событий изменения значений элементов данной панели свойств.
		/// </summary>
		public void RegisterEventHandlers()
		{
		}

		/// <summary>
		/// Инициализация целевого объекта - заполняются текстовые и иные поля панели свойств
		/// </summary>
		/// <param name="visualObject">Информация для инициализации панели свойств.</param>
		/// <exception cref="System.ArgumentNullException">visualObject != null.</exception>
		public void Initialize(IVisualObject visualObject)
		{
			if (visualObject == null)
			{
				throw new ArgumentNullException(nameof(visualObject));
			}

			// The list is rebuilt on every call so nodes from an earlier selection are not saved
			// into.
			_editedNodes.Clear();
			_editedNodes.AddRange(SelectedRibEndNodes);

			// With no end nodes selected the boxes are left unconfigured, and Save then does
			// nothing.
			if (!_editedNodes.Any())
			{
				return;
			}

			// Wall temperature uses the air-temperature quantity for units, with step 0.001; gas
			// concentration below uses step 0.01.
			UIControlHelpers.Configure(_tbWallTemperature, AirTemperatureQuantity.IdValue,
									   _editedNodes.Cast<IVisualObject>(), ribItem => RibEndNodeHeatProperties.WallT((IRibEndNode)ribItem), 0.001);

			UIControlHelpers.Configure(_tbGasConcentration, GasConcentrationQuantity.IdValue,
									   _editedNodes.Cast<IVisualObject>(), ribItem => RibEndNodeHeatProperties.GasConcentration((IRibEndNode)ribItem), 0.01);
		}

		/// <summary>
		/// <inheritdoc cref="IVisualObjectPropertiesSection.Save"/>
		/// </summary>
		public ISceneCommand Save()
		{
			foreach (var node in _editedNodes)
			{
				// The same entered value is written to every edited node; the callback is passed
				// false and reads temperature.Value.
				UIControlHelpers.ReadValue(_tbWallTemperature, AirTemperatureQuantity.IdValue, false, temperature => { RibEndNodeHeatProperties.SetWallT(node, temperature.Value); });

				UIControlHelpers.ReadValue(_tbGasConcentration, GasConcentrationQuantity.IdValue, false, concentration => { RibEndNodeHeatProperties.SetGasConcentration(node, concentration.Value); });

				// Adjacent airways are refreshed after each node is saved, because their values
				// and labels depend on the node.
				RefreshNeighbours(node);
			}

			// No scene command is returned; the values are set on the nodes directly.
			return null;
		}

		/// <summary>
		/// Запрос об обновлении всех соседних ребер, т.к. от свойств узла зависят
		/// значения и подпись ребер.
		/// </summary>
		private static void RefreshNeighbours([NotNull] IRibEndNode ribEndNode)
		{
			// A copy of the adjacency is taken so refreshing cannot change the collection while it
			// is being iterated.
			foreach (var adjacentRib in ribEndNode.AdjacentRibs.ToList())
			{
				adjacentRib.RefreshAll();
			}
		}

		/// <summary>
		/// Информация о том, есть ли видимая панель свойств объектов графа.
		/// </summary>
		public bool PanelIsVisible { get; set; }

		/// <summary>
		/// <inheritdoc cref="IVisualObjectPropertiesSection.IsResizable"/>
		/// </summary>
		public bool IsResizable
		{
			get
			{
				return false;
			}
		}

		#endregion
	}
}
