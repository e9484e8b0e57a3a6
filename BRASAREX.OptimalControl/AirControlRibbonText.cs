/*
 * Supplies English or Russian captions for the air-control ribbon, keyed by four fixed Guids.
 * TextIds lists the same four ids that Text can resolve. Text compares the requested language with
 * EnglishUILanguage.IdValue and picks the English string on a match, or the Russian one for any
 * other language. An id outside the four yields an empty string.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.OptimalControl
{
	internal class AirControlRibbonText : IUITextModule
	{
		public static readonly Guid ControlId = new Guid("eda4eff9-e406-4757-91a3-06c3616c95ae");

		public static readonly Guid MinimizeFanPressureId = new Guid("6e882b9e-be8e-489d-b08f-03372c5f5765");

		public static readonly Guid MinimizeFanPressureTooltipId = new Guid("cdb1847d-a0d5-422e-946a-dcef56822c34");

		public static readonly Guid EditParametersId = new Guid("90e0dbaa-7d6b-4db8-92bb-0a89c3582291");

		/// <summary>
		/// Lazily yields the ids in declaration order; any id added here also needs a branch in
		/// Text, or its caption comes back empty.
		/// </summary>
		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return ControlId;
				yield return MinimizeFanPressureId;
				yield return MinimizeFanPressureTooltipId;
				yield return EditParametersId;
			}
		}

		public string Text(Guid textId, Guid languageId)
		{
			// Every language id other than English falls through to the Russian strings, so a
			// third UI language would also get Russian captions.
			bool isEnglish = languageId == EnglishUILanguage.IdValue;
			string result;
			if (textId == ControlId)
			{
				if (isEnglish)
				{
					result = "Control";
					return result;
				}
				result = "Управление";
				return result;
			}
			else
			{
				if (textId == MinimizeFanPressureId)
				{
					if (isEnglish)
					{
						result = "Minimize Fan Pressures";
						return result;
					}
					result = "Минимизировать напор вентиляторов";
					return result;
				}
				else
				{
					if (textId == EditParametersId)
					{
						if (isEnglish)
						{
							result = "Edit Parameters";
							return result;
						}
						result = "Настроить параметры";
						return result;
					}
					else
					{
						if (textId == MinimizeFanPressureTooltipId)
						{
							if (isEnglish)
							{
								result = "Minimizes fan pressures by adjusting regulators' resistances so that all minimum air quantities set on regulators are exceeded. Every fan or regulator that participates in the algorithm must be marked so.";
								return result;
							}
							result = "Определить такую конфигурацию сопротивлений перемычек, при которой одновременно обеспечиваются все минимальные расходы на этих перемычках, а напор вентиляторов при этом является минимально возможным. Чтобы вентилятор или перемычка начали учитываться в алгоритме, необходимо указать, что эти объекты участвуют в управлении. В противном случае параметры таких объектов в оптимизации участвовать не будут, хотя вентиляторы и перемычки все же будут учитываться при расчете воздухораспределения.";
							return result;
						}
						else
						{
							// Reached only for an unknown id, because each of the four known ids
							// returns early above.
							result = "";
						}
					}
				}
			}
			return result;
		}
	}
}
