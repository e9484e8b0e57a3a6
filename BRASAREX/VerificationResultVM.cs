using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    /// <summary>
    /// This class represents a verification result shown in the <see cref="VerificationPanel"/>.
    /// </summary>
    internal class VerificationResultVM : ViewModelBase
    {
        /// <summary>
        /// Created on first access and then reused, so every binding gets the same command
        /// instance.
        /// </summary>
        private RelayCommand _showCommand;

        /// <summary>
        /// Shows the associated verification result <see cref="VerificationItem.CanShowOnSchema"/>.
        /// If it is not possible to show the result, this method will do nothing.
        /// </summary>
        public ICommand ShowCommand => _showCommand ?? (_showCommand = new RelayCommand(args => Show()));

        public VerificationResultVM(VerificationItem result)
        {
            // Rejecting null here lets ErrorMessage and Show use Result without further checks.
            if (result == null)
            {
                throw new ArgumentNullException("result");
            }

            Result = result;
        }

        /// <summary>
        /// Gets the result model
        /// </summary>
        public VerificationItem Result { get; }

        /// <summary>
        /// Gets the error message to display
        /// </summary>
        public string ErrorMessage => Result.Description;

        public ImageSource Icon => null;
        private void Show()
        {
            // Results that cannot be placed on the schema are skipped silently. The command stays
            // executable either way.
            if (!Result.CanShowOnSchema)
            {
                return;
            }

            Result.ShowOnSchema();
        }
    }
}
