/*
 * Wraps one BlastingTypes value as a selectable item, exposing its integer value as Id and a label
 * in English or Russian chosen by IoC.LanguageIsEnglish.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    public class BlastingTypeVM: ViewModelBase
	{
		public BlastingTypes BlastingType { get; private set; }
		public int Id => (int)BlastingType;
		public BlastingTypeVM(BlastingTypes value)
		{
			BlastingType = value;
		}
		/// <summary>
		/// Recomputed on every read, so it follows the current language setting. An enum value with
		/// no case, or one cast from an undefined integer, gets an empty string.
		/// </summary>
		public string DisplayName
		{
			get
			{
				switch (BlastingType)
				{
					case BlastingTypes.HorizontalStope:
						return IoC.LanguageIsEnglish ? "Horizontal stope" : "Тупиковая выработка в проходке";
					case BlastingTypes.RaiseStope:
						return IoC.LanguageIsEnglish ? "Raise" : "Восстающая выработка";
					case BlastingTypes.ThroughAirway:
						return IoC.LanguageIsEnglish ? "Through airway" : "Дробление негабаритов";
					case BlastingTypes.Camera:
						return IoC.LanguageIsEnglish ? "Room mining" : "Камерная или слоевая система разработки";
					case BlastingTypes.TreatmentRib:
						return IoC.LanguageIsEnglish ? "Treatment plants" : "Очистная выработка";
				}
				return ""; 
			}
		}
	}
}
