using BRASAREX.AirRequirements;
using BRASAREX.WelmeRen.Common;
using Xunit;

namespace BRASAREX.Tests.AirRequirements
{
    /// <summary>
    /// The air options' "consider the section-type rules" flag is saved with the model and read back
    /// when the model opens.
    /// </summary>
    [Collection("IoC")]
    public class AirOptionsSettingsTests
    {
        [Fact]
        public void SectionTypeRuleFlagGoesWithTheModel()
        {
            IoC.SkipAssemblyLoading = true;
            var handler = new HierarchySiteRuleActivityHandler();
            try
            {
                IoC.EnableHierarchySitesRule = false;
                var saved = handler.SettingValue();

                IoC.EnableHierarchySitesRule = true;
                handler.LoadSetting(saved);
                Assert.False(IoC.EnableHierarchySitesRule);

                // A value no file writes keeps the current flag.
                handler.LoadSetting("1");
                Assert.False(IoC.EnableHierarchySitesRule);
            }
            finally
            {
                IoC.EnableHierarchySitesRule = true;
            }
        }
    }
}
