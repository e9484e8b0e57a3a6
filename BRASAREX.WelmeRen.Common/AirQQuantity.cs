/*
 * Identifies the air quantity (airflow) by a fixed Id, which each flow unit returns as its
 * QuantityId.
 */
using System;

namespace BRASAREX.WelmeRen.Common
{
    public class AirQQuantity : IPhysicalQuantity
    {
        public static readonly Guid IdValue = new Guid("e963ec64-ba53-47ce-ad67-879388c7e487");

        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Air quantity" : "Расход воздуха";
    }
}
