/*
 * Defines the coal dust concentration quantity that both coal dust units point to through
 * QuantityId, giving its id and a display name chosen by the current UI language.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.EmergencyPlan
{
    internal class CoalDustConcentrationQuantity : IPhysicalQuantity
    {
        public static readonly Guid IdValue = new Guid("73c38d13-adef-45c3-b794-8479e3266286");

        public Guid Id
        {
            get
            {
                return IdValue;
            }
        }

        public string DisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Volatile matter release" : "Выход летучих веществ";
            }
        }
    }
}
