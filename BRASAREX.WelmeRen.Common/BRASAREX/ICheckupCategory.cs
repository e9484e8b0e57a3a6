/*
 * Contract for a disposable group of checkup rules that raises property changes, runs its checks
 * asynchronously and exposes failing rules read-only; QProperties is a separate two-value enum.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace BRASAREX
{
    public interface ICheckupCategory : INotifyPropertyChanged, System.IDisposable
    {
        int ItemsCount { get; }

        string Name { get; }

        ReadOnlyObservableCollection<CheckupRuleViewModel> RuleError { get; }

        /// <summary>
        /// The default token is new CancellationToken(), which equals CancellationToken.None and
        /// never cancels.
        /// </summary>
        Task CheckupAsync(bool fullSearch, CancellationToken token = new CancellationToken());

        event System.EventHandler<CheckupRuleViewModel> OnPendingRuleChanged;

        Task AddAndCheckRuleAsync(BRASAREX.WelmeRen.Common.ICheckupRule checkupRule, CancellationToken token);
    }

    public enum QProperties
    {
        Recirculation,

        UsedAir
    }
}
