/*
 * Extension methods that keep an item's orientation in its CustomFields under the "Orientation"
 * key, stored as the enum's integer value written with the invariant culture. A null or empty
 * field value reads back as Orientations.Horizontal.
 */
using System;
using System.Globalization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.OptionalRibItems
{
    internal static class RibItemProps
    {
        public const string OrientationField = "Orientation";

        public static Orientations Orientation(this IRibItem item)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            var res = Orientations.Horizontal;
            var rawRes = item.CustomFields[OrientationField];
            if (!string.IsNullOrEmpty(rawRes))
            {
                // int.Parse throws on text that is not an integer, and any integer that does parse
                // is cast to the enum even if no member has that value.
                res = (Orientations)int.Parse(rawRes, CultureInfo.InvariantCulture);
            }

            return res;
        }

        public static void SetOrientation(this IRibItem item, Orientations orientation)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            // Written with the invariant culture so that Orientation parses it back the same way
            // under any current culture.
            item.CustomFields[OrientationField] = ((int)orientation).ToString(CultureInfo.InvariantCulture);
        }
    }
}
