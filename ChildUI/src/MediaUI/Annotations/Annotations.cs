/*
 * Declares attribute types that carry metadata only. They cover nullability, string-format methods
 * naming their format parameter, property-changed notifiers, invoker parameter names,
 * localization, and equality-operator hints. One more constrains the base type an attributed class
 * needs. Each only stores its constructor arguments in read-only properties.
 */
using System;
namespace MediaUI.Annotations
{
	[AttributeUsage(AttributeTargets.All)]
	public sealed class LocalizationRequiredAttribute : Attribute
	{
		/// <summary>
		/// Defaults Required to true.
		/// </summary>
		public LocalizationRequiredAttribute()
			: this(true)
		{
		}

		public LocalizationRequiredAttribute(bool required)
		{
			this.Required = required;
		}

		[UsedImplicitly]
		public bool Required { get; private set; }

		#region object Overrides

		/// <summary>
		/// Two instances are equal when both are this type and carry the same Required value; a
		/// null or other type gives false.
		/// </summary>
		public override bool Equals(object obj)
		{
			var attribute = obj as LocalizationRequiredAttribute;
			return attribute != null && attribute.Required == this.Required;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		#endregion
	}

	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor, AllowMultiple = false, Inherited = true)]
	public sealed class StringFormatMethodAttribute : Attribute
	{
		/// <summary>
		/// Records the name of the method's parameter that holds the format string.
		/// </summary>
		public StringFormatMethodAttribute([NotNull]string formatParameterName)
		{
			this.FormatParameterName = formatParameterName;
		}

		[UsedImplicitly]
		public string FormatParameterName { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
	public sealed class InvokerParameterNameAttribute : Attribute
	{
		public InvokerParameterNameAttribute()
		{
		}
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
	public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
	{
		/// <summary>
		/// Leaves ParameterName null.
		/// </summary>
		public NotifyPropertyChangedInvocatorAttribute()
		{
		}

		public NotifyPropertyChangedInvocatorAttribute([NotNull] string parameterName)
		{
			this.ParameterName = parameterName;
		}

		[UsedImplicitly]
		public string ParameterName { get; private set; }
	}

	[AttributeUsage(
		AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Delegate | AttributeTargets.Field,
		AllowMultiple = false, Inherited = true)]
	public sealed class CanBeNullAttribute : Attribute
	{
		public CanBeNullAttribute()
		{
		}
	}

	[AttributeUsage(
		AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Delegate | AttributeTargets.Field,
		AllowMultiple = false, Inherited = true)]
	public sealed class NotNullAttribute : Attribute
	{
		public NotNullAttribute()
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Struct,
		AllowMultiple = false, Inherited = true)]
	public sealed class CannotApplyEqualityOperatorAttribute : Attribute
	{
		public CannotApplyEqualityOperatorAttribute()
		{
		}
	}

	[AttributeUsage(
		AttributeTargets.Class, AllowMultiple = true,
		Inherited = true)]
	[BaseTypeRequired(typeof(Attribute))]
	public sealed class BaseTypeRequiredAttribute : Attribute
	{
		public BaseTypeRequiredAttribute(Type baseType)
		{
			// Each application names one type, held as a one-element array; AllowMultiple lets a
			// class carry several.
			this.BaseTypes = new[] {baseType};
		}

		public Type[] BaseTypes { get; private set; }
	}
}
