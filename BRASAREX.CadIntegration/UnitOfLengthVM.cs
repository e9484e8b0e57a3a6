using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// Display wrapper for a physical quantity unit. The null check in the constructor keeps Id and
    /// DisplayName from dereferencing null.
    /// </summary>
    internal class UnitOfLengthVM : ViewModelBase
    {
        public UnitOfLengthVM(IPhysicalQuantityUnit unit)
        {
            if (unit == null)
                throw new ArgumentNullException(nameof(unit));

            Unit = unit;
        }

        public IPhysicalQuantityUnit Unit { get; private set; }
        public Guid Id => Unit.Id;
        public String DisplayName => Unit.DisplayName;
    }
}
