/*
 * A method attribute that holds a contract text in FDT and a ForceFullStates flag. The
 * one-argument constructor sets the flag to false.
 */
using System;

namespace MediaUI.Annotations
{
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = true)]
	public sealed class ContractAnnotationAttribute : Attribute
	{
		public ContractAnnotationAttribute([NotNull] string fdt)
			: this(fdt, false) { }
		public ContractAnnotationAttribute([NotNull] string fdt, bool forceFullStates)
		{
			FDT = fdt;
			ForceFullStates = forceFullStates;
		}
		public string FDT { get; private set; }
		public bool ForceFullStates { get; private set; }
	}
}
