/*
 * Identifies the airflow deviation quantity by a fixed Id, which the percent deviation unit
 * returns as its QuantityId.
 */
using System;

namespace BRASAREX.WelmeRen.Common
{
    public class AirQDeviationQuantity : IPhysicalQuantity
    {
        public static readonly Guid IdValue = new Guid("b39fdc35-ced7-4cd8-8aca-73127cf14577");

        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Airflow deviation" : "Отклонение расхода в выработке";
    }
}
