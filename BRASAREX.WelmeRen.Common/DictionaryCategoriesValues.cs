/*
 * Pairs one category value's text with its Guid; it has no JSON attributes.
 */
namespace BRASAREX.WelmeRen.Common
{
    using Newtonsoft.Json;
    using System;

    public class DictionaryCategoriesValues
    {
        public Guid GuidValue { get; set; }

        public string Value { get; set; }
    }
}
