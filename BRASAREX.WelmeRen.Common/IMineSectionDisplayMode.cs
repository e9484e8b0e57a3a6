/*
 * Describes a mine section display mode: id, exclusive token, names, description and category.
 */
using System;

namespace BRASAREX.WelmeRen.Common
{
    public interface IMineSectionDisplayMode
    {
        Guid Id { get; }

        Guid ExclusiveTokenId { get; }

        string DisplayName { get; }

        string Description { get; }

        string CategoryName { get; }
    }
}
