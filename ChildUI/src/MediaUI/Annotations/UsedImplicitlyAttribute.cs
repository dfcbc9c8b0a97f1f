using System;

namespace MediaUI.Annotations
{
	/// <summary>
	/// Marks a member that is used without a visible caller (by reflection or by the framework).
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	public sealed class UsedImplicitlyAttribute : Attribute
	{
	}
}
