/*
 * Identifies the duct airway resistance quantity by a fixed Id, which the duct kilomurg unit
 * returns as its QuantityId.
 */
using System;

namespace BRASAREX.WelmeRen.Common
{
    public class DuctAirResistanceQuantity : IPhysicalQuantity
    {
        public static readonly Guid IdValue = new Guid("1ef0ecd6-8017-441a-9a63-08a4c3ed32a2");

        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Duct airway resistance" : "Аэродинамическое сопротивление трубопровода";
    }
}
