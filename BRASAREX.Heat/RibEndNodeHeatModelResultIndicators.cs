/*
 * Indicators that show heat-simulation values at rib end nodes: gas concentration, measured air
 * temperature, relative humidity and wall temperature. Each one checks its node for null, decides
 * visibility in IsDisplayed and reads its value through an extension method on the node. All four
 * sit in the heat group at GroupIndex 4, ordered by OrderIndex 3, 3.5, 4 and 10, so wall
 * temperature comes first and gas concentration last. QuantityId links each indicator to a
 * quantity, and measured air and wall temperature both use the air temperature quantity.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
	internal class RibEndNodeGasCIndicator : RibEndNodeQuantityIndicator
	{
		/// <summary>
		/// The same id is the key used to ask a node whether this indicator has been attached to
		/// it.
		/// </summary>
		public readonly Guid IdValue = new Guid("caa5b759-802c-427a-979a-9c14a0f6a417");

		public override Guid Id => IdValue;

		public override Guid QuantityId => GasConcentrationQuantity.IdValue;

		public RibEndNodeGasCIndicator()
		{
		}

		public override string DisplayName
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
				{
					return "Концентрация газа";
				}
				return "Gas concentration";
			}
		}

		/// <summary>
		/// The group name comes from the language text module, so it follows the UI language like
		/// the display names do.
		/// </summary>
		public override string GroupName => IoC.Language.Text(CommonUITextModule.HeatId);

		public override double GroupIndex => 4.0;

		public override double OrderIndex => 10.0;

		public override string ShortDisplayName => "C";

		/// <summary>
		/// Unlike the other three, this indicator is hidden whenever the heat view mode is off,
		/// even on nodes that carry it. With that mode on, it shows only on nodes that carry it.
		/// </summary>
		public override bool IsDisplayed(IRibEndNode ribEndNode)
		{
			if (ribEndNode == null)
			{
				throw new ArgumentNullException("ribEndNode");
			}
			if (!IoC.Scene.HasDisplayModeEnabled(HeatModelViewMode.ModeId))
			{
				return false;
			}
			return ribEndNode.HasIndicator(IdValue);
		}

		public override object Value(IRibEndNode ribEndNode)
		{
			if (ribEndNode == null)
			{
				throw new ArgumentNullException("ribEndNode");
			}
			return ribEndNode.TgdGasC();
		}
	}

	internal class RibEndNodeMeasuredAirTIndicator : RibEndNodeQuantityIndicator
	{
		public readonly Guid IdValue = new Guid("4686c36b-6854-4ef3-b5f0-93472c145c19");

		public override Guid Id => IdValue;

		public override Guid QuantityId => AirTemperatureQuantity.IdValue;

		public override string DisplayName
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
				{
					return "Фактическая температура воздуха";
				}
				return "Measured air temperature";
			}
		}

		public override string GroupName => IoC.Language.Text(CommonUITextModule.HeatId);

		public override double GroupIndex => 4.0;

		public override double OrderIndex => 4.0;

		public override string ShortDisplayName => "T'";

		/// <summary>
		/// Shows on every node while its own display mode is on, and otherwise only on nodes that
		/// carry this indicator. The heat view mode plays no part here.
		/// </summary>
		public override bool IsDisplayed(IRibEndNode ribEndNode)
		{
			if (ribEndNode == null)
			{
				throw new ArgumentNullException("ribEndNode");
			}
			if (IoC.Scene.HasDisplayModeEnabled(DisplayRibEndNodeMeasuredAirTMode.ModeId))
			{
				return true;
			}
			return ribEndNode.HasIndicator(IdValue);
		}

		public override object Value(IRibEndNode ribEndNode)
		{
			if (ribEndNode == null)
			{
				throw new ArgumentNullException("ribEndNode");
			}
			return ribEndNode.MeasuredAirT();
		}
	}

	internal class RibEndNodeAirHumidityIndicator : RibEndNodeQuantityIndicator
	{
		public readonly Guid IdValue = new Guid("9fc2feff-9403-491c-a254-c8526d00b573");

		public override Guid Id => IdValue;

		public override Guid QuantityId => AirRelativeHumidityQuantity.IdValue;

		public override string DisplayName
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
				{
					return "Относительная влажность воздуха";
				}
				return "Relative humidity";
			}
		}

		public override string GroupName => IoC.Language.Text(CommonUITextModule.HeatId);

		public override double GroupIndex => 4.0;

		public override double OrderIndex => 3.5;

		public override string ShortDisplayName => "RH";

		/// <summary>
		/// Same rule as the measured temperature indicator, keyed on the humidity display mode.
		/// </summary>
		public override bool IsDisplayed(IRibEndNode ribEndNode)
		{
			if (ribEndNode == null)
			{
				throw new ArgumentNullException("ribEndNode");
			}
			if (IoC.Scene.HasDisplayModeEnabled(DisplayRibEndNodeAirHumidityMode.ModeId))
			{
				return true;
			}
			return ribEndNode.HasIndicator(IdValue);
		}

		public override object Value(IRibEndNode ribEndNode)
		{
			if (ribEndNode == null)
			{
				throw new ArgumentNullException("ribEndNode");
			}
			return ribEndNode.TgdRelativeHumidity();
		}
	}

	internal class RibEndNodeWallTemperatureIndicator : RibEndNodeQuantityIndicator
	{
		public readonly Guid IdValue = new Guid("d4942317-dcc7-48e9-a9db-354526c5030e");

		public override Guid Id => IdValue;

		public override Guid QuantityId => AirTemperatureQuantity.IdValue;

		public override string DisplayName
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
				{
					return "Температура стенок";
				}
				return "Wall temperature";
			}
		}

		public override string GroupName => IoC.Language.Text(CommonUITextModule.HeatId);

		public override double GroupIndex => 4.0;

		public override double OrderIndex => 3.0;

		public override string ShortDisplayName => "Tw";

		/// <summary>
		/// Same rule again, keyed on the wall temperature display mode.
		/// </summary>
		public override bool IsDisplayed(IRibEndNode ribEndNode)
		{
			if (ribEndNode == null)
			{
				throw new ArgumentNullException("ribEndNode");
			}
			if (IoC.Scene.HasDisplayModeEnabled(DisplayRibEndNodeWallTemperatureMode.ModeId))
			{
				return true;
			}
			return ribEndNode.HasIndicator(IdValue);
		}

		public override object Value(IRibEndNode ribEndNode)
		{
			if (ribEndNode == null)
			{
				throw new ArgumentNullException("ribEndNode");
			}
			return ribEndNode.WallT();
		}
	}
}
