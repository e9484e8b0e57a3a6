/*
 * Declares the display modes of the air-requirements feature, all sharing one category, name and
 * icons through AirQDisplayModeBase. Each mode exposes a static ModeId that other code checks with
 * Scene.HasDisplayModeEnabled: the component templates use the components and disabled-components
 * modes, the indicators use the quantity and seal-leakage modes, and the rib pre-render templates
 * use the two vent-mode color modes. Each mode also has its own ExclusiveTokenId, and
 * IsForIndicator is true only for the two modes that drive indicators.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Shared base so every mode below lands in the same "Demands" category.
	/// </summary>
	abstract class AirQDisplayModeBase : VentilationGroupDisplayMode
	{
		public override Guid CategoryId
		{
			// A new Guid is built on each call, but always from the same string, so the category
			// id stays constant.
			get { return new Guid("9b2d44fd-42ad-4268-a4b6-688fd3094ed1"); }
		}

		public override string CategoryName
		{
			get { return IoC.LanguageIsEnglish ? "Demands" : "Требования"; }
		}

		public override double CategoryIndex
		{
			get { return 0; }
		}

		public override System.Windows.Media.ImageSource LargeCategoryIcon
		{
			get
			{
				// Both icons are loaded as XAML drawings from pack URIs inside the application
				// assembly.
				return
					UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/air_requirements_new_32.xaml");
			}
		}

		public override System.Windows.Media.ImageSource SmallCategoryIcon
		{
			get
			{
				return
					UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/air_requirements_new_16.xaml");
			}
		}
	}

	class DisplayComponentsMode : AirQDisplayModeBase
	{
		/// <summary>
		/// Checked by AirComponentTemplate.IsVisible; while this mode is off, no air component is
		/// shown.
		/// </summary>
		public static readonly Guid ModeId = new Guid("91f1651f-f037-43fb-9685-902d65976ade");

		/// <summary>
		/// Each mode here has its own distinct token, so no two of these modes share one.
		/// </summary>
		public static readonly Guid ModeExclusiveTokenId = new Guid("bbe40d1b-bc32-4613-b737-5a3af9c2e6f7");

		public override Guid Id
		{
			get { return ModeId; }
		}

		public override string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Participating objects" : "Компоненты расчета"; }
		}

		public override string Description
		{
			get
			{
				return IoC.LanguageIsEnglish
					       ? "Displays objects that participate in the calculation of air requirements."
					       : "Отображение объектов, участвующих в расчете количества воздуха.";
			}
		}

		public override string SubCategoryName
		{
			get { return IoC.Language.Text(CommonUITextModule.RibItemsId); }
		}

		public override Guid ExclusiveTokenId
		{
			get { return ModeExclusiveTokenId; }
		}

		public override bool IsForIndicator
		{
			get { return false; }
		}

		/// <summary>
		/// One of only two modes in this file that override the default to be on.
		/// </summary>
		public override bool IsEnabledByDefault
		{
			get { return true; }
		}
	}

	class DisplayComponentMinQsMode : AirQDisplayModeBase
	{
		/// <summary>
		/// Checked by ComponentMinQIndicator.IsDisplayed to show the quantity on every applicable
		/// item.
		/// </summary>
		public static readonly Guid ModeId = new Guid("5eaabd24-cb02-4e7f-a465-116e2f123b39");

		public static readonly Guid ModeExclusiveTokenId = new Guid("d768d881-867e-42ed-9fa1-2348e2df7e10");

		public override Guid Id
		{
			get { return ModeId; }
		}

		public override string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Component air quantities" : "Расходы на компонентах"; }
		}

		public override string Description
		{
			get
			{
				return IoC.LanguageIsEnglish
					       ? "Displays calculated air quantities on mine section components."
					       : "Отображение вычисленных расходов на компонентах участков рудника.";
			}
		}

		public override string SubCategoryName
		{
			get { return IoC.Language.Text(CommonUITextModule.RibItemIndicatorsId); }
		}

		public override Guid ExclusiveTokenId
		{
			get { return ModeExclusiveTokenId; }
		}

		/// <summary>
		/// True because this mode drives ComponentMinQIndicator rather than a symbol or a rib.
		/// </summary>
		public override bool IsForIndicator
		{
			get { return true; }
		}
	}

	class DisplayNotUsedComponentsMode : AirQDisplayModeBase
	{
		/// <summary>
		/// When this is on, AirComponentTemplate.IsVisible skips the vent-mode check, so disabled
		/// components remain visible.
		/// </summary>
		public static readonly Guid ModeId = new Guid("b9841c24-a847-466b-bd6f-e3fcc69184bf");

		public static readonly Guid ModeExclusiveTokenId = new Guid("2bb2341c-1130-4148-ab38-885c2a9c41b3");

		public override Guid Id
		{
			get { return ModeId; }
		}

		public override string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Disabled objects" : "Отключенные компоненты"; }
		}

		public override string Description
		{
			get
			{
				return IoC.LanguageIsEnglish
					       ? "Displays objects that are disabled for selected ventilation modes."
					       : "Отображение объектов, отключенных при выбранных режимах проветривания.";
			}
		}

		public override string SubCategoryName
		{
			get { return IoC.Language.Text(CommonUITextModule.RibItemsId); }
		}

		public override Guid ExclusiveTokenId
		{
			get { return ModeExclusiveTokenId; }
		}

		public override bool IsForIndicator
		{
			get { return false; }
		}

		/// <summary>
		/// On by default, so components disabled by a vent mode are shown unless the user turns
		/// this off.
		/// </summary>
		public override bool IsEnabledByDefault
		{
			get { return true; }
		}
	}

	class DisplaySealLeakageMode : AirQDisplayModeBase
	{
		/// <summary>
		/// Checked by SealLeakageIndicator.IsDisplayed to show leakage on every seal.
		/// </summary>
		public static readonly Guid ModeId = new Guid("02353b94-6199-469c-9aba-8905001f51e8");

		public static readonly Guid ModeExclusiveTokenId = new Guid("e93bec79-843c-41be-9466-408d2d6f053a");

		public override Guid Id
		{
			get { return ModeId; }
		}

		public override string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Seal leakages" : "Утечки на перемычках"; }
		}

		public override string Description
		{
			get
			{
				return IoC.LanguageIsEnglish
					       ? "Displays calculated seal leakages."
					       : "Отображение вычисленных утечек на перемычках.";
			}
		}

		public override string SubCategoryName
		{
			get { return IoC.Language.Text(CommonUITextModule.RibItemIndicatorsId); }
		}

		public override Guid ExclusiveTokenId
		{
			get { return ModeExclusiveTokenId; }
		}

		public override bool IsForIndicator
		{
			get { return true; }
		}
	}

	class DisplayVentModeColorInsideMode : AirQDisplayModeBase
	{
		/// <summary>
		/// Read by VentModeColorInsideTemplate through its VentModeColorModeId alias.
		/// </summary>
		public static readonly Guid ModeId = new Guid("cdef47d1-a9fe-41b8-98d7-a100ddbffdeb");

		public static readonly Guid ModeExclusiveTokenId = new Guid("117e56ee-d26f-4436-9cf5-45d852a12b87");

		public override Guid Id
		{
			get { return ModeId; }
		}

		public override string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Ventilation mode's color inside" : "Цвет режима проветривания внутри"; }
		}

		public override string Description
		{
			get
			{
				return IoC.LanguageIsEnglish
					       ? "Paints airways in the colors of their ventilation modes."
					       : "Внутренняя закраска выработок в цвет того режима проветривания, к которому они относятся.";
			}
		}

		/// <summary>
		/// Filed under ribs, since this mode recolors airways rather than items.
		/// </summary>
		public override string SubCategoryName
		{
			get { return IoC.Language.Text(CommonUITextModule.RibsId); }
		}

		public override Guid ExclusiveTokenId
		{
			get { return ModeExclusiveTokenId; }
		}

		public override bool IsForIndicator
		{
			get { return false; }
		}
	}

	class DisplayVentModeColorOnBordersMode : AirQDisplayModeBase
	{
		/// <summary>
		/// Checked by VentModeColorOnBordersTemplate before it recolors border pens.
		/// </summary>
		public static readonly Guid ModeId = new Guid("860a6112-4843-48dd-bfb5-ca524be56299");

		public static readonly Guid ModeExclusiveTokenId = new Guid("77e868c6-14eb-4938-a917-0a5b33554c5a");

		public override Guid Id
		{
			get { return ModeId; }
		}

		public override string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Ventilation mode's color on borders" : "Цвет режима проветривания на границах"; }
		}

		public override string Description
		{
			get
			{
				return IoC.LanguageIsEnglish
					       ? "Paints airway borders in the colors of their ventilation modes."
					       : "Внутренняя закраска границ выработок в цвет того режима проветривания, к которому они относятся.";
			}
		}

		public override string SubCategoryName
		{
			get { return IoC.Language.Text(CommonUITextModule.RibsId); }
		}

		public override Guid ExclusiveTokenId
		{
			get { return ModeExclusiveTokenId; }
		}

		public override bool IsForIndicator
		{
			get { return false; }
		}
	}
}
