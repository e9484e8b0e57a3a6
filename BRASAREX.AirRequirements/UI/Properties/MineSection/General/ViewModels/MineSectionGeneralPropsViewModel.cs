namespace BRASAREX.AirRequirements.UI.Properties.MineSection.General.ViewModels
{
	using System.Windows;
	using BRASAREX.AirRequirements.ViewModels;
	using BRASAREX.WelmeRen.Common;

	/// <summary>
	/// View model of the section's air-requirement page (simple airflow or leakage, section type,
	/// recirculation).
	/// </summary>
	internal sealed class MineSectionGeneralPropsViewModel : MineSectionGeneralPropsBaseViewModel
	{
		public MineSectionGeneralPropsViewModel(BRASAREX.WelmeRen.Common.MineSection section, Window ownerWindow) : base(section, ownerWindow)
		{ }

		/// <summary>
		/// As on the Dalnora page, the type box is locked when the rules allow only the current
		/// type.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			var sectionTypes = HierarchySitesRuleService.GetSectionTypesByRule(Section, MineSectionType);
			CbMineSectionTypeIsReadOnly = sectionTypes.Count == 1 && sectionTypes[0] == MineSectionType;
		}

		/// <summary>
		/// Nothing to save: the page's markup binds none of its controls to the view model.
		/// </summary>
		public override void Save()
		{
		}
	}
}
