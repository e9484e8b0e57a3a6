/*
 * Formats an XML-serialized surface type as a one-line summary. It shows the Alpha coefficient
 * rounded to four decimals, then source and application area when those are present. Null, empty
 * or unreadable input gives an empty string.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.AirflowCalculation
{
    public class SurfaceTypeElementFormatter : IDictionaryElementValueFormatter
    {
        public string Format(string elementValue)
        {
            if (string.IsNullOrEmpty(elementValue))
                return "";

            //десериализовать тип поверхности из строки
            SurfaceType type = new SurfaceType();
            if (!XmlHelper.TryToReadFromString(type, elementValue))
                return "";

            //сформировать наименование и добавить значения метаданных
            string result = string.Format("K = {0}", Math.Round(type.Alpha, 4));
            if (!string.IsNullOrEmpty(type.Source))
                result += "  Src = " + type.Source;
            if (!string.IsNullOrEmpty(type.ApplicationArea))
                result += "  App = " + type.ApplicationArea;
            return result;
        }
    }
}
