/*
 * Implements IRibItemDisplayNameService over an in-memory dictionary of disabled flags keyed by
 * rib item code. It binds one instance as a constant into IoC.Default the first time Default is
 * read. Display names are always null, and the members that set names or return template settings
 * throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX.Tests
{
    /// <summary>
    /// The user's rib item template settings: which templates are switched on or off. Bound once
    /// into IoC.Default, where templates look them up.
    /// </summary>
    internal class TemplateSettings : IRibItemDisplayNameService
    {
        /// <summary>
        /// The static initialiser runs Bind once, so every test that touches Default shares this
        /// instance and its single binding.
        /// </summary>
        public static readonly TemplateSettings Default = Bind();

        private readonly Dictionary<int, bool> _disabled = new Dictionary<int, bool>();

        private static TemplateSettings Bind()
        {
            IoC.SkipAssemblyLoading = true;
            var settings = new TemplateSettings();
            IoC.Default.Bind<IRibItemDisplayNameService>().ToConstant(settings);
            return settings;
        }

        public string DisplayName(int ribItemCode) => null;

        public bool IsExistsDisabled(int ribItemCode) => _disabled.ContainsKey(ribItemCode);

        /// <summary>
        /// Indexes the dictionary directly, so a code that was never set throws
        /// KeyNotFoundException; IsExistsDisabled tells whether a flag exists.
        /// </summary>
        public bool IsDisabled(int ribItemCode) => _disabled[ribItemCode];

        public void SetRibItemIsDisabled(int ribItemCode, bool isDisabled) => _disabled[ribItemCode] = isDisabled;

        /// <summary>
        /// Forgets every flag, after which IsExistsDisabled is false for all codes.
        /// </summary>
        public void ResetRibItems() => _disabled.Clear();

        public void SetRibItemDisplayName(int ribItemCode, string ribItemDisplayName) => throw new NotSupportedException();

        public Dictionary<int, RibItemTemplateSettings> GetRibItemTemplateSettings() => throw new NotSupportedException();

        public void SetRibItemSettings(int ribItemCode, string name, bool isDisabled) => throw new NotSupportedException();
    }
}
