using System;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Объём выработки (внутреннее значение в м3)
    /// </summary>
    public class RibVolumeQuantity : IPhysicalQuantity
    {
        public static readonly Guid IdValue = new Guid("6F0E2B1C-8A7D-4C39-9E52-3B1D7A60C4F8");

        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Airway volume" : "Объём выработки";
    }
}
