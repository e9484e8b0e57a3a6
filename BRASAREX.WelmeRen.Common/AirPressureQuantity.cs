/*
 * Identifies the air pressure quantity by a fixed Id, which every air pressure unit here returns
 * as its QuantityId.
 */
using System;

namespace BRASAREX.WelmeRen.Common
{
    public class AirPressureQuantity : IPhysicalQuantity
    {
        public static readonly Guid IdValue = new Guid("21eccc23-cb62-44c8-a3e7-82c7e60652ba");

        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Air pressure" : "Давление воздуха";
    }
}
