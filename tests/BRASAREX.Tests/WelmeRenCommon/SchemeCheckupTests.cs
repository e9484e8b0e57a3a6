/*
 * Tests SchemeBuildingRule and CheckupCategory with a rule whose check returns a preset
 * Verifications and counts its calls. A pending rule's VerifyAsync returns null without calling
 * the check. A rule's FollowingRules are the ICheckupRule bindings in IoC.Default whose
 * ParentRuleType names its class. A category lists only rules with findings, and when a listed
 * rule is deferred it passes that rule's view model on through OnPendingRuleChanged.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.SchemeCheckup;
using BRASAREX.WelmeRen.Common;
using Ninject;
using Xunit;

namespace BRASAREX.Tests.WelmeRenCommon
{
    /// <summary>
    /// The scheme checkup: rules report what they find, a deferred (pending) rule is not checked,
    /// and a rule follows up the rule it names as its parent.
    /// </summary>
    [Collection("IoC")]
    public class SchemeCheckupTests
    {
        private class ParentRule : SchemeBuildingRule
        {
            /// <summary>
            /// Returned as is by the check; a rule left with null Findings counts as passed and is
            /// not listed.
            /// </summary>
            public Verifications Findings;
            public int CheckCount;

            public ParentRule(string parentRuleType = null)
            {
                ParentRuleType = parentRuleType;
            }

            public override void SetupPendingErrorName()
            {
            }

            protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = default)
            {
                CheckCount++;
                return Task.FromResult(Findings);
            }
        }

        private class ChildRule : ParentRule
        {
            /// <summary>
            /// Names the parent by its class name, the string FollowingRules is matched on.
            /// </summary>
            public ChildRule() : base(nameof(ParentRule))
            {
            }
        }

        private class Category : CheckupCategory<ICheckupRule>
        {
            /// <summary>
            /// Starts with no rules; rules are added and checked through AddAndCheckRuleAsync.
            /// </summary>
            public Category() : base(new ICheckupRule[0], "Test")
            {
            }
        }

        private static Verifications OneFinding() =>
            new Verifications(new[] { new VerificationItem("Rib 1", null, Guid.NewGuid()) });

        public SchemeCheckupTests()
        {
            IoC.SkipAssemblyLoading = true;
        }

        [Fact]
        public async Task RuleReportsFindingsUnlessPending()
        {
            var rule = new ParentRule { Findings = OneFinding() };
            rule.Initialize();
            Assert.Single((await rule.VerifyAsync()).Items);
            Assert.True(await rule.VerificationCompleteAsync());

            rule.Initialize();
            rule.IsPending = true;
            Assert.Null(await rule.VerifyAsync());
            // CheckCount stays 1 because the pending run never reached VerifyInternalAsync, and
            // VerificationCompleteAsync then reports false.
            Assert.Equal(1, rule.CheckCount);
            Assert.False(await rule.VerificationCompleteAsync());
        }

        [Fact]
        public void RuleFollowsUpTheRulesNamingItAsParent()
        {
            var child = new ChildRule();
            // Both rules go into the shared kernel before the parent is initialised. Only the
            // child, whose ParentRuleType is "ParentRule", is followed up, because the other rule
            // names a different type.
            IoC.Default.Bind<ICheckupRule>().ToConstant(child);
            IoC.Default.Bind<ICheckupRule>().ToConstant(new ParentRule("OtherRule"));

            var parent = new ParentRule();
            parent.Initialize();

            Assert.Same(child, parent.FollowingRules.Single());
        }

        [Fact]
        public async Task CategoryListsFailedRulesAndHandsOnDeferredOnes()
        {
            var failed = new ParentRule { Findings = OneFinding() };
            var passed = new ParentRule();
            failed.Initialize();
            passed.Initialize();
            var category = new Category();
            CheckupRuleViewModel deferred = null;
            category.OnPendingRuleChanged += (o, viewModel) => deferred = viewModel;

            await category.AddAndCheckRuleAsync(failed, CancellationToken.None);
            await category.AddAndCheckRuleAsync(passed, CancellationToken.None);
            // Only the rule with findings is counted; the one whose Findings is null is not
            // listed.
            Assert.Equal(1, category.ItemsCount);
            var listed = category.RuleError.Single();
            Assert.Same(failed, listed.CheckupRule);
            Assert.Single(listed.VerificationItems);

            // Deferring the listed rule drops it from the count, marks the rule pending and raises
            // OnPendingRuleChanged with the same view model.
            listed.SetUsPendingCommand.Execute(null);

            Assert.Equal(0, category.ItemsCount);
            Assert.True(failed.IsPending);
            Assert.Same(listed, deferred);
        }
    }
}
