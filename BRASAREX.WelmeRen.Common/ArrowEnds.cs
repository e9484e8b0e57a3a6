/*
 * Flags enum for arrow ends; Both is Start | End, value 3.
 */
using System;

namespace BRASAREX.WelmeRen.Common
{
    [Flags]
    public enum ArrowEnds
    {
        None = 0x0,
        Start = 0x1,
        End = 0x2,
        Both = Start | End,
    }
}
