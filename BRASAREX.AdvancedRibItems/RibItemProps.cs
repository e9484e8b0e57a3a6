/*
 * Extension methods that read and write a rib item's section number, which is kept as a string in
 * CustomFields under the "SectionNumber" key.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems {
    static class RibItemProps {
        public const string MineSectionNumberProp = "SectionNumber";

        public static string SectionNumber(this IRibItem ribItem) {
            if (ribItem == null) throw new ArgumentNullException("ribItem");
            // A null stored value reads as "1". An empty string stays empty.
            return ribItem.CustomFields[MineSectionNumberProp] ?? "1";
        }

        public static void SetSectionNumber(this IRibItem ribItem, string number) {
            if (ribItem == null) throw new ArgumentNullException("ribItem");
            // Null becomes empty and the value is trimmed, then cut to at most three characters.
            // For example, "  1234 " becomes "1234" and then "123".
            number = number ?? "";
            number = number.Trim();
            if (number.Length > 3) number = number.Substring(0, 3);
            ribItem.CustomFields[MineSectionNumberProp] = number;
        }
    }
}
