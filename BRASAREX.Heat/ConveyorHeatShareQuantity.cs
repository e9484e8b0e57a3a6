/*
 * Identifies the conveyor heat-emission share quantity by a fixed Guid that
 * ConveyorHeatSharePercentUnit returns as its QuantityId; the display name is chosen by the UI
 * language each time it is read.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    // Доля в тепловыделении конвейера
    internal class ConveyorHeatShareQuantity : IPhysicalQuantity
    {
        // Константы 
        
        public static readonly Guid IdValue = new Guid("{E7B57C39-D730-4281-9374-D244889F5DF5}");
        
        
        // IPhysicalQuantity implementation
        
        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Share in conveyor's heat emission" : "Доля в тепловыделении конвейера";
    }
}
