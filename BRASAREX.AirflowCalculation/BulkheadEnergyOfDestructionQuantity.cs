/*
 * Identifies the bulkhead destruction-energy quantity by a fixed GUID, which unit classes such as
 * the megapascal unit return as their QuantityId; its name follows the current language.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    public sealed class BulkheadEnergyOfDestructionQuantity : IPhysicalQuantity
    {
        public static readonly Guid IdValue = new Guid("bb9d9dde-a4f2-4594-80e9-7574fa3e910f");

        public Guid Id
        {
            get { return IdValue; }
        }

        public string DisplayName => IoC.LanguageIsEnglish ? "Energy of destruction bulkhead" : "Энергия разрушения перемычки";
    }
}
