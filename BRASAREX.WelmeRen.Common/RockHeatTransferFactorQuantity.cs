/*
 * Identifies the heat transfer factor quantity. Its watt, kilocalorie and Btu units refer to it
 * through IdValue as their QuantityId, and DisplayName follows the language setting on each read.
 */
using System;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Коэффициент теплоотдачи у стенок выработки
    /// </summary>
    public class RockHeatTransferFactorQuantity : IPhysicalQuantity
    {
        public readonly static Guid IdValue = new Guid("8d05fa95-c577-4cf2-b0fa-08001d58330c");

        public Guid Id => IdValue;
        
        public string DisplayName => IoC.LanguageIsEnglish ? "Heat transfer factor" : "Коэффициент теплоотдачи у стенок выработки";
    }
}
