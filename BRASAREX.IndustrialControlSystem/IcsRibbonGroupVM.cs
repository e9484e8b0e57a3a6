/*
 * Exposes a single OpenIcsModelingFormCommand instance, created on first access and reused for
 * every later binding.
 */
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.IndustrialControlSystem
{
    public class IcsRibbonGroupVM : ViewModelBase
    {
        private OpenIcsModelingFormCommand _openIcsModelingFormCommand;

        public ICommand OpenIcsModelingFormCommand => _openIcsModelingFormCommand ??
                                                      (_openIcsModelingFormCommand = new OpenIcsModelingFormCommand());
    }
}
