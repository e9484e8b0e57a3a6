using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;
using Ninject;

// The Office-file tests save and open packages at once when test collections run in parallel,
// and then now and then read a package whose content types list "rels" twice; one at a time they don't.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace BRASAREX.Tests
{
    /// <summary>
    /// The user's settings store (the shell binds one): values set, then saved. Bound once into
    /// IoC.Default, where the options classes of the parts look it up.
    /// </summary>
    internal class TestOptions : IOptions
    {
        public static readonly TestOptions Default = Bind();

        private readonly Dictionary<string, string> _pending = new Dictionary<string, string>();

        public readonly Dictionary<string, string> Saved = new Dictionary<string, string>();

        private static TestOptions Bind()
        {
            IoC.SkipAssemblyLoading = true;
            var options = new TestOptions();
            IoC.Default.Bind<IOptions>().ToConstant(options);
            return options;
        }

        public string LoadOption(string optionName) =>
            _pending.TryGetValue(optionName, out var value) || Saved.TryGetValue(optionName, out value) ? value : null;

        public void SetOption(string optionName, string optionValue) => _pending[optionName] = optionValue;

        public void Save()
        {
            foreach (var pair in _pending)
                Saved[pair.Key] = pair.Value;
            _pending.Clear();
        }

        public void Reset()
        {
            _pending.Clear();
            Saved.Clear();
        }
    }
}
