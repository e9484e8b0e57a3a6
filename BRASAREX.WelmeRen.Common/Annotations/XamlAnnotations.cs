/*
 * Declares sealed attribute classes that only carry metadata for XAML, ASP.NET-style and Razor
 * code annotations. Most take no arguments and act as pure markers; the rest copy their
 * constructor strings, Type or bool into get-only properties. Each AttributeUsage fixes the
 * allowed target (class, property, method, parameter or assembly), and where AllowMultiple is true
 * the attribute may repeat on one target. [NotNull] and [CanBeNull] only state expectations; none
 * of these constructors checks its arguments.
 */
using System;

namespace BRASAREX.WelmeRen.Common.Annotations
{
	// ReSharper disable CheckNamespace

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class XamlItemsControlAttribute : Attribute
	{
		/// <summary>
		/// Empty constructor: being present on a class is this attribute's whole effect, as with
		/// the other parameterless attributes here.
		/// </summary>
		public XamlItemsControlAttribute()
		{
		}
	}

	/// <summary>
	/// Limited to properties, unlike the class-level attribute above it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class XamlItemBindingOfItemsControlAttribute : Attribute
	{
		public XamlItemBindingOfItemsControlAttribute()
		{
		}
	}

	/// <summary>
	/// AllowMultiple lets one class carry several tag-name and control-type pairs.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class AspChildControlTypeAttribute : Attribute
	{
		public AspChildControlTypeAttribute([NotNull] string tagName, [NotNull] Type controlType)
		{
			TagName = tagName;
			ControlType = controlType;
		}

		[NotNull]
		public string TagName { get; }

		[NotNull]
		public Type ControlType { get; }
	}

	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
	public sealed class AspDataFieldAttribute : Attribute
	{
		public AspDataFieldAttribute()
		{
		}
	}

	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
	public sealed class AspDataFieldsAttribute : Attribute
	{
		public AspDataFieldsAttribute()
		{
		}
	}

	[AttributeUsage(AttributeTargets.Property)]
	public sealed class AspMethodPropertyAttribute : Attribute
	{
		public AspMethodPropertyAttribute()
		{
		}
	}

	/// <summary>
	/// Repeatable, so a class can list several required attribute names, one per instance.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class AspRequiredAttributeAttribute : Attribute
	{
		public AspRequiredAttributeAttribute([NotNull] string attribute)
		{
			Attribute = attribute;
		}

		[NotNull]
		public string Attribute { get; }
	}

	[AttributeUsage(AttributeTargets.Property)]
	public sealed class AspTypePropertyAttribute : Attribute
	{
		/// <summary>
		/// Set only through the constructor; there is no parameterless form, so the flag must
		/// always be given explicitly.
		/// </summary>
		public bool CreateConstructorReferences { get; }

		public AspTypePropertyAttribute(bool createConstructorReferences)
		{
			CreateConstructorReferences = createConstructorReferences;
		}
	}

	/// <summary>
	/// Assembly-level and repeatable: each instance adds one namespace name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class RazorImportNamespaceAttribute : Attribute
	{
		public RazorImportNamespaceAttribute([NotNull] string name)
		{
			Name = name;
		}

		[NotNull]
		public string Name { get; }
	}

	/// <summary>
	/// Each instance pairs a type name with a field name, both as plain strings.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class RazorInjectionAttribute : Attribute
	{
		public RazorInjectionAttribute([NotNull] string type, [NotNull] string fieldName)
		{
			Type = type;
			FieldName = fieldName;
		}

		[NotNull]
		public string Type { get; }

		[NotNull]
		public string FieldName { get; }
	}

	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class RazorDirectiveAttribute : Attribute
	{
		public RazorDirectiveAttribute([NotNull] string directive)
		{
			Directive = directive;
		}

		[NotNull]
		public string Directive { get; }
	}

	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class RazorPageBaseTypeAttribute : Attribute
	{
		public RazorPageBaseTypeAttribute([NotNull] string baseType)
		{
			BaseType = baseType;
		}

		/// <summary>
		/// The one-argument constructor above leaves PageName null; only this one sets it.
		/// </summary>
		public RazorPageBaseTypeAttribute([NotNull] string baseType, string pageName)
		{
			BaseType = baseType;
			PageName = pageName;
		}

		[NotNull]
		public string BaseType { get; }

		[CanBeNull]
		public string PageName { get; }
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RazorHelperCommonAttribute : Attribute
	{
		public RazorHelperCommonAttribute()
		{
		}
	}

	[AttributeUsage(AttributeTargets.Property)]
	public sealed class RazorLayoutAttribute : Attribute
	{
		public RazorLayoutAttribute()
		{
		}
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RazorWriteLiteralMethodAttribute : Attribute
	{
		public RazorWriteLiteralMethodAttribute()
		{
		}
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RazorWriteMethodAttribute : Attribute
	{
		public RazorWriteMethodAttribute()
		{
		}
	}

	/// <summary>
	/// The only attribute here that targets individual method parameters.
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter)]
	public sealed class RazorWriteMethodParameterAttribute : Attribute
	{
		public RazorWriteMethodParameterAttribute()
		{
		}
	}
	// ReSharper restore CheckNamespace
}
