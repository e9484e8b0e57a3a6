/*
 * A verification rule with checkup metadata: error and tooltip text, a CheckupType, a fix command,
 * following rules, a pending flag, and an asynchronous completion check.
 */
using System.Threading.Tasks;
using System.Windows.Input;

namespace BRASAREX.WelmeRen.Common
{
    public interface ICheckupRule : IVerificationRule
    {
        bool IsAutoRule { get; }

        string ErrorText { get; }

        string TooltipText { get; }

        CheckupType CheckupType { get; }

        ICommand FixCommand { get; }

        ICheckupRule[] FollowingRules { get; }

        string ParentRuleType { get; }

        void Initialize();

        bool IsPending { get; set; }

        Task<bool> VerificationCompleteAsync();

        void SetupPendingErrorName();
        System.Guid HighlightMode { get; set; }
    }
}
