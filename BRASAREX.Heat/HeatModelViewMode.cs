/*
 * A scheme colouring mode for viewing heat-distribution results, kept hidden from the user
 * interface and bound to its own exclusive token. On activation it hides edit-only panels, saves
 * the status bar settings before putting the heat model time line into it, switches the current
 * algorithm to results viewing and notifies every heat display mode. Deactivation shows all panels
 * again, turns the ribbon view off, notifies the display modes and restores the status bar
 * settings last. The gradient properties read the current heat model and the heat display mode
 * service on every get, so their values follow whichever display mode is enabled at that moment.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.Heat
{
    /// <summary>
    /// режим просмотра теплораспределения
    /// </summary>
    class HeatModelViewMode : ThermalPhysicsInputDataCategoryDisplayMode, ISceneCustomGradientDisplayMode, INotifyPropertyChanged
    {
        /// <summary>Идентификатор режима раскраски схемы</summary>
        public static readonly Guid ModeId = new Guid("627D0CE7-2EB4-459E-B136-4B38F722A9BB");
        /// <summary>Идентификатор токена монопольной активации цветовых режимов. К одному токену может быть привязано несколько режимов отображения, но активными одновременно они быть не могут и включить другой режим такие могут только в случае деактивации данного активного режима цветовой индикации</summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("9cb7a5bd-5de9-4117-b67b-256f09a44dfa");

        public override Guid Id
        {
            get { return ModeId; }
        }

        /// <summary>Отображаемое имя</summary>
        public override string DisplayName
        {
            get
            {
                return !IoC.LanguageIsEnglish ? "Просмотр результатов расчета теплораспределения" : "Vieweing heat model";
            }
        }
        /// <summary>Краткое описание</summary>
        public override string Description
        {
            get { return ""; }
        }

        /// <summary>Должен ли быть виден в пользовательском интерфейсе</summary>
        public override bool IsUIVisible
        {
            get { return false; }
        }

        /// <summary>Отображаемое имя подкатегории режимов отображения. Пустая строка - режим отображается в корне категории</summary>
        public override string SubCategoryName
        {
            get { return ""; }
        }

        /// <summary>Идентификатор токена монопольной активации цветовых режимов. К одному токену может быть привязано несколько режимов отображения, но активными одновременно они быть не могут и включить другой режим такие могут только в случае деактивации данного активного режима цветовой индикации</summary>
        public override Guid ExclusiveTokenId
        {
            get { return ModeExclusiveTokenId; }
        }

        /// <summary>
        /// Конструктор класса <see cref="HeatModelViewMode"/>.
        /// </summary>
        public HeatModelViewMode()
            : base()
        {
        }

        /// <summary>Инициализация режима раскраски</summary>
        public override void Initialize()
        {
            // Handlers are attached here rather than in the constructor, so each call to
            // Initialize adds another pair.
            OnActivation += (o, e) =>
            {
                // прячем панели, предназначенные только для режима правки
                IoC.Shell.PanelContainer.Panels.Where(p => p.IsForEditModeOnly).ToList().ForEach(p => p.PanelIsVisible = false);

                // The status bar is optional; without it the save and restore steps are both
                // skipped, keeping them paired.
                if (IoC.StatusBar != null)
                {
                    // Settings are saved before MessageUI is replaced, so that deactivation can
                    // bring back the previous status bar content.
                    IoC.StatusBar.SaveCurrentSettings();
                    IoC.StatusBar.MessageUI = HeatModelTimeLine.Default;
                }               
                // переключаемся на другой алгоритм
                IoC.Algorithm.Current = HeatModelResultsViewingAlgorithm.Default;

                // раскрашиваем объекты в схеме согласно включенным режимам просмотра теплораспределения
                foreach (var displayMode in HeatDisplayModeService.Default.DisplayModes)
                    displayMode.RaiseOnHeatViewModeActivation();
            };

            // Every panel is made visible here, not only those hidden on activation, so a panel
            // hidden for another reason also reappears.
            OnDeactivation += (o, e) =>
            {
                // включаем панели, рисуем сцену заново
                IoC.Shell.PanelContainer.Panels.ToList().ForEach(p => p.PanelIsVisible = true);
                // The refresh follows the visibility changes so the container redraws with all
                // panels shown.
                IoC.Shell.PanelContainer.Refresh();

                RibbonHeatTabVM.Default.TurnViewModeOff();

                foreach (var displayMode in HeatDisplayModeService.Default.DisplayModes)
                    displayMode.RaiseOnHeatViewModeDeactivation();
                
                if (IoC.StatusBar != null)
                {
                    // Restoring comes after the display modes are notified, as the last step of
                    // leaving the mode.
                    IoC.StatusBar.RestoreSettings();
                }
            };
        }

        /// <summary>Отображать ли оцифровку градиента в плашке отображения цветовых индикаторов</summary>
        public override bool IsForIndicator
        {
            get { return false; }
        }

        /// <summary>
        /// The upper bound for the gradient legend, taken from the current model's tolerable limits
        /// for the first enabled display mode.
        /// </summary>
        public double? GradiantMaxValue
        {
            get
            {
                // With no current heat model there is nothing to scale against, so the bound is
                // null.
                var model = HeatModelResults.CurrentHeatModel;
                if (model == null)
                    return null;

                var service = HeatDisplayModeService.Default;
                // Modes are checked in a fixed order and the first enabled one wins; with both air
                // temperature and gas concentration enabled, the air temperature limit is
                // returned.
                if (service.DisplayModeIsEnabled(DisplayAirTMode.ModeId))
                    return IoC.UnitDisplayValue(AirTemperatureQuantity.IdValue, model.MaxTolerableAirT, true);

                // Apparent air temperature shares the air temperature limit and the same quantity
                // id.
                if (service.DisplayModeIsEnabled(DisplayApparentAirTMode.ModeId))
                    return IoC.UnitDisplayValue(AirTemperatureQuantity.IdValue, model.MaxTolerableAirT, true);

                if (service.DisplayModeIsEnabled(DisplayGasConcentrationMode.ModeId))
                    return IoC.UnitDisplayValue(GasConcentrationQuantity.IdValue, model.MaxTolerableGasConcentration, true);

                if (service.DisplayModeIsEnabled(DisplayRelativeHumidityMode.ModeId))
                    return IoC.UnitDisplayValue(AirRelativeHumidityQuantity.IdValue, model.MaxTolerableHumidity, true);

                if (service.DisplayModeIsEnabled(DisplayAirDistributionMode.ModeId))
                    return IoC.UnitDisplayValue(AirQQuantity.IdValue, model.MaxTolerableAirQ, true);

                // Part count takes its maximum from the template rather than from the model, with
                // no unit conversion.
                if (service.DisplayModeIsEnabled(DisplayPartCountMode.ModeId))
                    return RibPartCountTemplate.GradientMaxValue;

                // Frostbite risks returns 0 for both bounds; its colours come from
                // ColorIndications instead.
                if (service.DisplayModeIsEnabled(DisplayFrostbiteRisksMode.ModeId))
                    return 0;

                return null;
            }
        }

        /// <summary>
        /// The lower bound, checked in the same order as the maximum and read from the model's
        /// minimum tolerable values.
        /// </summary>
        public double? GradiantMinValue
        {
            get
            {
                var model = HeatModelResults.CurrentHeatModel;
                if (model == null)
                    return null;
                var service = HeatDisplayModeService.Default;
                if (service.DisplayModeIsEnabled(DisplayAirTMode.ModeId))
                    return IoC.UnitDisplayValue(AirTemperatureQuantity.IdValue, model.MinTolerableAirT, true);

                if (service.DisplayModeIsEnabled(DisplayApparentAirTMode.ModeId))
                    return IoC.UnitDisplayValue(AirTemperatureQuantity.IdValue, model.MinTolerableAirT, true);

                if (service.DisplayModeIsEnabled(DisplayGasConcentrationMode.ModeId))
                    return IoC.UnitDisplayValue(GasConcentrationQuantity.IdValue, model.MinTolerableGasConcentration, true);

                if (service.DisplayModeIsEnabled(DisplayRelativeHumidityMode.ModeId))
                    return IoC.UnitDisplayValue(AirRelativeHumidityQuantity.IdValue, model.MinTolerableHumidity, true);

                if (service.DisplayModeIsEnabled(DisplayAirDistributionMode.ModeId))
                    return IoC.UnitDisplayValue(AirQQuantity.IdValue, model.MinTolerableAirQ, true);

                // Part count mode has no branch here, so with only it enabled the minimum comes
                // out as null while the maximum does not.
                if (service.DisplayModeIsEnabled(DisplayFrostbiteRisksMode.ModeId))
                    return 0;

                return null;
            }
        }

        /// <summary>
        /// The colour schema number stored in the model for the first enabled mode; 0 is returned
        /// with no model or no matching mode.
        /// </summary>
        public int GradientColorSchema
        {
            get
            {
                var model = HeatModelResults.CurrentHeatModel;
                if (model == null)
                    return 0;

                var service = HeatDisplayModeService.Default;
                if (service.DisplayModeIsEnabled(DisplayAirTMode.ModeId))
                    return model.AirTColorSchema;

                // Apparent air temperature reuses the air temperature schema, so both views colour
                // alike.
                if (service.DisplayModeIsEnabled(DisplayApparentAirTMode.ModeId))
                    return model.AirTColorSchema;

                if (service.DisplayModeIsEnabled(DisplayGasConcentrationMode.ModeId))
                    return model.GasConcentrarionColorSchema;

                if (service.DisplayModeIsEnabled(DisplayRelativeHumidityMode.ModeId))
                    return model.HumidityColorSchema;

                if (service.DisplayModeIsEnabled(DisplayAirDistributionMode.ModeId))
                    return model.AirQColorSchema;

                // Frostbite risks uses a fixed schema of 3, not one read from the model.
                if (service.DisplayModeIsEnabled(DisplayFrostbiteRisksMode.ModeId))
                    return 3;

                return 0;
            }
        }

        /// <summary>
        /// The unit label for the legend; unlike the other gradient properties it does not need a
        /// current model.
        /// </summary>
        public string UnitOfMeasure
        {
            get
            {
                var service = HeatDisplayModeService.Default;
                if (service.DisplayModeIsEnabled(DisplayAirTMode.ModeId))
                    return IoC.UnitStr(AirTemperatureQuantity.IdValue);

                if (service.DisplayModeIsEnabled(DisplayApparentAirTMode.ModeId))
                    return IoC.UnitStr(AirTemperatureQuantity.IdValue);

                if (service.DisplayModeIsEnabled(DisplayGasConcentrationMode.ModeId))
                    return IoC.UnitStr(GasConcentrationQuantity.IdValue);

                if (service.DisplayModeIsEnabled(DisplayRelativeHumidityMode.ModeId))
                    return IoC.UnitStr(AirRelativeHumidityQuantity.IdValue);

                if (service.DisplayModeIsEnabled(DisplayAirDistributionMode.ModeId))
                    return IoC.UnitStr(AirQQuantity.IdValue);

                // Part count and frostbite risks fall through to an empty unit label.
                return "";
            }
        }

        /// <summary>
        /// Discrete colour entries for the legend; only the frostbite risks mode supplies any.
        /// </summary>
        public IEnumerable<ColorIndication> ColorIndications 
        {
            get
            {
                // Without a current model an empty list is returned rather than null, so callers
                // can always enumerate.
                if (HeatModelResults.CurrentHeatModel == null)
                    return new List<ColorIndication>();

                if (HeatDisplayModeService.Default.DisplayModeIsEnabled(DisplayFrostbiteRisksMode.ModeId))
                    return BRASAREX.AirflowProperties.HeatPhysicsHelper.FrostbiteRisks;

                // For every other mode the result is an empty list, leaving those modes to the
                // gradient bounds and schema.
                IEnumerable<ColorIndication> indications = new List<ColorIndication>();

                return indications;
            }
        }

        public double Priority
        {
            get { return 2; }
        }
    }
}
