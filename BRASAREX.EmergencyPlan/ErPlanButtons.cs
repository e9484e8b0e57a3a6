/*
 * Defines four emergency response plan display modes, all built on ErPlanDisplayMode. Each has its
 * own Id and exclusive token Guid, and its name and description are picked from English or Russian
 * text by IoC.LanguageIsEnglish. One mode shows hazards and is listed under the nodes subcategory.
 * The other three colour airways and are listed under ribs. Only the first two override
 * IsEnabledByDefault to true and supply a two-key default shortcut whose ShellCommandId is their
 * own ModeId.
 */
namespace BRASAREX.EmergencyPlan {
	using BRASAREX.WelmeRen.Common;
	using System;

	/// <summary>
	/// Turns the display of plan hazards on or off.
	/// </summary>
	internal class DisplayPositionMode : ErPlanDisplayMode {

		public static readonly Guid ModeId = new Guid("134D1A7C-0723-411A-B162-139B174932A2");
		public static readonly Guid ModeExclusiveTokenId = new Guid("C30DB3C5-C11F-45FC-9685-E36EBEDD88B6");

		/// <summary>
		/// Returns true, so this mode starts enabled, while the two modes further down that lack
		/// this override keep the base class value.
		/// </summary>
		public override Boolean IsEnabledByDefault {
			get { return true; }
		}

		public override Guid Id {
			get { return ModeId; }
		}

		/// <summary>
		/// The language flag is read on every get, so the text follows the current language rather
		/// than the one at creation.
		/// </summary>
		public override String DisplayName
			=> IoC.LanguageIsEnglish ? "Hazards" : "Позиции";

		public override string Description =>
			IoC.LanguageIsEnglish
				? "Displays emergency response plan's hazards."
				: "Включение или отключение отображения позиций плана ликвидации аварий."
			;

		public override String SubCategoryName => IoC.Language.Text(CommonUITextModule.NodesId);

		public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

		public override bool IsForIndicator => false;

		/// <summary>
		/// Yields exactly one shortcut, D followed by P. Setting ShellCommandId to ModeId ties the
		/// key pair to this mode's command.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<KeyboardShortcut> DefaultShortcuts() {
			yield return new KeyboardShortcut {
				ShellCommandId = ModeId,
				FirstKey = System.Windows.Input.Key.D,
				SecondKey = System.Windows.Input.Key.P
			};
		}
	}

	/// <summary>
	/// Fills the inside of each airway with the colour of the hazard it is attached to.
	/// </summary>
	internal class DisplayPositionColorOnRibsMode : ErPlanDisplayMode {

		public static readonly Guid ModeId = new Guid("843E3997-F77C-4782-B1E0-0BF03199BA4F");
		public static readonly Guid ModeExclusiveTokenId = new Guid("117E56EE-D26F-4436-9CF5-45D852A12B87");

		public override Boolean IsEnabledByDefault {
			get { return true; }
		}

		public override Guid Id {
			get { return ModeId; }
		}

		public override String DisplayName
			=> IoC.LanguageIsEnglish ? "Hazard's color inside" : "Цвет позиции внутри";

		public override string Description =>
			IoC.LanguageIsEnglish
				? "Paints airways in the colors of their hazards."
				: "Внутренняя закраска выработок в цвет тех позиций плана ликвидации аварий, к которым они прикреплены."
			;

		public override String SubCategoryName => IoC.Language.Text(CommonUITextModule.RibsId);

		public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

		public override bool IsForIndicator => false;

		/// <summary>
		/// One shortcut, D followed by Z, bound to this mode's Id in the same way as the hazards
		/// mode.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<KeyboardShortcut> DefaultShortcuts() {
			yield return new KeyboardShortcut {
				ShellCommandId = ModeId,
				FirstKey = System.Windows.Input.Key.D,
				SecondKey = System.Windows.Input.Key.Z
			};
		}
	}

	/// <summary>
	/// Fills airways that are attached to no hazard with white. It has no IsEnabledByDefault
	/// override or default shortcut.
	/// </summary>
	internal class DisplayWhiteContentsOnNotUsedRibsMode : ErPlanDisplayMode {
		public static readonly Guid ModeId = new Guid("B41947EE-92D9-4E47-B5D5-C1D333F07779");
		public static readonly Guid ModeExclusiveTokenId = new Guid("0EECF296-D159-401E-A21E-803274A50391");

		public override Guid Id {
			get { return ModeId; }
		}

		public override String DisplayName =>
			IoC.LanguageIsEnglish ? "White color inside for unused airways" : "Белые неиспользуемые выработки";

		public override string Description =>
			IoC.LanguageIsEnglish
				? "Paints airways that are not used as a hazard's location with the white color."
				: "Внутренняя закраска белым тех выработок, которые не связаны ни с одной позицией плана ликвидации аварий."
			;

		public override String SubCategoryName => IoC.Language.Text(CommonUITextModule.RibsId);

		public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

		public override bool IsForIndicator => false;
	}

	/// <summary>
	/// Paints airway borders rather than their insides in the attached hazard's colour. Like the
	/// white-fill mode, it has no shortcut or IsEnabledByDefault override.
	/// </summary>
	internal class DisplayPositionColorOnRibBordersMode : ErPlanDisplayMode {
		public static readonly Guid ModeId = new Guid("AB02460B-621A-44FE-A3DC-C781BFF664F6");
		public static readonly Guid ModeExclusiveTokenId = new Guid("77E868C6-14EB-4938-A917-0A5B33554C5A");

		public override Guid Id {
			get { return ModeId; }
		}

		public override String DisplayName
			=> IoC.LanguageIsEnglish ? "Hazard's color on borders" : "Цвет позиции на границах";

		public override string Description =>
			IoC.LanguageIsEnglish
				? "Paints airway borders in the colors of the corresponding hazards."
				: "Закраска границ выработок в цвет тех позиций плана ликвидации аварий, к которым они прикреплены."
			;

		public override String SubCategoryName => IoC.Language.Text(CommonUITextModule.RibsId);

		public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

		public override bool IsForIndicator => false;
	}
}
