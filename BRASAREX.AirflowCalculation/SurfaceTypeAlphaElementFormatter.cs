/*
 * Turns an XML-serialized surface type into its Alpha value, rounded to four decimals and
 * converted for display by the rib friction factor unit, followed by that unit's label. Null,
 * empty or unreadable input gives an empty string.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.AirflowCalculation
{
    public class SurfaceTypeAlphaElementFormatter : IDictionaryElementValueFormatter
    {
        public string Format(string elementValue)
        {
            if (string.IsNullOrEmpty(elementValue))
                return "";

            //десериализовать тип поверхности из строки
            SurfaceType type = new SurfaceType();
            if (!XmlHelper.TryToReadFromString(type, elementValue))
                return "";

            return $"{IoC.UnitDisplayValueStr(RibFrictionFactorQuantity.IdValue, Math.Round(type.Alpha, 4))} {IoC.UnitStr(RibFrictionFactorQuantity.IdValue)}";
        }
    }
}
