/*
 * Registers a set of rib item templates, one shared properties section, three scene display modes
 * and one UI text module with the host's dependency-injection kernel. Initialize binds each
 * template class separately to IRibItemTemplate, so resolving all bindings for that interface
 * yields one instance per listed class. The section is bound as a single constant, and the text
 * module for its strings is bound later in Load. Identity, display name, group and licensing
 * string are reported through fixed overrides.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems
{
    public class AdvancedRibItemsModule : ModuleInfoBase
    {
        /// <summary>
        /// Instance field rather than static, so each module object holds its own copy of the same
        /// fixed value that Id returns.
        /// </summary>
        public readonly Guid IdValue
            = new Guid("f3b2366d-85b3-4672-9a93-3a2f06630e45");

        public override Guid Id
        {
            get
            {
                return IdValue;
            }
        }

        /// <summary>
        /// Each Bind call adds another binding instead of replacing the last one. A new template
        /// class only becomes available once a line for it is added here, and removing a line drops
        /// that template from anything that enumerates IRibItemTemplate.
        /// </summary>
        public override void Initialize()
        {
            Kernel.Bind<IRibItemTemplate>()
                .To<ПогашеннаяВыработка>();

            Kernel.Bind<IRibItemTemplate>()
                .To<УстановкаКалориферная>();

            // Сечение выработки квадратное
            Kernel.Bind<IRibItemTemplate>()
                .To<VerticalRibRectangularSection>();

            // Сечение выработки круглое
            Kernel.Bind<IRibItemTemplate>()
                .To<VerticalRibRoundSection>();

            // Устье выработки квадратное
            Kernel.Bind<IRibItemTemplate>()
                .To<VerticalRibRectangularMouth>();

            // Устье выработки круглое
            Kernel.Bind<IRibItemTemplate>()
                .To<VerticalRibRoundMouth>();

            // Дверь вентиляционная закрытая
            Kernel.Bind<IRibItemTemplate>()
                .To<ДверьВентиляционнаяЗакрытаяБезМатериала>();

            Kernel.Bind<IRibItemTemplate>()
                .To<ДверьВентиляционнаяЗакрытаяДеревянная>();

            Kernel.Bind<IRibItemTemplate>()
                .To<ДверьВентиляционнаяЗакрытаяБетонная>();

            Kernel.Bind<IRibItemTemplate>()
                .To<ДверьВентиляционнаяЗакрытаяКирпичная>();

            Kernel.Bind<IRibItemTemplate>()
                .To<ДверьВентиляционнаяЗакрытаяМеталлическая>();

            // Дверь вентиляционная открытая
            Kernel.Bind<IRibItemTemplate>()
                .To<ДверьВентиляционнаяОткрытаяБезМатериала>();

            Kernel.Bind<IRibItemTemplate>()
                .To<ДверьВентиляционнаяОткрытаяБетонная>();

            Kernel.Bind<IRibItemTemplate>()
                .To<ДверьВентиляционнаяОткрытаяДеревянная>();

            Kernel.Bind<IRibItemTemplate>()
                .To<ДверьВентиляционнаяОткрытаяКирпичная>();

            Kernel.Bind<IRibItemTemplate>()
                .To<ДверьВентиляционнаяОткрытаяМеталлическая>();

            // Дверь вентиляционная решетчатая
            Kernel.Bind<IRibItemTemplate>()
                .To<ДверьВентиляционнаяРешетчатаяБезМатериала>();

            Kernel.Bind<IRibItemTemplate>()
                .To<ДверьВентиляционнаяРешетчатаяБетонная>();

            Kernel.Bind<IRibItemTemplate>()
                .To<ДверьВентиляционнаяРешетчатаяДеревянная>();

            Kernel.Bind<IRibItemTemplate>()
                .To<ДверьВентиляционнаяРешетчатаяКирпичная>();

            Kernel.Bind<IRibItemTemplate>()
                .To<ДверьВентиляционнаяРешетчатаяМеталлическая>();

            Kernel.Bind<IRibItemTemplate>()
                .To<УстановкаХолодильная>();

            Kernel.Bind<IRibItemTemplate>()
                .To<ВентиляционныйПарус>();

            Kernel.Bind<IRibItemTemplate>()
                .To<ПеремычкаБарьерная>();

            Kernel.Bind<IRibItemTemplate>()
                .To<CrossBridgeCrossing>();

            Kernel.Bind<IRibItemTemplate>()
                .To<ПеремычкаСПроемомБезМатериала>();

            Kernel.Bind<IRibItemTemplate>()
                .To<ПеремычкаСПроемомБетонная>();

            Kernel.Bind<IRibItemTemplate>()
                .To<ПеремычкаСПроемомДеревянная>();

            Kernel.Bind<IRibItemTemplate>()
                .To<ПеремычкаСПроемомКирпичная>();

            Kernel.Bind<IRibItemTemplate>()
                .To<ПеремычкаСПроемомМеталлическая>();

            Kernel.Bind<IRibItemTemplate>()
                .To<TubularCrossing>();

            Kernel.Bind<IRibItemTemplate>()
                .To<MedicalPost>();

            Kernel.Bind<IRibItemTemplate>()
                .To<Pump>();

            Kernel.Bind<IRibItemTemplate>()
                .To<VerticalShaftRectangularMouth>();

            Kernel.Bind<IRibItemTemplate>()
                .To<VerticalShaftRoundMouth>();

            Kernel.Bind<IRibItemTemplate>()
                .To<AboveMineBuild>();

            Kernel.Bind<IRibItemTemplate>()
                .To<ПриводКонвейера>();

            Kernel.Bind<IRibItemTemplate>()
                .To<RibCliff>();

            Kernel.Bind<IRibItemTemplate>()
                .To<ObliqueShaftRectangularMouth>();

            Kernel.Bind<IRibItemTemplate>()
                .To<ObliqueShaftRoundMouth>();

            Kernel.Bind<IRibItemTemplate>()
                .To<Stope>();

            Kernel.Bind<IRibItemTemplate>()
                .To<Heading>();

            Kernel.Bind<IRibItemTemplate>()
                .To<Position>();

            // ToConstant registers the one SectionNumberProps created here, so every resolution
            // returns that same object and any state it holds is shared by all users.
            Kernel.Bind<IVisualObjectPropertiesSection>()
                .ToConstant<SectionNumberProps>(
                    new SectionNumberProps());

            // УстановкаКалориферная below hides itself unless the scene has
            // DisplayHeatersMode.ModeId enabled, and it uses the same id as its creation mode.
            Kernel.Bind<ISceneDisplayMode>()
                .To<DisplayPitheadsMode>();

            Kernel.Bind<ISceneDisplayMode>()
                .To<DisplayHeatersMode>();

            Kernel.Bind<ISceneDisplayMode>()
                .To<DisplayVerticalAirwaysMode>();
        }

        public override string DisplayName
        {
            get
            {
                // Fixed literal, not looked up per language, unlike GroupName.
                return "Дополнительные объекты на выработках "
                    + "(ГОСТ 2.856-75)";
            }
        }

        public override string GroupName
        {
            get
            {
                // Read through IoC.Language on every get, so the group name follows the current
                // language.
                return IoC.Language.Text(CommonUITextModule.ComponentsId);
            }
        }

        public override string IsLicensedStr
        {
            get
            {
                // Returned verbatim. Nothing in this class interprets the string.
                return "EAAAAN8yoHfZABc6+cFbUz300p390O4t95C4FMaEUJBOroGu";
            }
        }

        /// <summary>
        /// Load and Initialize are both base-class overrides that nothing here calls, so the host
        /// decides when each one runs.
        /// </summary>
        public override void Load()
        {
            Kernel.Bind<IUITextModule>().To<SectionNumberPropsText>();
        }
    }
}
