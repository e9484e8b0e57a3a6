/*
 * Wraps one CrossSectionTypes value for a selection list, with Id as its integer value and a
 * language-dependent label; unlike BlastingTypeVM, it does not derive from ViewModelBase.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	internal class CrossSectionTypeVM
    {
		public CrossSectionTypes CrossSectionType { get; private set; }
		public int Id=> (int)CrossSectionType;
		public CrossSectionTypeVM(CrossSectionTypes value)
        {
			CrossSectionType = value;
        }
		/// <summary>
		/// Reads IoC.LanguageIsEnglish on each access, and any value outside the four cases returns
		/// an empty string.
		/// </summary>
		public string DisplayName
		{
			get
			{
				switch (CrossSectionType)
				{
					case CrossSectionTypes.Arch:
						return IoC.LanguageIsEnglish ? "Arched" : "Арочное";
					case CrossSectionTypes.Square:
						return IoC.LanguageIsEnglish ? "Square" : "Квадратное";
					case CrossSectionTypes.Rectangle:
						return IoC.LanguageIsEnglish ? "Rectangular" : "Прямоугольное";
					case CrossSectionTypes.Circle:
						return IoC.LanguageIsEnglish ? "Round" : "Круглое";
				}
				return "";
			}
		}
    }
}
