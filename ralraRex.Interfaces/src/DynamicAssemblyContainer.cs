using System;
using System.Reflection;
using System.Reflection.Emit;

namespace ralraRex.Interfaces
{
	/// <summary>
	/// Owns one run-only dynamic assembly, named by the subclass, and its single module, into which
	/// the subclass emits generated types (data mappers, enum converters).
	/// </summary>
	public abstract class DynamicAssemblyContainer
	{
		private ModuleBuilder moduleBuilder;

		protected abstract AssemblyName AssemblyName { get; }

		protected ModuleBuilder ModuleBuilder
		{
			get
			{
				if (moduleBuilder == null)
				{
					lock (this)
					{
						if (moduleBuilder == null)
						{
							AssemblyName name = AssemblyName;
							AssemblyBuilder assemblyBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(name, AssemblyBuilderAccess.Run);
							moduleBuilder = assemblyBuilder.DefineDynamicModule(name.Name);
						}
					}
				}
				return moduleBuilder;
			}
		}
	}
}
