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
	/// Отображает Индекс опасности обморожения сотрудников.
	/// </summary>
	internal partial class RibFrostbiteProps: IVisualObjectPropertiesSection
	{
		/// <summary>
		/// Выработки, для которых в рамках текущей логики отображается панель данных.
		/// Инициализируется в <see cref="Initialize"/>.
		/// </summary>
		[NotNull]
		private readonly List<IRib> _editedRibs = new List<IRib>();


		public RibFrostbiteProps()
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
				return new Guid(@"dd7f6e6b-c19d-4291-866d-216715040b23");
			}
		}

		/// <summary>
		/// Порядок отображения данной панели свойств среди панелей других инструментов графа.
		/// </summary>
		public double OrderIndex
		{
			get
			{
				const double HeatOrderIndex = 2.0;
				const double MethaneOrderIndex = 4.0;

				// Halfway between the neighbours: (2 + 4) / 2 = 3.
				return (HeatOrderIndex + MethaneOrderIndex) / 2.0;
			}
		}

		/// <summary>
		/// Заголовок данной панели свойств.
		/// </summary>
		public string DisplayName
		{
			get
			{
				return IoC.LanguageIsEnglish ? "Frostbite risks" : "Риски обморожения";
			}
		}

		/// <summary>
		/// Id вкладки, в которой расположена данная панель свойств.
		/// </summary>
		public Guid TabId
		{
			get
			{
				return new Guid(@"245b5380-bb0e-4730-ad76-0225567acf69");
			}
		}

		/// <summary>
		/// Имя вкладки, в которой расположена данная панель свойств.
		/// </summary>
		public string TabDisplayName
		{
			get
			{
				return IoC.Language.Text(CommonUITextModule.HeatId);
			}
		}

		/// <summary>
		/// Относительный порядок вывода вкладки свойств, заданной через TabId этой панели свойств.
		/// </summary>
		public double TabOrderIndex
		{
			get
			{
				// Integer arithmetic: (2 + 4) / 2 = 3.
				return (2 + 4) / 2;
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
		/// Возвращает истину, если <paramref name="visualObject"/> является выработкой без узла.
		/// </summary>
		/// <param name="visualObject">
		/// Объект, который проверяется.
		/// Не может быть равным <c>null</c>.
		/// </param>
		/// <returns>
		/// <p>Истина, если <paramref name="visualObject"/> является выработкой без узла.</p>
		/// <p>Ложь, если <paramref name="visualObject"/> не является выработкой без узла.</p>
		/// </returns>
		public bool IsApplicable(IVisualObject visualObject)
		{
			var ribObject = visualObject as IRib;

			if (ribObject == null)
			{
				return false;
			}

			// Airways with an inner node selected are left out, so the panel covers only whole
			// airways.
			return !ribObject.HasInnerNodeSelected;
		}

		/// <summary>
		/// Выделенные в графе выработки.
		/// </summary>
		private IEnumerable<IRib> SelectedRibs
		{
			get
			{
				return from obj in IoC.Scene.SelectedObjects where IsApplicable(obj) select obj as IRib;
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
		public void Initialize(IVisualObject visualObject)
		{
			_editedRibs.Clear();
			_editedRibs.AddRange(SelectedRibs);

			if (!_editedRibs.Any())
			{
				return;
			}

			// With several airways selected, only the first one's index is shown.
			var commonRib = _editedRibs.First();

			_tbFrostbiteIndex.SelectedValue = RibHeatProperties.FrostbiteIndex(commonRib);
		}

		/// <summary>
		/// <see cref="IVisualObjectPropertiesSection.Save"/>
		/// </summary>
		public ISceneCommand Save()
		{
			// The index is read-only here, so nothing is saved.
			return null;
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
