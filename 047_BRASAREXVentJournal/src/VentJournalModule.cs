using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
    /// <summary>
    /// Вентиляционный журнал: замеры газов на замерных станциях, свойства станций и участков,
    /// расходы и утечки участков по замерам, отчёт Excel, перенос замеров в узлы, выгрузка в CSV.
    /// </summary>
    public class VentJournalModule : ModuleInfoBase
    {
        public static readonly Guid IdValue = new Guid("21df2217-b9b9-43bc-9830-b0cc43074b15");

        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Ventilation journal" : "Вентиляционный журнал";

        public override string GroupName => IoC.Language.Text(CommonUITextModule.ComponentsId);

        /// <summary>
        /// No key string came with this module; the gate goes by Id (ModuleInfoBase.OnLoad).
        /// </summary>
        public override string IsLicensedStr => null;

        public override void Load()
        {
            Kernel.Bind<IUITextModule>().To<CommonPropsText>();
            Kernel.Bind<IUITextModule>().To<FanPropsText>();
            Kernel.Bind<IUITextModule>().To<MeasurementPropsText>();
            Kernel.Bind<IUITextModule>().To<MineSectionStationsText>();
            Kernel.Bind<IUITextModule>().To<StationPropsText>();
            Kernel.Bind<IUITextModule>().To<StationSectionPropsText>();
            Kernel.Bind<IUITextModule>().To<VentJournalConfigText>();
        }

        public override void Initialize()
        {
            Kernel.Bind<IMeasurementType>().To<CH4MeasurementType>().InSingletonScope();
            Kernel.Bind<IMeasurementType>().To<COMeasurementType>().InSingletonScope();
            Kernel.Bind<IMeasurementType>().To<CO2MeasurementType>().InSingletonScope();
            Kernel.Bind<IMeasurementType>().To<O2MeasurementType>().InSingletonScope();
            Kernel.Bind<IMeasurementType>().To<NOMeasurementType>().InSingletonScope();
            Kernel.Bind<IMeasurementType>().To<NO2MeasurementType>().InSingletonScope();
            Kernel.Bind<IMeasurementType>().To<NOxMeasurementType>().InSingletonScope();
            Kernel.Bind<IMeasurementType>().To<SO2MeasurementType>().InSingletonScope();
            Kernel.Bind<IMeasurementType>().To<H2SMeasurementType>().InSingletonScope();
            Kernel.Bind<IMeasurementPropsPanel>().To<CH4MeasurementProps>().InSingletonScope();
            Kernel.Bind<IMeasurementPropsPanel>().To<COMeasurementProps>().InSingletonScope();
            Kernel.Bind<IMeasurementPropsPanel>().To<CO2MeasurementProps>().InSingletonScope();
            Kernel.Bind<IMeasurementPropsPanel>().To<O2MeasurementProps>().InSingletonScope();
            Kernel.Bind<IMeasurementPropsPanel>().To<NOMeasurementProps>().InSingletonScope();
            Kernel.Bind<IMeasurementPropsPanel>().To<NO2MeasurementProps>().InSingletonScope();
            Kernel.Bind<IMeasurementPropsPanel>().To<NOxMeasurementProps>().InSingletonScope();
            Kernel.Bind<IMeasurementPropsPanel>().To<SO2MeasurementProps>().InSingletonScope();
            Kernel.Bind<IMeasurementPropsPanel>().To<H2SMeasurementProps>().InSingletonScope();
            Kernel.Bind<IRibItemIndicator>().To<StationCH4Indicator>().InSingletonScope();
            Kernel.Bind<IRibItemIndicator>().To<StationCOIndicator>().InSingletonScope();
            Kernel.Bind<IRibItemIndicator>().To<StationCO2Indicator>().InSingletonScope();
            Kernel.Bind<IRibItemIndicator>().To<StationO2Indicator>().InSingletonScope();
            Kernel.Bind<IRibItemIndicator>().To<StationNOIndicator>().InSingletonScope();
            Kernel.Bind<IRibItemIndicator>().To<StationNO2Indicator>().InSingletonScope();
            Kernel.Bind<IRibItemIndicator>().To<StationNOxIndicator>().InSingletonScope();
            Kernel.Bind<IRibItemIndicator>().To<StationSO2Indicator>().InSingletonScope();
            Kernel.Bind<IRibItemIndicator>().To<StationH2SIndicator>().InSingletonScope();
            Kernel.Bind<IRibItemIndicator>().To<StationNumberIndicator>().InSingletonScope();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayStationNumbersMode>();

            // Свойства станций, вентиляторов и участков
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new StationProps());
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new StationSectionProps());
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new FanProps());
            Kernel.Bind<IMineSectionPropertiesSection>().To<CommonProps>().InSingletonScope();
            Kernel.Bind<IMineSectionPropertiesSection>().To<MineSectionInStations>().InSingletonScope();
            Kernel.Bind<IMineSectionPropertiesSection>().To<MineSectionOutStations>().InSingletonScope();

            Kernel.Bind<IMineSectionDisplayMode>().To<DisplayInputQMode>();
            Kernel.Bind<IMineSectionDisplayMode>().To<DisplayOutputQMode>();
            Kernel.Bind<IMineSectionDisplayMode>().To<DisplayLeaksMode>();
            Kernel.Bind<IMineSectionDisplayMode>().To<DisplayLeakageFactorMode>();
            Kernel.Bind<IMineSectionIndicator>().To<InputQIndicator>().InSingletonScope();
            Kernel.Bind<IMineSectionIndicator>().To<OutputQIndicator>().InSingletonScope();
            Kernel.Bind<IMineSectionIndicator>().To<LeaksIndicator>().InSingletonScope();
            Kernel.Bind<IMineSectionIndicator>().To<LeakageFactorIndicator>().InSingletonScope();
            Kernel.Bind<IMineSectionReport>().To<VentJournalReport>();

            Kernel.Bind<IVisualObjectDeleteHandler>().To<StationDeleteHandler>();
            Kernel.Bind<ISearchableField>().To<StationNumberField>();
            Kernel.Bind<IShellCommand>().To<TransferMeasurementsShellCommand>();
            Kernel.Bind<IMenuItem>().To<ExportStationsDataToCsvMenuItem>();
        }
    }
}
