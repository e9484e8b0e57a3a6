/*
 * Supplies English or Russian captions and tooltips for the engine exhaust panel, keyed by four
 * fixed Guid ids.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.AirRequirements
{
	class EngineExhaustPanelText : IUITextModule
	{
		#region Text ids
		static public readonly Guid DescriptionId = new Guid("a4730f78-1a5b-4c15-a671-8678df9fca91");
		static public readonly Guid RefreshId = new Guid("a2931137-f16f-4d69-b41e-72eb44b176ce");
		static public readonly Guid QMinTooltipId = new Guid("239a6457-cfc6-4273-b32e-72f9289c02d8");
		static public readonly Guid SpecificQMinTooltipId = new Guid("82e93cab-0331-42dc-9e22-e5e419e132f1");
		#endregion

		#region IUITextModule implementation
		/// <summary>
		/// Lists exactly the ids that Text recognises; keep it in step with the checks in Text when
		/// adding a caption.
		/// </summary>
		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return DescriptionId;
				yield return RefreshId;
				yield return QMinTooltipId;
				yield return SpecificQMinTooltipId;
			}
		}

		public string Text(Guid textId, Guid languageId)
		{
			// English text is returned only when the language id equals the English UI language;
			// every other language id gets Russian.
			bool english = languageId == EnglishUILanguage.IdValue;
			if (textId == DescriptionId) return !english ? "Описание" : "Description";
			if (textId == RefreshId) return !english ? "Обновить" : "Refresh";
			if (textId == QMinTooltipId) return !english ? "Требуемый расход воздуха" : "Required air quantity";
			if (textId == SpecificQMinTooltipId) return !english ? "Расход воздуха на единицу мощности" : "Air quantity per power unit";

			// Ids that are not listed yield an empty string rather than null.
			return "";
		}
		#endregion
	}
}
