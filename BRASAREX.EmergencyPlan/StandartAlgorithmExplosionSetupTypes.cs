/*
 * Choices for how an explosion is set up in the standard algorithm, each holding a fixed pair of
 * Russian and English names, with Name picking one by the current interface language.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Annotations;

namespace BRASAREX.EmergencyPlan
{
	public abstract class StandartAlgorithmExplosionSetupTypeBase
	{
		private readonly string _rusName;
		private readonly string _engName;

		/// <summary>
		/// Evaluated on every read, so the shown name follows a language switch.
		/// </summary>
		public string Name => IoC.LanguageIsEnglish ? _engName : _rusName;

		protected StandartAlgorithmExplosionSetupTypeBase([NotNull] string rusName, [NotNull] string engName)
		{
			// The null checks enforce at run time what the NotNull annotations only declare.
			_rusName = rusName ?? throw new System.ArgumentNullException(nameof(rusName));
			_engName = engName ?? throw new System.ArgumentNullException(nameof(engName));
		}
	}

	public sealed class StandartAlgorithmExplosionEnergySetupType : StandartAlgorithmExplosionSetupTypeBase
	{
		/// <summary>
		/// Subclasses differ only in their fixed name pair and add no behaviour.
		/// </summary>
		public StandartAlgorithmExplosionEnergySetupType() : base("Вручную", "By hand") { }
	}

	public sealed class StandartAlgorithmExplosionMatterSetupType : StandartAlgorithmExplosionSetupTypeBase
	{
		public StandartAlgorithmExplosionMatterSetupType() : base("По массе вещества", "Matter mass") { }
	}

	public sealed class StandartAlgorithmExplosionGasSetupType : StandartAlgorithmExplosionSetupTypeBase
	{
		public StandartAlgorithmExplosionGasSetupType() : base("По газу", "Gas") { }
	}
}
