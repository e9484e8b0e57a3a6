/*
 * Holds four on/off flags that choose which result types are copied from a heat model into the
 * scheme. All four start as true. One shared instance is exposed through Default, and the four
 * settings handlers read it and write to it, so every consumer sees the same values.
 */
namespace BRASAREX.Heat
{
	internal class SavingResultsToModelOptions
	{
		#region Members

		public const bool DefaultSavingNodeAirT = true;

		public const bool DefaultSavingRibFrostbiteIndex = true;

		public const bool DefaultSavingRibQ = true;

		public const bool DefaultSavingNodeGasConcentration = true;

		/// <summary>
		/// Backing field for Default, created lazily.
		/// </summary>
		private static SavingResultsToModelOptions _default;
		#endregion

		#region Constructors and destructors

		/// <summary>
		/// Every flag starts from its Default constant, so a fresh instance saves all four result
		/// types.
		/// </summary>
		public SavingResultsToModelOptions()
		{
			SavingNodeAirT = DefaultSavingNodeAirT;
			SavingRibFrostbiteIndex = DefaultSavingRibFrostbiteIndex;
			SavingRibQ = DefaultSavingRibQ;
			SavingNodeGasConcentration = DefaultSavingNodeGasConcentration;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Lazily created shared instance that the settings handlers and callers all use.
		/// </summary>
		public static SavingResultsToModelOptions Default => _default ?? (_default = new SavingResultsToModelOptions());

		public bool SavingNodeAirT { get; set; }

		public bool SavingRibFrostbiteIndex { get; set; }

		public bool SavingRibQ { get; set; }

		public bool SavingNodeGasConcentration { get; set; }
		#endregion
	}
}
