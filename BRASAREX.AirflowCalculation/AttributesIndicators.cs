/*
 * Defines the pressure, temperature, airflow, velocity, area, length and power values that can be
 * shown beside ventilation network nodes and ribs, and draws two kinds of circle marker around
 * nodes. Each indicator pairs a fixed Guid with a quantity id, a localized name, a group name and
 * numeric group and order indices. Its Value method passes the node or rib to a static calculation
 * in RibEndNodeProperties or RibProperties, or in one case to the rib's own RealLength. Every
 * IsDisplayed follows one rule: a scene-wide display mode turns the value on for all objects, and
 * otherwise it shows only where the object itself carries the indicator's id. The two templates
 * report a 30 by 30 perimeter and draw a filled ellipse only when their own IsApplied check
 * passes, and Render evaluates that check itself.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Shows the node's calculated pressure in the output-data group (GroupIndex 3), as opposed to
    /// the corrected pressure below, which sits in the input-data group.
    /// </summary>
    internal class RibEndNodeModelPressureIndicator: RibEndNodeQuantityIndicator
    {
        /// <summary>
        /// The same Guid is returned by Id and passed to HasIndicator, so per-node visibility is
        /// keyed on this exact value.
        /// </summary>
        public readonly Guid IdValue = new Guid("09c62e92-171f-4db5-9580-9dd97dc3c512");
        public override Guid Id => IdValue;

        public override Guid QuantityId => AirPressureQuantity.IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Calculated air pressure" : "Модельное давление";

        public override string GroupName => IoC.Language.Text(CommonUITextModule.VentilationOutputDataId);

        public override double GroupIndex => 3.0;

        public override double OrderIndex => 1.1;

        public override string ShortDisplayName => "Pm";

        public override bool IsDisplayed(IRibEndNode ribEndNode)
        {
            // The null check runs before the scene check, so a null node throws even while the
            // display mode is on.
            if (ribEndNode == null)
                throw new ArgumentNullException(nameof(ribEndNode));

            // With the scene-wide mode on, every node shows the value whatever it carries itself;
            // only when the mode is off does the node's own indicator list decide.
            if (IoC.Scene.HasDisplayModeEnabled(DisplayRibEndNodeModelPressureMode.ModeId))
                return true;

            return ribEndNode.HasIndicator(IdValue);
        }

        public override object Value(IRibEndNode ribEndNode)
        {
            if (ribEndNode == null)
                throw new ArgumentNullException(nameof(ribEndNode));

            // The computed pressure is returned boxed as object, which is what callers of Value
            // receive.
            return RibEndNodeProperties.CalculatedAirP(ribEndNode);
        }
    }

    /// <summary>
    /// Shows the corrected pressure from RibEndNodeProperties.AirP, which is a different
    /// calculation from the CalculatedAirP used for the model pressure above.
    /// </summary>
    internal class RibEndNodePressureIndicator: RibEndNodeQuantityIndicator
    {
        public readonly Guid IdValue = new Guid("51f81ba5-6d90-4580-87b3-2f25f99b8de2");
        public override Guid Id => IdValue;

        public override Guid QuantityId => AirPressureQuantity.IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish?"Corrected air pressure":"Приведенное давление";

        public override string GroupName => IoC.Language.Text(CommonUITextModule.VentilationInputDataId);

        public override double GroupIndex => 1.0;

        public override double OrderIndex => 1.0;

        public override string ShortDisplayName => "P";

        public override bool IsDisplayed(IRibEndNode ribEndNode)
        {
            if (ribEndNode == null)
                throw new ArgumentNullException(nameof(ribEndNode));

            // A separate display mode controls this value, so corrected and calculated pressure
            // can be switched on independently.
            if (IoC.Scene.HasDisplayModeEnabled(DisplayEndNodeReducedPressureMode.ModeId))
                return true;

            return ribEndNode.HasIndicator(IdValue);
        }

        public override object Value(IRibEndNode ribEndNode)
        {
            if (ribEndNode == null)
                throw new ArgumentNullException(nameof(ribEndNode));

            return RibEndNodeProperties.AirP(ribEndNode);
        }
    }

    /// <summary>
    /// Marks nodes open to the atmosphere with a translucent blue disc.
    /// </summary>
    internal class AtmosphereTemplate: IRibEndNodePostRenderTemplate
    {
        /// <summary>
        /// The 30 by 30 size matches the disc drawn in Render, whose radius of 15 gives a width of
        /// 30.
        /// </summary>
        public Size Perimeter()
        {
            return new Size(30,30);
        }

        public double OrderIndex => 1.000;

        /// <summary>
        /// Both conditions must hold: the atmosphere display mode is on and the node itself has an
        /// atmosphere connection.
        /// </summary>
        public bool IsApplied(IRibEndNode endNode)
        {
            if (!IoC.Scene.HasDisplayModeEnabled(DisplayAtmosphereRibEndNodeMode.ModeId))
                return false;

            if (!endNode.HasAtmosphere)
                return false;

            return true;
        }
        public void Render(IRibEndNode endNode, DrawingContext ctx)
        {
            if (endNode == null)
                throw new ArgumentNullException(nameof(endNode));

            if (ctx == null)
                throw new ArgumentNullException(nameof(ctx));

            // Render re-checks IsApplied, so calling it directly while the mode is off, or for a
            // node without an atmosphere, draws nothing.
            if (!IsApplied(endNode))
                return;

            // The disc is centered on the node location, and the null pen means it has no outline.
            // The designer blue color is passed to the render cache together with 0.3.
            ctx.DrawEllipse(IoC.RenderCache.SolidColorBrush(StandardColors.DesignerBlue,0.3),null,endNode.Location,15,15);
        }
    }

    /// <summary>
    /// Shows the air temperature at a node in the heat group (GroupIndex 4).
    /// </summary>
    internal class RibEndNodeAirTIndicator: RibEndNodeQuantityIndicator
    {
        public readonly Guid IdValue = new Guid("ebdd5f6b-957e-46b0-b8b3-e0011b55dfb8");
        public override Guid Id => IdValue;

        public override Guid QuantityId => AirTemperatureQuantity.IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish?"Air temperature":"Температура воздуха";

        public override string GroupName => IoC.Language.Text(CommonUITextModule.HeatId);

        public override double GroupIndex => 4.0;

        public override double OrderIndex => 2.0;

        public override string ShortDisplayName => "T";

        public override bool IsDisplayed(IRibEndNode ribEndNode)
        {
            if (ribEndNode == null)
                throw new ArgumentNullException(nameof(ribEndNode));

            if (IoC.Scene.HasDisplayModeEnabled(DisplayRibEndNodeAirTMode.ModeId))
                return true;

            return ribEndNode.HasIndicator(IdValue);
        }

        public override object Value(IRibEndNode ribEndNode)
        {
            if (ribEndNode == null)
                throw new ArgumentNullException(nameof(ribEndNode));

            // The value comes from RibEndNodeProperties.TgdAirT and is returned as is.
            return RibEndNodeProperties.TgdAirT(ribEndNode);
        }
    }

    /// <summary>
    /// Draws a red disc around nodes whose airflow balance is off by more than MaxQError while the
    /// wrong vent survey Q mode is on.
    /// </summary>
    internal class WrongVentSurveyQPostRenderTemplate: RibEndNodePreRenderTemplateBase
    {
        /// <summary>
        /// This is an absolute tolerance on the value returned by CalculateQBalance. The test is
        /// strict, so a balance of exactly 0.1 counts as balanced, while 0.1001 or -0.15 do not.
        /// </summary>
        public const double MaxQError = 0.1;
        public override double OrderIndex => 1.0;

        public override Size Perimeter()
        {
            return new Size(30,30);
        }

        /// <summary>
        /// Scene here comes from the base class, whereas the static IsNotBalanced reads IoC.Scene.
        /// </summary>
        public override bool IsApplied(IRibEndNode endNode)
        {
            if (!Scene.HasDisplayModeEnabled(DisplayWrongVentSurveyQsMode.ModeId))
                return false;

            return NodeIsNotBalanced(endNode);
        }

        /// <summary>
        /// Static, so other code can test a node's balance without a template instance. The result
        /// is true when the absolute balance exceeds MaxQError.
        /// </summary>
        public static bool IsNotBalanced(IRibEndNode ribEndNode)
        {
            double balance;
            // A node without atmosphere is judged by its own balance. Atmosphere nodes are judged
            // by the sum over all atmosphere nodes in the scene, so all of them share one result.
            // For example, three atmosphere nodes with balances 5, -3 and -2 sum to 0, and none is
            // marked even though each one alone is off.
            if (!ribEndNode.HasAtmosphere)
                balance = RibEndNodeProperties.CalculateQBalance(ribEndNode);
            else
                balance = IoC.Scene.RibEndNodes().Where(n => n.HasAtmosphere).Sum(n => RibEndNodeProperties.CalculateQBalance(n));

            // Math.Abs makes a surplus and a deficit of the same size count equally; balances of
            // 0.2 and -0.2 are both unbalanced.
            if (Math.Abs(balance)>MaxQError)
                return true;

            return false;

        }

        /// <summary>
        /// Instance wrapper around the static check; IsApplied goes through it.
        /// </summary>
        public bool NodeIsNotBalanced(IRibEndNode ribEndNode)
        {
            return IsNotBalanced(ribEndNode);

        }

        public override void Render(IRibEndNode ribEndNode, DrawingContext ctx)
        {
            if (ribEndNode==null)
                throw new ArgumentNullException(nameof(ribEndNode));

            if (ctx==null)
                throw new ArgumentNullException(nameof(ctx));

            // As in AtmosphereTemplate, Render repeats IsApplied, so a direct call draws only for
            // a marked node.
            if (!IsApplied(ribEndNode))
                return;

            // The disc radius scales with the node: a node of Radius 10 gets a radius of 15, which
            // is 30 across. It is drawn with designer red and 0.6 and has no outline.
            ctx.DrawEllipse(RenderCache.SolidColorBrush(StandardColors.DesignerRed,0.6),null,ribEndNode.Location,ribEndNode.Radius*1.5,ribEndNode.Radius*1.5);
        }
    }

    /// <summary>
    /// Shows air velocity on ribs in the output-data group.
    /// </summary>
    internal class RibAirVelocityIndicator: RibQuantityIndicator
    {
        public readonly Guid IdValue = new Guid("e2ac0dc9-52cb-4bf9-8eee-aa19a1d4db5c");

        public override Guid Id => IdValue;

        public override Guid QuantityId => AirVelocityQuantity.IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish?"Air velocity":"Скорость воздуха";

        public override string GroupName => IoC.Language.Text(CommonUITextModule.VentilationOutputDataId);

        public override double GroupIndex => 2;

        public override double OrderIndex => 2.5;

        public override string ShortDisplayName => "V";

        public override bool IsDisplayed(IRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException(nameof(rib));

            if (IoC.Scene.HasDisplayModeEnabled(DisplayRibAirVelocityMode.ModeId))
                return true;

            return rib.HasIndicator(IdValue);
        }

        public override object Value(IRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException(nameof(rib));

            // The value is taken from RibProperties.TgdAirVelocity without conversion.
            return RibProperties.TgdAirVelocity(rib);
        }
    }

    /// <summary>
    /// Shows the rib cross-section area in the input-data group (GroupIndex 1, OrderIndex 9).
    /// </summary>
    internal class RibCrossSectionAreaIndicator: RibQuantityIndicator
    {
        public readonly Guid IdValue = new Guid("ecb894eb-4bff-439f-9f72-bc66ce872420");

        public override Guid Id => IdValue;

        public override Guid QuantityId => RibCrossAreaQuantity.IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish?"Cross-sectional area":"Поперечное сечение";

        public override string GroupName => IoC.Language.Text(CommonUITextModule.VentilationInputDataId);

        public override double GroupIndex => 1;

        public override double OrderIndex => 9;

        public override string ShortDisplayName => "S";

        public override bool IsDisplayed(IRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException(nameof(rib));

            if (IoC.Scene.HasDisplayModeEnabled(DisplayRibCrossSectionAreaMode.ModeId))
                return true;

            return rib.HasIndicator(IdValue);
        }

        public override object Value(IRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException(nameof(rib));

            return RibProperties.CrossSectionArea(rib);
        }
    }

    /// <summary>
    /// Shows the model pressure drop along a rib; it is switched on scene-wide by the depression
    /// delta mode.
    /// </summary>
    internal class RibModelDeltaPIndicator: RibQuantityIndicator
    {
        public readonly Guid IdValue = new Guid("6c2afa40-5229-4646-803a-a155636d3eb8");

        public override Guid Id => IdValue;

        public override Guid QuantityId => AirPressureQuantity.IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish?"Pressure drop":"Перепад давления";

        public override string GroupName => IoC.Language.Text(CommonUITextModule.VentilationOutputDataId);

        public override double GroupIndex => 2.0;

        public override double OrderIndex => 2.7;

        public override string ShortDisplayName => "dP";

        public override bool IsDisplayed(IRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException(nameof(rib));

            if (IoC.Scene.HasDisplayModeEnabled(DisplayRibDepressionDeltaMode.ModeId))
                return true;

            return rib.HasIndicator(IdValue);
        }

        public override object Value(IRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException(nameof(rib));

            // The value comes from RibProperties.TgdAirPDelta, the model result, not from the
            // survey data used by the measured indicator below.
            return RibProperties.TgdAirPDelta(rib);
        }
    }

    /// <summary>
    /// Shows the pressure drop from vent survey data. The short name dP' separates it from the
    /// model dP, although both use the air pressure quantity.
    /// </summary>
    internal class RibMeasuredDeltaPIndicator: RibQuantityIndicator
    {
        public readonly Guid IdValue = new Guid("f7c4aa8a-ae1c-42ac-a677-0e97dab1f748");

        public override Guid Id => IdValue;

        public override Guid QuantityId => AirPressureQuantity.IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish?"Measured pressure drop":"Фактический перепад давления";

        public override string GroupName => IoC.Language.Text(CommonUITextModule.VentilationInputDataId);

        public override double GroupIndex => 1.0;

        public override double OrderIndex => 7.0;

        public override string ShortDisplayName => "dP'";

        public override bool IsDisplayed(IRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException(nameof(rib));

            if (IoC.Scene.HasDisplayModeEnabled(DisplayRibVentSurveyDepressionDeltaMode.ModeId))
                return true;

            return rib.HasIndicator(IdValue);
        }

        public override object Value(IRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException(nameof(rib));

            // The name says calculate: the value comes from
            // RibProperties.CalculateVentSurveyAirPDelta rather than from a stored field.
            return RibProperties.CalculateVentSurveyAirPDelta(rib);
        }
    }

    /// <summary>
    /// Shows the measured vent survey airflow. Its short name Q is the same as the model airflow's,
    /// so only the group (input data here, output data there) and the display name tell them apart.
    /// </summary>
    internal class RibMeasuredQIndicator: RibQuantityIndicator
    {
        public readonly Guid IdValue = new Guid("e64f6971-48bc-40dc-b817-abf7e85893bd");

        public override Guid Id => IdValue;

        public override Guid QuantityId => AirQQuantity.IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish?"Measured air quantity":"Фактичеcкий расход воздуха";

        public override string GroupName => IoC.Language.Text(CommonUITextModule.VentilationInputDataId);

        public override double GroupIndex => 1.0;

        public override double OrderIndex => 6;

        public override string ShortDisplayName => "Q";

        public override bool IsDisplayed(IRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException(nameof(rib));

            if (IoC.Scene.HasDisplayModeEnabled(DisplayVentSurveyQsMode.ModeId))
                return true;

            return rib.HasIndicator(IdValue);
        }

        public override object Value(IRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException(nameof(rib));

            return RibProperties.VentSurveyQ(rib);
        }
    }

    /// <summary>
    /// Shows the model airflow of a rib in the output-data group.
    /// </summary>
    internal class RibModelQIndicator: RibQuantityIndicator
    {
        /// <summary>
        /// A static display-mode id that this class checks in Value to decide whether the sign of
        /// the airflow is kept.
        /// </summary>
        public static readonly Guid DisplayAirflowDirectionsModeModeId = new Guid("4676df48-9171-4170-aaf1-884ebfd9d274");
        public readonly Guid IdValue = new Guid("0d2f8e08-a57f-4f23-8215-e3b90eec2bc2");

        public override Guid Id => IdValue;

        public override Guid QuantityId => AirQQuantity.IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish?"Air quantity":"Расход воздуха";

        public override string GroupName => IoC.Language.Text(CommonUITextModule.VentilationOutputDataId);

        public override double GroupIndex => 2.0;

        public override double OrderIndex => 2;

        public override string ShortDisplayName => "Q";

        public override bool IsDisplayed(IRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException(nameof(rib));

            if (IoC.Scene.HasDisplayModeEnabled(DisplayQsMode.ModeId))
                return true;

            return rib.HasIndicator(IdValue);
        }

        public override object Value(IRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException(nameof(rib));

            // TgdQ can be negative, and the sign is kept unless the mode below is on.
            double result = RibProperties.TgdQ(rib);
            // With the airflow directions mode on, only the magnitude is returned: a TgdQ of -12.5
            // is shown as 12.5, and 8 stays 8.
            if (IoC.Scene.HasDisplayModeEnabled(DisplayAirflowDirectionsModeModeId))
                return Math.Abs(result);
            return result;
        }
    }

    /// <summary>
    /// Implements IRibIndicator directly instead of deriving from RibQuantityIndicator, so it
    /// supplies its own unit string, value text, search flag and ToString. It has no QuantityId.
    /// </summary>
    internal class RibPowerInputPerLIndicator:IRibIndicator
    {
        public readonly Guid IdValue = new Guid("850595a4-0d96-4af8-8cf2-031aa6017036");

        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish?"Power input per unit length":"Энергозатраты на единицу длины";

        public string GroupName => IoC.Language.Text(CommonUITextModule.VentilationOutputDataId);

        public double GroupIndex => 2;

        public double OrderIndex => 3.11;

        public string ShortDisplayName => "E";

        public bool IsDisplayed(IRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException(nameof(rib));

            if (IoC.Scene.HasDisplayModeEnabled(DisplayPowerInputPerLMode.ModeId))
                return true;

            return rib.HasIndicator(IdValue);
        }

        /// <summary>
        /// Built from two unit strings: a power unit A and a length unit B give "A/B". The text
        /// changes whenever either unit setting changes.
        /// </summary>
        public string UnitOfMeasure
        {
            get
            {
                string powerUOM=IoC.UnitStr(RibEnergyInputQuantity.IdValue);
                string lengthUOM=IoC.UnitStr(RibLengthQuantity.IdValue);
                return powerUOM +"/"+ lengthUOM;
            }
        }

        public object Value(IRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException(nameof(rib));

            return RibProperties.CalculatePowerInputPerL(rib);
        }

        /// <summary>
        /// Non-rib objects give an empty string instead of an exception; only a null argument
        /// throws.
        /// </summary>
        public string ValueStr(IObjectWithCustomFields visualObject)
        {
            if (visualObject == null)
                throw new ArgumentNullException(nameof(visualObject));

            IRib rib = visualObject as IRib;
            if (rib==null)
                return "";
            // The value is unboxed as double and rounded to a whole number. Math.Round rounds
            // halves to even by default, so 1234.6 becomes 1235 and 2.5 becomes 2, before the
            // thousands separators are added.
            return Math.Round((double)Value(rib), 0).ToStringWithThousandsSeparated();
        }

        /// <summary>
        /// Always true, so this indicator is offered wherever the search-visible flag is checked.
        /// </summary>
        public bool IsSearchVisible => true;
        /// <summary>
        /// Returns the localized display name, so any list that prints the indicator shows that
        /// name.
        /// </summary>
        public override string ToString()
        {
            return DisplayName;
        }
    }

    /// <summary>
    /// Shows the airflow deviation on a rib with its own deviation quantity (OrderIndex 5 in the
    /// output-data group).
    /// </summary>
    internal class RibQDeviationIndicator: RibQuantityIndicator
    {
        public readonly Guid IdValue = new Guid("8b444c5a-a5d3-451b-ad86-2e837847bfe8");

        public override Guid Id => IdValue;

        public override Guid QuantityId => AirQDeviationQuantity.IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish?"Air quantity deviation":"Отклонение расхода воздуха";

        public override string GroupName => IoC.Language.Text(CommonUITextModule.VentilationOutputDataId);

        public override double GroupIndex => 2;

        public override double OrderIndex => 5;

        public override string ShortDisplayName => "dQ";

        public override bool IsDisplayed(IRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException(nameof(rib));

            if (IoC.Scene.HasDisplayModeEnabled(DisplayRibQDeviationMode.ModeId))
                return true;

            return rib.HasIndicator(IdValue);
        }

        public override object Value(IRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException(nameof(rib));

            // The value is whatever RibProperties.QDeviation computes for the rib.
            return RibProperties.QDeviation(rib);
        }
    }

    /// <summary>
    /// Shows the rib length in the input-data group (GroupIndex 1, OrderIndex 8).
    /// </summary>
    internal class RibLengthIndicator: RibQuantityIndicator
    {
        public readonly Guid IdValue = new Guid("fd69a0eb-7c19-4161-ae02-250c2b78b450");

        public override Guid Id => IdValue;

        public override Guid QuantityId => RibLengthQuantity.IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish?"Length":"Длина";

        public override string GroupName => IoC.Language.Text(CommonUITextModule.VentilationInputDataId);

        public override double GroupIndex => 1.0;

        public override double OrderIndex => 8.0;

        public override string ShortDisplayName => "L";

        public override bool IsDisplayed(IRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException(nameof(rib));

            if (IoC.Scene.HasDisplayModeEnabled(DisplayRibLengthMode.ModeId))
                return true;

            return rib.HasIndicator(IdValue);
        }

        public override object Value(IRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException(nameof(rib));

            // Unlike the other rib indicators, the value comes from the rib's own RealLength, not
            // from RibProperties.
            return rib.RealLength();
        }

    }

    /// <summary>
    /// Shows the maximum allowed air velocity set for a rib. It uses the same velocity quantity as
    /// the velocity indicator but sits in the input-data group.
    /// </summary>
    internal class RibMaxAirVelocityIndicator: RibQuantityIndicator
    {
        public readonly Guid IdValue = new Guid("f59d549b-a789-4800-a129-2ed9464858a7");

        public override Guid Id => IdValue;

        public override Guid QuantityId => AirVelocityQuantity.IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish?"Max legal air velocity":"Макс. допустимая скорость воздуха";

        public override string GroupName => IoC.Language.Text(CommonUITextModule.VentilationInputDataId);

        public override double GroupIndex => 1.0;

        public override double OrderIndex => 2.55;

        public override string ShortDisplayName => "Vmax";

        public override bool IsDisplayed(IRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException(nameof(rib));

            if (IoC.Scene.HasDisplayModeEnabled(DisplayRibMaxAirVelocityMode.ModeId))
                return true;

            return rib.HasIndicator(IdValue);
        }

        public override object Value(IRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException(nameof(rib));

            // The value comes from RibProperties.MaxAirVelocity for the given rib.
            return RibProperties.MaxAirVelocity(rib);
        }

    }
}
