using System;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Вкладка свойств участка: составляющие расчета количества воздуха, не размещенные на схеме, и размещенные
	/// </summary>
	internal partial class MineSectionComponentsProps : UserControl, IMineSectionPropertiesSection
	{
		public Guid TadId => new Guid("3b8f2a61-0c4d-4f7e-a2d9-6e5c1b7f8a24");
		public double TabOrderIndex => 3;
		public string TabDisplayName => IoC.LanguageIsEnglish ? "Components" : "Составляющие";

		public MineSectionComponentsProps()
		{
			InitializeComponent();
		}

		public double OrderIndex => 1;
		public string DisplayName => IoC.LanguageIsEnglish ? "Air Requirement Components" : "Составляющие расчета количества воздуха";
		public FrameworkElement UI => this;

		public void Initialize(MineSection mineSection, Window ownerWindow, bool focus)
		{
			_tName.Text = IoC.Language.Text(MineSectionComponentsPropsText.NameId);
			_btAddComponent.Content = IoC.Language.Text(MineSectionComponentsPropsText.AddComponentId);
			DataContext = new MineSectionComponentsPropsVM(mineSection, ownerWindow);
		}

		/// <summary>
		/// Components are added, edited and deleted at once through the view model; nothing is left to save.
		/// </summary>
		public void Save()
		{
		}
	}
}
