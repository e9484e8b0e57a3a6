using System;

namespace BRASAREX.WelmeRen.Common.Annotations
{
	/// <summary>
	/// The value marked is never null.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property |
		AttributeTargets.Delegate | AttributeTargets.Field | AttributeTargets.Event |
		AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.GenericParameter)]
	public sealed class NotNullAttribute : Attribute
	{
	}

	/// <summary>
	/// The value marked may be null.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property |
		AttributeTargets.Delegate | AttributeTargets.Field | AttributeTargets.Event |
		AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.GenericParameter)]
	public sealed class CanBeNullAttribute : Attribute
	{
	}

	/// <summary>
	/// The symbol marked is used implicitly (reflection, XAML, external code).
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class UsedImplicitlyAttribute : Attribute
	{
	}

	/// <summary>
	/// The method marked raises INotifyPropertyChanged.PropertyChanged for the property named by its argument.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
	{
	}
}
