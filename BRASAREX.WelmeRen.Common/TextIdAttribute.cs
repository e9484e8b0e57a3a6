/*
 * Attribute holding a Guid parsed from its string argument; malformed text throws FormatException.
 */
using System;

namespace BRASAREX.WelmeRen.Common
{
    public class TextIdAttribute : Attribute
    {
        public TextIdAttribute(string textId)
        {
            TextId = new Guid(textId);
        }
        public Guid TextId { get; private set; }
    }
}
