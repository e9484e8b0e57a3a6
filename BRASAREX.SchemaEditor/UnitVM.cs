/*
 * Wraps a non-null IPhysicalQuantityUnit as a view model whose Id and DisplayName read through to
 * that unit on each access.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.SchemaEditor
{
	internal class UnitVM : ViewModelBase
	{
		public UnitVM(IPhysicalQuantityUnit unit)
		{
			if (unit == null)
			{
				throw new ArgumentNullException(nameof(unit));
			}
			Unit = unit;
		}

		#region Поля и свойства

		public IPhysicalQuantityUnit Unit { get; private set; }

		public Guid Id => Unit.Id;

		public string DisplayName => Unit.DisplayName;

		#endregion
	}
}
