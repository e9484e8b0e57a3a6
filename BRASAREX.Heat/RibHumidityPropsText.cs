/*
 * Provides the Russian and English strings for the rib moisture-exchange controls, keyed by fixed
 * Guids. TextIds announces every key the class can serve, and Text resolves one key for a
 * language. Any language other than English falls back to Russian.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
	internal class RibHumidityPropsText : IUITextModule
	{
		/// <summary>
		/// Lookups compare against these exact values. If one is changed, a request made with the
		/// old value falls through to the empty string.
		/// </summary>
		public static readonly Guid TypeId = new Guid("e092d5e9-43c9-46aa-8ff7-98eab457a8ad");
		/// <summary>
		/// The exchange-type texts come in pairs: an item label, then a longer sentence explaining
		/// its effect on the air's moisture content.
		/// </summary>
		public static readonly Guid NoMoistureExchangeId = new Guid("014d00c0-663e-4547-b673-97de79b05987");
		public static readonly Guid NoMoistureExchangeTooltipId = new Guid("ed9673da-3486-4344-b7a7-670dda1a2943");
		public static readonly Guid WaterEvaporationId = new Guid("262ffe7e-68dc-45cd-879e-a9a72b0f700e");
		public static readonly Guid WaterEvaporationTooltipId = new Guid("510d16bd-4904-40b1-a751-a97bf933764f");
		/// <summary>
		/// Label for the mode choice, followed by its two options: measured survey and design data.
		/// </summary>
		public static readonly Guid DefinedId = new Guid("9e55707c-3d5c-42d2-a2f0-96991563693a");
		public static readonly Guid BySurveyId = new Guid("f25cd06b-33d9-47bf-bd7a-30988f1f23a0");
		public static readonly Guid ByDesignId = new Guid("c203d1e2-6f38-4a14-81f6-c7d292b7fe13");
		/// <summary>
		/// Labels for the input and read-out fields. Several contain a line break so they wrap over
		/// two lines.
		/// </summary>
		public static readonly Guid EvaporationSpeedId = new Guid("0c570bea-f9db-44e7-8786-89a67c354633");
		public static readonly Guid AverageTemperatureId = new Guid("6de167f3-dcd2-44f5-b0de-6e62389c3ca3");
		public static readonly Guid SurfaceAreaId = new Guid("983ef8e8-a3b1-4023-b68b-96adb57296a9");
		public static readonly Guid AirflowQuantityId = new Guid("f5abe5e5-4468-47ce-9c0d-3dccfaef2b25");
		public static readonly Guid EvaporationAreaId = new Guid("636e380d-e0b7-4862-b15b-e01ef89d6d66");
		public static readonly Guid AirTemperatureId = new Guid("bb6fcf79-1ac8-4069-b543-83279ce78ab4");
		public static readonly Guid RecalculateId = new Guid("304dd387-4df3-4866-8ea2-09d328cec9f4");

		/// <summary>
		/// Yields all fifteen ids above in declaration order. An id added to the class but not
		/// yielded here is not announced to callers.
		/// </summary>
		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return TypeId;
				yield return NoMoistureExchangeId;
				yield return NoMoistureExchangeTooltipId;
				yield return WaterEvaporationId;
				yield return WaterEvaporationTooltipId;
				yield return DefinedId;
				yield return BySurveyId;
				yield return ByDesignId;
				yield return EvaporationSpeedId;
				yield return AverageTemperatureId;
				yield return SurfaceAreaId;
				yield return AirflowQuantityId;
				yield return EvaporationAreaId;
				yield return AirTemperatureId;
				yield return RecalculateId;
			}
		}

		public string Text(Guid textId, Guid languageId)
		{
			bool isRus = languageId != EnglishUILanguage.IdValue;
			// Each check is a plain equality test and the first match returns. Order does not
			// matter, since every id is distinct.
			if (textId == TypeId) return isRus ? "Тип:" : "Type:";
			if (textId == NoMoistureExchangeId) return isRus ?
				"Влагообмена нет" :
				"No moisture exchange";
			if (textId == NoMoistureExchangeTooltipId) return isRus ?
				"В этом случае концентрация водяного пара в воздухе не меняется." :
				"In this case, the absolute moisture content of the air is not changed.";
			if (textId == WaterEvaporationId) return isRus ? "Испарение воды" : "Water evaporation";
			if (textId == WaterEvaporationTooltipId) return isRus ?
				"В этом случае концентрация водяного пара в воздухе растет за счет испарения влаги из открытых источников воды." :
				"In this case, the absolute moisture content of the air is increased by evaporation of water.";
			if (textId == DefinedId) return isRus ? "Задается:" : "Defined:";
			if (textId == BySurveyId) return isRus ? "Фактическим замером" : "By survey";
			if (textId == ByDesignId) return isRus ? "Проектными данными" : "By design";
			if (textId == EvaporationSpeedId) return isRus ? "Скорость\nиспарения:" : "Evaporation\nspeed:"; 
			if (textId == AverageTemperatureId) return isRus ? "T сред:" : "Average T:";
			if (textId == SurfaceAreaId) return isRus ? "S стенок:" : "Wall surface:";
			if (textId == AirflowQuantityId) return isRus ? "Расход:" : "Quantity:";
			if (textId == EvaporationAreaId) return isRus ? "Площадь\nиспарения:" : "Evaporation\narea:";
			if (textId == AirTemperatureId) return isRus ? "Т воздуха:" : "Air T:";
			if (textId == RecalculateId) return isRus ? "Пересчитывать" : "Recalculate";
			// Unknown ids return an empty string rather than throwing, so a caller cannot tell a
			// missing key from an empty text.
			return "";
		}
	}
}
