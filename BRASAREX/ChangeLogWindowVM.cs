/*
 * Backs the change-log window with two lists, installed and available changes, built once in the
 * constructor from ChangeLogService.Default. Each list has a visibility property that collapses
 * its section when the list is empty. The getters raise no change notification, so the lists show
 * the service's state as it was at construction.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    public class ChangeLogWindowVM : ViewModelBase
    {
        private readonly List<ChangeLogItemVM> _installedChanges = new List<ChangeLogItemVM>();
        private readonly List<ChangeLogItemVM> _availableChanges = new List<ChangeLogItemVM>();

        public ChangeLogWindowVM()
        {
            PopulateChanges();
        }

        public IEnumerable<ChangeLogItemVM> InstalledChanges { get { return _installedChanges; } }

        public IEnumerable<ChangeLogItemVM> AvailableChanges { get { return _availableChanges; } }

        public Visibility InstalledChangesVisibility => _installedChanges.Any() ? Visibility.Visible : Visibility.Collapsed;

        public Visibility AvailableChangesVisibility => _availableChanges.Any() ? Visibility.Visible : Visibility.Collapsed;

        private void PopulateChanges()
        {
            this._installedChanges.Clear();
            this._availableChanges.Clear();
            var installedChanges = ChangeLogService.Default.InstalledChanges;
            var availableChanges = ChangeLogService.Default.AvailableChanges;
            // When both sources are empty, the lists stay empty and both visibilities are
            // Collapsed.
            if (!installedChanges.Any() && !availableChanges.Any())
            {
                return;
            }

            // Each entry is paired with its index so that only the first installed entry starts
            // expanded; with three entries, indexes 0, 1 and 2 give true, false and false.
            foreach (var (change, i) in installedChanges.Select((change, i) => (change, i)))
            {
                this._installedChanges.Add(new ChangeLogItemVM(change.Value, isExpanded: i == 0));
            }

            // Every available entry starts collapsed.
            foreach (var change in availableChanges.Select(item => item.Value))
            {
                _availableChanges.Add(new ChangeLogItemVM(change, false));
            }
        }
    }
}
