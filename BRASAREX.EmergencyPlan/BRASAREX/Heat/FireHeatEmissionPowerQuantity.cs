/*
 * Declares the fire heat emission power physical quantity under a fixed GUID, with a display name
 * that follows the current UI language.
 */
using System;
using BRASAREX.WelmeRen.Common;

// ReSharper disable once CheckNamespace
namespace BRASAREX.Heat
{
    public class FireHeatEmissionPowerQuantity : BRASAREX.WelmeRen.Common.IPhysicalQuantity
    {
        public static readonly Guid IdValue = new Guid("61e38944-5c8b-453f-aec4-7b2c0793366e");
        public Guid Id => IdValue;

        public string DisplayName => BRASAREX.WelmeRen.Common.IoC.LanguageIsEnglish ? "Heat fire power" : "Мощность тепловыделения пожара";
    }
}
