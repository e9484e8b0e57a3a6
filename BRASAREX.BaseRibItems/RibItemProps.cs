/*
 * Extension methods that store in a custom field whether a rib item is directed along Q.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.BaseRibItems
{
    internal static class RibItemProps
    {
        public const string DirectedAlongQField = "DirectedAlongQ";

        public static bool DirectedAlongQ(this IRibItem arrow)
        {
            if (arrow == null) throw new ArgumentNullException("arrow");
            // Only text exactly equal to bool.TrueString reads as true; any other stored value
            // reads as false.
            return arrow.CustomFields[DirectedAlongQField] == bool.TrueString;
        }

        public static void SetDirectedAlongQ(this IRibItem arrow, bool directedAlongQ)
        {
            if (arrow == null) throw new ArgumentNullException("arrow");
            arrow.CustomFields[DirectedAlongQField] = directedAlongQ ? bool.TrueString : bool.FalseString;
        }
    }
}
