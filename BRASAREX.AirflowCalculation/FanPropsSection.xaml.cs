/*
 * Provides two helpers for the fan properties section. The first is a small view model that wraps
 * a FanCurve and exposes the curve's id and display name. The second is a text module that maps
 * fixed Guid keys to English or Russian captions and tooltips. TextIds announces every key the
 * module can answer, and Text resolves one key for a language id by testing it against each
 * constant in turn. The public static Guid fields are the shared contract between those two
 * members, so a new key needs an entry in both places to be listed and translated.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using Fluent;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Wraps a single FanCurve so it can be bound as an item. Id and DisplayName are read through
    /// the wrapped curve on every access instead of being copied at construction.
    /// </summary>
    internal class BladeAngleVM : ViewModelBase
    {
        public BladeAngleVM(FanCurve curve)
        {
            // Curve is assigned only here and its setter is private, so rejecting null at this
            // point lets Id and DisplayName dereference Curve without a null test of their own.
            if (curve == null) throw new ArgumentNullException(nameof(curve));

            Curve = curve;
        }

        /// <summary>
        /// Delegates to the wrapped curve, so two wrappers around the same curve report the same
        /// Id.
        /// </summary>
        public Guid Id => Curve.Id;

        /// <summary>
        /// The private setter keeps the wrapped curve fixed after construction from outside the
        /// class.
        /// </summary>
        public FanCurve Curve { get; private set; }

        /// <summary>
        /// Expression-bodied, so the curve's DisplayName is read again on each get rather than
        /// stored.
        /// </summary>
        public string DisplayName => Curve.DisplayName;
    }

    /// <summary>
    /// Answers UI text lookups for the fan properties section in two languages, keyed by Guid
    /// constants that other code uses to ask for a particular caption, option label or tooltip.
    /// </summary>
    internal class FanPropsText : IUITextModule
    {
        /// <summary>
        /// Each key is a fixed Guid, so its value has to stay the same for as long as callers look
        /// texts up by it. There are thirty-nine keys, and every one is both yielded by TextIds and
        /// matched in Text.
        /// </summary>
        public static readonly Guid TypeId = new Guid("12f0ba79-ffa1-4c88-8469-b2b2cb2c8f39");
        public static readonly Guid FixedPressureId = new Guid("15be235c-f545-45e0-92c2-d8dbb6c06656");
        public static readonly Guid FixedQId = new Guid("7bef5470-7a0f-41f8-a00a-d6a4a57364d8");
        public static readonly Guid PressureCurveId = new Guid("af064ced-f5eb-495d-9182-d6e974149b5f");
        public static readonly Guid AirQuantityId = new Guid("22f57417-7b4a-4c85-a706-bf2550df7d05");
        public static readonly Guid IdealPressureId = new Guid("07d96211-baea-41f9-8705-275bb2432e18");
        public static readonly Guid TemplateId = new Guid("720641ac-a861-4c88-8751-84c0f54c0f21");
        public static readonly Guid BladeAngleId = new Guid("13a2f9e0-dc04-4259-907a-1b902cd55ad9");
        public static readonly Guid SpeedId = new Guid("61db9c7a-e463-4993-8082-5f3c672e5b5b");
        public static readonly Guid InParallelId = new Guid("bc2d8fe7-edf1-4080-8563-a63bdddc64f2");
        public static readonly Guid InstallationTypeId = new Guid("6ba18b12-3bb2-401e-b111-705cbbb669ef");
        public static readonly Guid InsideWallId = new Guid("f34d5edc-ea1d-412a-aeb6-8be4a09fcdc3");
        /// <summary>
        /// Each installation option has a paired tooltip key: InsideWall, WithoutWall and
        /// BeforeMixingChamber go with their Tooltip keys, and Text returns a full explanatory
        /// sentence for the tooltip keys instead of a short label.
        /// </summary>
        public static readonly Guid InsideWallTooltipId = new Guid("6100be4b-205e-49c2-921b-aa2a504d28cf");
        public static readonly Guid WithoutWallId = new Guid("560e308a-33a4-403d-a9ea-a4db671461a5");
        public static readonly Guid WithoutWallTooltipId = new Guid("c2bb7ef3-d989-4536-9c93-d9a6f35fbb33");
        public static readonly Guid BeforeMixingChamberId = new Guid("03216b41-79a5-44e5-8062-03c823877582");
        public static readonly Guid BeforeMixingChamberTooltipId = new Guid("58197937-a5eb-47ce-829e-3e770c42e927");
        /// <summary>
        /// FanQId labels the fan airflow row, while UserDefinedFanQId labels the manually entered Q
        /// field that goes with IsUserDefinedId.
        /// </summary>
        public static readonly Guid FanQId = new Guid("16ee0854-b56c-461c-924c-27acecece689");
        public static readonly Guid UserDefinedFanQId = new Guid("2487ec88-35e0-479a-998f-46dca6d93d02");
        public static readonly Guid IsUserDefinedId = new Guid("bf8ce795-0538-40e0-bf80-32324f653af2");
        public static readonly Guid ChamberDiameterId = new Guid("d779053f-b4b1-4d75-8fab-380a6955f9bb");
        public static readonly Guid ChamberResistanceId = new Guid("9bd85138-9e89-439e-843b-56a5d686f3d1");
        public static readonly Guid ChamberResistanceTooltipId = new Guid("805e3579-b0ed-4ffe-bc94-0de58c4d512a");
        public static readonly Guid ConvergentTubeId = new Guid("92c94912-0f9d-4f76-91c6-09c1fdb57994");
        public static readonly Guid ConvergentTubeTooltipId = new Guid("5587a21f-0b50-42ca-89fb-44fe97b67d4c");
        public static readonly Guid TubeOutletDiameterId = new Guid("73b4a2b2-7948-448e-885c-c1eb3aa43bed");
        public static readonly Guid TubeLengthId = new Guid("8ef06666-16e3-47df-bd40-d47d3708c72d");
        public static readonly Guid CurvesId = new Guid("f010c54a-56e8-4a87-9dd7-17e1f5b922a0");
        public static readonly Guid ShowDetailsId = new Guid("b11d41fd-1490-4363-9e6f-c27418ba4f14");
        /// <summary>
        /// Heads the group of calculated results whose rows follow: airway Q, fan Q, pressure,
        /// power, efficiency and diameter.
        /// </summary>
        public static readonly Guid CalculatedParametersId = new Guid("25f69029-8e15-4bb2-9a23-7c2b00f77d04");
        public static readonly Guid CalculatedRibDishargeId = new Guid("f3893d4b-ef3e-416a-925f-80fd44de7db1");
        public static readonly Guid CalculatedFanDishargeId = new Guid("a2ac4182-9eb7-4192-adeb-cdf2fd09c6a6");
        public static readonly Guid CalculatedFanPressureId = new Guid("386187ce-7b94-423e-a3af-bde18e1b75ab");
        public static readonly Guid CalculatedFanPowerId = new Guid("1fa51710-0a36-4531-8eae-58252373b29e");
        public static readonly Guid FanEfficiencyId = new Guid("5e68403b-912a-47c9-abf7-bcac176d195c");
        public static readonly Guid FanDiameterId = new Guid("56d0180a-104e-44cf-8ebd-4283c8bc7ddf");
        public static readonly Guid CreateFanTemplateId = new Guid("ab678a6b-bec4-48d5-ae5a-aef6adf77a69");
        public static readonly Guid ExportToExcelId = new Guid("8c2f2cd4-1559-4dd8-a241-9fc04915c3cd");
        public static readonly Guid UseBulkheadResistanceId = new Guid("6828aa4a-113b-45c2-bd5e-4fcd1e5afa03");


        /// <summary>
        /// An iterator, so the keys are produced lazily and afresh on each enumeration. It yields
        /// every declared key exactly once, but not in declaration order; for example, InParallelId
        /// is declared near the top and yielded near the end.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Guid> TextIds
        {
            get
            {
                yield return TypeId;
                yield return FixedPressureId;
                yield return FixedQId;
                yield return PressureCurveId;
                yield return IdealPressureId;
                yield return TemplateId;
                yield return BladeAngleId;
                yield return SpeedId;
                yield return InstallationTypeId;
                yield return InsideWallId;
                yield return WithoutWallId;
                yield return BeforeMixingChamberId;
                yield return InsideWallTooltipId;
                yield return WithoutWallTooltipId;
                yield return BeforeMixingChamberTooltipId;
                yield return FanQId;
                yield return IsUserDefinedId;
                yield return ChamberDiameterId;
                yield return UserDefinedFanQId;
                yield return ChamberResistanceId;
                yield return ChamberResistanceTooltipId;
                yield return ConvergentTubeId;
                yield return ConvergentTubeTooltipId;
                yield return TubeOutletDiameterId;
                yield return TubeLengthId;
                yield return CurvesId;
                yield return ShowDetailsId;
                yield return CalculatedRibDishargeId;
                yield return CalculatedFanDishargeId;
                yield return CalculatedFanPressureId;
                yield return CalculatedFanPowerId;
                yield return FanEfficiencyId;
                yield return FanDiameterId;
                yield return CreateFanTemplateId;
                yield return ExportToExcelId;
                yield return InParallelId;
                yield return UseBulkheadResistanceId;
                yield return CalculatedParametersId;
                yield return AirQuantityId;
            }
        }

        /// <summary>
        /// Returns the caption for textId in English when languageId matches the English UI
        /// language id, and in Russian for any other language id.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            // A plain equality test. Any language id that is not English, including Guid.Empty,
            // falls through to the Russian strings.
            var isEnglish = languageId == EnglishUILanguage.IdValue;

            // The chain compares textId with the constants one at a time and returns on the first
            // match. For example, FanQId with the English id gives "Fan airflow:", and with any
            // other id gives the Russian caption, which holds a newline and so shows on two lines.
            // Some distinct keys share a text: UserDefinedFanQId and CalculatedFanDishargeId both
            // give "Q fan:" in English, and IdealPressureId and CalculatedFanPressureId both give
            // "Pressure:".
            if (textId == TypeId) return isEnglish ? "Model:" : "Тип:";
            else if (textId == FixedPressureId) return isEnglish ? "Fixed pressure" : "Постоянный напор";
            else if (textId == FixedQId) return isEnglish ? "Fixed air quantity" : "Постоянный расход";
            else if (textId == PressureCurveId) return isEnglish ? "Pressure curve" : "Напорная характеристика";
            else if (textId == IdealPressureId) return isEnglish ? "Pressure:" : "Напор:";
            else if (textId == TemplateId) return isEnglish ? "Template:" : "Шаблон:";
            else if (textId == BladeAngleId) return isEnglish ? "Blades:" : "Лопатки:";
            else if (textId == SpeedId) return isEnglish ? "Speed:" : "Скорость:";
            else if (textId == InstallationTypeId) return isEnglish ? "Installation:" : "Установка:";
            else if (textId == InsideWallId) return isEnglish ? "Inside a wall" : "Внутри перемычки";
            else if (textId == InsideWallTooltipId) return isEnglish ? "The fan is installed in such a manner as to prevent the airflow outside the fan. For instance, the fan might be installed into an orifice inside a parting wall. Or the fan diameter might be equal to the diameter of the round cross-section of the airway." : "В этом случае вентилятор устанавливается так, чтобы он в точности помещался внутри вентиляционного окна в перемычке. В эту же категорию попадает и тот случай, когда диаметр вентилятора совпадает с диаметром выработки, если она имеет круглое сечение.";
            else if (textId == WithoutWallId) return isEnglish ? "Without a wall" : "Без перемычки";
            else if (textId == WithoutWallTooltipId) return isEnglish ? "The fan is installed in the center of the airway and some of the airflow goes between the fan and the airway surface." : "В этом случае вентилятор устанавливается посередине выработки, при этом рядом нет никаких перемычек. В этом случае часть воздуха идет в промежутке между вентилятором и стенками выработки.";
            else if (textId == BeforeMixingChamberId) return isEnglish ? "Before a mixing chamber" : "Перед камерой смешения";
            else if (textId == BeforeMixingChamberTooltipId) return isEnglish ? "The fan is installed before a mixing chamber, i.e. a tube with a round cross-section that intermixes the airflow issued from the fan with the airflow gone between the fan and the airway surface." : "В этом случае вентилятор устанавливается посередине выработки перед перемычкой, имеющей вентиляционное окно, в котором перемешивается воздух прошедший через вентилятор, а также воздух прошедший между вентилятором и стенками выработки.";
            else if (textId == FanQId) return isEnglish ? "Fan airflow:" : "Расход на\nвентил-ре:";
            else if (textId == IsUserDefinedId) return isEnglish ? "Manually defined" : "Задается вручную";
            else if (textId == ChamberDiameterId) return isEnglish ? "Chamber diameter:" : "D камеры:";
            else if (textId == UserDefinedFanQId) return isEnglish ? "Q fan:" : "Q вент:";
            else if (textId == ChamberResistanceId) return isEnglish ? "Wall resistance:" : "R перемычки:";
            else if (textId == ChamberResistanceTooltipId) return isEnglish ? "The aerodynamic resistance of the parting wall that contains the mixing chamber. If there is no such a wall, then the resistance should be set equal to zero." : "Аэродинамическое сопротивление перемычки, в которой установлена камера смешения. Если такой перемычки нет совсем, то ее сопротивление следует задать равным нулю.";
            else if (textId == ConvergentTubeId) return isEnglish ? "Convergent tube:" : "Конфузор:";
            else if (textId == ConvergentTubeTooltipId) return isEnglish ? "The convergent tube is a conus that is installed on the fan's outlet. The convergent tube helps to increase the fan's outtake air velocity, which, in turn, increases the quantity of the airflow that passes between the fan and the airway surface." : "Конфузор - это сужающийся конус, устанавливаемый на выходе вентилятора, который существенно увеличивает скорость выходящего из вентилятора потока воздуха. Конфузор применяется, чтобы увеличить расход воздуха при установке вентилятора перед перемычкой за счет того, что возросшая скорость выхода воздуха из вентилятора приводит к увеличению подсоса воздуха в камеру смешения в перемычке.";
            else if (textId == TubeOutletDiameterId) return isEnglish ? "Outlet diameter:" : "D выхода:";
            else if (textId == TubeLengthId) return isEnglish ? "Tube length:" : "Длина:";
            else if (textId == CurvesId) return isEnglish ? "Curves" : "Характеристики";
            else if (textId == ShowDetailsId) return isEnglish ? "Show Details" : "Показать крупнее";
            else if (textId == CalculatedParametersId) return isEnglish ? "Calculated parameters" : "Вычисленные параметры";
            else if (textId == CalculatedRibDishargeId) return isEnglish ? "Q airway:" : "Q выраб:";
            else if (textId == CalculatedFanDishargeId) return isEnglish ? "Q fan:" : "Q вент:";
            else if (textId == CalculatedFanPressureId) return isEnglish ? "Pressure:" : "Напор:";
            else if (textId == CalculatedFanPowerId) return isEnglish ? "Power:" : "Мощность:";
            else if (textId == FanEfficiencyId) return isEnglish ? "Efficiency:" : "КПД:";
            else if (textId == FanDiameterId) return isEnglish ? "Diameter:" : "Диаметр:";
            else if (textId == CreateFanTemplateId) return isEnglish ? "Create New Template" : "Создать новый шаблон";
            else if (textId == ExportToExcelId) return isEnglish ? "Export to Excel" : "Экспортировать в Excel";
            else if (textId == InParallelId) return isEnglish ? "In parallel:" : "В параллели:";
            else if (textId == UseBulkheadResistanceId) return isEnglish ? "Use bulkhead resistance" : "Учитывать R перемычки";
            else if (textId == AirQuantityId) return isEnglish ? "Air quantity:" : "Расход:";

            // Reached only when textId matches none of the keys, so a lookup with an unknown key
            // gets an empty string instead of an exception.
            return "";
        }
    }
}
