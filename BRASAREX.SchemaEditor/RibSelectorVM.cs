/*
 * Wraps one network-optimization airway selector with a checked state for the optimization
 * settings form; the selector is required and never changes.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Пользовательский селектор выработок в форме параметров оптимизации сети и его отметка.
    /// </summary>
    internal class RibSelectorVM : ViewModelBase
    {
        private bool _isSelected;

        public RibSelectorVM(IRibNetOptimizationRibSelector ribSelector)
        {
            RibSelector = ribSelector ?? throw new ArgumentNullException(nameof(ribSelector));
        }

        public IRibNetOptimizationRibSelector RibSelector { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // Notifies on every set, even when the value is unchanged.
                _isSelected = value;
                RaisePropertyChanged(nameof(IsSelected));
            }
        }
    }
}
