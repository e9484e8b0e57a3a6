/*
 * Turns a stored cross-section dictionary value, which is an XML string, into a one-line summary
 * for the dictionary list. The summary gives the perimeter-to-root-area ratio and then, when
 * known, the allowed area bounds in display units. Input that is empty or fails to parse yields an
 * empty string instead of an exception.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    // Реализация класса, форматирование элементов словаря типов сечений
    internal class CrossSectionElementFormatter : IDictionaryElementValueFormatter
    {
        // Получение для данного элемента словаря его строкового представления
        public string Format(string elementValue)
        {
            if (string.IsNullOrEmpty(elementValue))
                return "";
            
            CrossSectionType crossSectionType = new CrossSectionType();
            // A failed read leaves the new object unused and returns an empty string, just as
            // empty input does.
            if (!XmlHelper.TryToReadFromString(crossSectionType, elementValue))
                return "";
            
            // Rounded to two decimals, so a ratio of 4.1666 shows as "P/√S = 4.17".
            string str = string.Format("P/√S = {0}", Math.Round(crossSectionType.PerimeterToAreaRatio, 2));
            if (crossSectionType.MinCrossArea != null && crossSectionType.MaxCrossArea != null &&
                crossSectionType.MinCrossArea != crossSectionType.MaxCrossArea)
            {
                // Both bounds set and different gives a range such as "S = 8-12", with each bound
                // converted to the display unit.
                str += string.Format("  S = {0}-{1}",
                    IoC.UnitDisplayValueStr(RibCrossAreaQuantity.IdValue, crossSectionType.MinCrossArea, true, false),
                    IoC.UnitDisplayValueStr(RibCrossAreaQuantity.IdValue, crossSectionType.MaxCrossArea, true, false));
            }
            else if (crossSectionType.MinCrossArea != null && crossSectionType.MaxCrossArea != null)
            {
                // Equal bounds collapse to a single value.
                str += string.Format("  S = {0}",
                    IoC.UnitDisplayValueStr(RibCrossAreaQuantity.IdValue, crossSectionType.MinCrossArea, true, false));
            }
            else if (crossSectionType.MinCrossArea != null)
            {
                // An unknown upper bound shows as "?", and the next branch does the same for an
                // unknown lower bound. With neither bound set, nothing is appended.
                str += string.Format("  S = {0}-?",
                    IoC.UnitDisplayValueStr(RibCrossAreaQuantity.IdValue, crossSectionType.MinCrossArea, true, false));
            }
            else if (crossSectionType.MaxCrossArea != null)
            {
                str += string.Format("  S = ?-{0}",
                    IoC.UnitDisplayValueStr(RibCrossAreaQuantity.IdValue, crossSectionType.MaxCrossArea, true, false));
            }

            return str;
        }
    }
}
