using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	class RibVolumeQuantity : IPhysicalQuantity
	{
		static public readonly Guid IdValue = new Guid("6F0E2B1C-8A7D-4C39-9E52-3B1D7A60C4F8");
		public Guid Id => IdValue;

		public string DisplayName => IoC.LanguageIsEnglish ? "Airway volume" : "Объём выработки";
	}
}
