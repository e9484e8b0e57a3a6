/*
 * A milestone value with display name, optional date and settable count.
 */
using System;

namespace BRASAREX.WelmeRen.Common
{
    public interface IMilestone
    {
        string Value { get; }

        string DisplayName { get; }

        DateTime? DateTime { get; }

        int Count { get; set; }
    }
}
