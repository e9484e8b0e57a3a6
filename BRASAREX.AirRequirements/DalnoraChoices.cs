/*
 * Gives each option of the Dalnora method's selection lists its own class: an abstract base per
 * list and a sealed class per option. The display name is chosen by language once, in the
 * constructor, and ToString returns it, so a list of these objects shows localized text. The
 * irregularity and trunk options also carry a fixed coefficient. Because an option is identified
 * by its class, code can tell options apart by type rather than by name.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Выбор из списка (методика Дальнора): каждый вариант - свой класс, название по языку при создании.
    /// </summary>
    public abstract class DalnoraChoice
    {
        /// <summary>
        /// The name is fixed at construction; switching the language later does not rename an
        /// existing option.
        /// </summary>
        protected DalnoraChoice(string name)
        {
            Name = name;
        }

        public string Name { get; }

        /// <summary>
        /// Controls that show objects through ToString display this name.
        /// </summary>
        public override string ToString() => Name;

        /// <summary>
        /// Reads IoC.Language.IsEnglish at the moment an option is created.
        /// </summary>
        protected static string Text(string english, string russian) => IoC.Language.IsEnglish ? english : russian;
    }

    /// <summary>
    /// Схема проветривания
    /// </summary>
    public abstract class VentilationCircuit : DalnoraChoice { protected VentilationCircuit(string name) : base(name) { } }
    /// <summary>
    /// Each option has a parameterless constructor, so it can be created without arguments.
    /// </summary>
    public sealed class CentralVentilationCircuit : VentilationCircuit { public CentralVentilationCircuit() : base(Text("Central", "Центральная")) { } }
    public sealed class FlankVentilationCircuit : VentilationCircuit { public FlankVentilationCircuit() : base(Text("Flank", "Фланговая")) { } }

    /// <summary>
    /// Способ подготовки
    /// </summary>
    public abstract class MethodOfPreparation : DalnoraChoice { protected MethodOfPreparation(string name) : base(name) { } }
    /// <summary>
    /// The class name says Field, but the displayed English text is Panel.
    /// </summary>
    public sealed class FieldMethodOfPreparation : MethodOfPreparation { public FieldMethodOfPreparation() : base(Text("Panel", "Панельный")) { } }
    public sealed class StratumMethodOfPreparation : MethodOfPreparation { public StratumMethodOfPreparation() : base(Text("Stratum", "Пластовый")) { } }

    /// <summary>
    /// Порядок отработки
    /// </summary>
    public abstract class ProcessingOrder : DalnoraChoice { protected ProcessingOrder(string name) : base(name) { } }
    /// <summary>
    /// Straight and Reverse are shown as Advance and Retreat in English.
    /// </summary>
    public sealed class StraightProcessingOrder : ProcessingOrder { public StraightProcessingOrder() : base(Text("Advance", "Прямой")) { } }
    public sealed class ReverseProcessingOrder : ProcessingOrder { public ReverseProcessingOrder() : base(Text("Retreat", "Обратный")) { } }

    /// <summary>
    /// Способ задания рециркуляции
    /// </summary>
    public abstract class RecirculationType : DalnoraChoice { protected RecirculationType(string name) : base(name) { } }
    public sealed class AbsoluteValueRecirculationType : RecirculationType { public AbsoluteValueRecirculationType() : base(Text("Absolute value", "Абсолютное значение")) { } }
    public sealed class CoefficientRecirculationType : RecirculationType { public CoefficientRecirculationType() : base(Text("Coefficient", "Коэффициент")) { } }

    /// <summary>
    /// Коэффициент неравномерности для вентиляторной установки главного проветривания
    /// </summary>
    public abstract class CoefficientIrregularity : DalnoraChoice
    {
        /// <summary>
        /// The coefficient is set once and cannot change afterwards.
        /// </summary>
        protected CoefficientIrregularity(string name, double coefficient) : base(name) { Coefficient = coefficient; }

        public double Coefficient { get; }
    }
    /// <summary>
    /// More automation gives a smaller factor: 1.1 without automatic control, 1.05 with it, and 1.0
    /// when air distribution is also controlled.
    /// </summary>
    public sealed class WithoutAutomaticControlCoefficientIrregularity : CoefficientIrregularity { public WithoutAutomaticControlCoefficientIrregularity() : base(Text("Without automatic control", "Без автоматического контроля"), 1.1) { } }
    public sealed class AutomaticControlCoefficientIrregularity : CoefficientIrregularity { public AutomaticControlCoefficientIrregularity() : base(Text("Automatic control", "С автоматическим контролем"), 1.05) { } }
    public sealed class AutomaticControlAndAirDistributionCoefficientIrregularity : CoefficientIrregularity { public AutomaticControlAndAirDistributionCoefficientIrregularity() : base(Text("Automatic control and air distribution", "С автоматическим контролем и управлением воздухораспределением"), 1.0) { } }

    /// <summary>
    /// Тип ствола (коэффициент утечек вентиляторной установки главного проветривания)
    /// </summary>
    public abstract class TrunkType : DalnoraChoice
    {
        protected TrunkType(string name, double coefficient) : base(name) { Coefficient = coefficient; }

        public double Coefficient { get; }
    }
    /// <summary>
    /// A cage shaft used for hoisting gets 1.2 and one not used for hoisting gets 1.1. Both skip
    /// options share 1.3, so the coefficient alone does not tell them apart.
    /// </summary>
    public sealed class CageUsedForLiftingTrunkType : TrunkType { public CageUsedForLiftingTrunkType() : base(Text("Cage shaft used for hoisting", "Клетевой ствол, используемый для подъема"), 1.2) { } }
    public sealed class CageNotUsedForLiftingTrunkType : TrunkType { public CageNotUsedForLiftingTrunkType() : base(Text("Cage shaft not used for hoisting", "Клетевой ствол, не используемый для подъема"), 1.1) { } }
    public sealed class SkipoСageTrunkType : TrunkType { public SkipoСageTrunkType() : base(Text("Skip-cage shaft", "Скипо-клетевой ствол"), 1.3) { } }
    public sealed class SkipWithoutCageLiftTrunkType : TrunkType { public SkipWithoutCageLiftTrunkType() : base(Text("Skip shaft without cage hoist", "Скиповой ствол без клетевого подъема"), 1.3) { } }

    /// <summary>
    /// Пласт (газоносность и коэффициент неравномерности берутся по пласту или по замерам)
    /// </summary>
    public abstract class CH4Layer : DalnoraChoice { protected CH4Layer(string name) : base(name) { } }
    /// <summary>
    /// The only layer option with a localized name.
    /// </summary>
    public sealed class ByMeasurementsCH4Layer : CH4Layer { public ByMeasurementsCH4Layer() : base(Text("By measurements", "По замерам")) { } }
    /// <summary>
    /// Layer names are passed to the base as they are, without Text, so they read the same in both
    /// languages.
    /// </summary>
    public sealed class ABCH4Layer : CH4Layer { public ABCH4Layer() : base("АБ") { } }
    public sealed class BcCH4Layer : CH4Layer { public BcCH4Layer() : base("Вс") { } }
    public sealed class BkCH4Layer : CH4Layer { public BkCH4Layer() : base("Бк") { } }
    public sealed class BVCH4Layer : CH4Layer { public BVCH4Layer() : base("БВ") { } }
    public sealed class KR1CH4Layer : CH4Layer { public KR1CH4Layer() : base("Кр-I") { } }
    public sealed class KR2CH4Layer : CH4Layer { public KR2CH4Layer() : base("Кр-II") { } }
    public sealed class KR3CH4Layer : CH4Layer { public KR3CH4Layer() : base("Кр-III") { } }

    /// <summary>
    /// Способ определения дебита метана
    /// </summary>
    public abstract class CH4Debit : DalnoraChoice { protected CH4Debit(string name) : base(name) { } }
    /// <summary>
    /// The three ways of determining methane debit carry only a name.
    /// </summary>
    public sealed class AccordingToProjectDataCh4Debit : CH4Debit { public AccordingToProjectDataCh4Debit() : base(Text("According to project data", "По проектным данным")) { } }
    public sealed class AccordingToTheResultsOfGasAirShootingCh4Debit : CH4Debit { public AccordingToTheResultsOfGasAirShootingCh4Debit() : base(Text("According to gas-air survey", "По результатам газовоздушной съемки")) { } }
    public sealed class WhenDrillingAndBlastingCh4Debit : CH4Debit { public WhenDrillingAndBlastingCh4Debit() : base(Text("Drilling and blasting", "При буровзрывных работах")) { } }

    /// <summary>
    /// Тип руды при взрывных работах
    /// </summary>
    public abstract class BlastingDalnoraOreType : DalnoraChoice { protected BlastingDalnoraOreType(string name) : base(name) { } }
    /// <summary>
    /// The ore type options carry only a name.
    /// </summary>
    public sealed class CarnalliteBlastingDalnoraOreType : BlastingDalnoraOreType { public CarnalliteBlastingDalnoraOreType() : base(Text("Carnallite ore", "Карналлитовая руда")) { } }
    public sealed class GalliteBlastingDalnoraOreType : BlastingDalnoraOreType { public GalliteBlastingDalnoraOreType() : base(Text("Gallite ore", "Галлитовая руда")) { } }
    public sealed class SylviniteBlastingDalnoraOreType : BlastingDalnoraOreType { public SylviniteBlastingDalnoraOreType() : base(Text("Sylvinite ore", "Сильвинитовая руда")) { } }

    /// <summary>
    /// Тип выработки при взрывных работах
    /// </summary>
    public abstract class BlastingDalnoraRibType : DalnoraChoice { protected BlastingDalnoraRibType(string name) : base(name) { } }
    /// <summary>
    /// Through and dead-end airways for blasting; no coefficient is attached.
    /// </summary>
    public sealed class ThroughBlastingDalnoraRibType : BlastingDalnoraRibType { public ThroughBlastingDalnoraRibType() : base(Text("Through airway", "Сквозная выработка")) { } }
    public sealed class DeadEndBlastingDalnoraRibType : BlastingDalnoraRibType { public DeadEndBlastingDalnoraRibType() : base(Text("Dead-end airway", "Тупиковая выработка")) { } }
}

namespace BRASAREX.AirRequirements.VolumeWeight
{
    /// <summary>
    /// Объемный вес руды для расчета метановыделения
    /// </summary>
    public abstract class CH4VolumeWeight : DalnoraChoice { protected CH4VolumeWeight(string name) : base(name) { } }
    /// <summary>
    /// The only option of the volume weight list, whose abstract base lives in its own VolumeWeight
    /// namespace.
    /// </summary>
    public sealed class ActualVolumeWeight : CH4VolumeWeight { public ActualVolumeWeight() : base(Text("Actual", "Фактический")) { } }
}
