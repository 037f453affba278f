using System;
using System.Runtime.Serialization;
using System.Reflection;

namespace ralraRex.Common
{
	/// <summary>
	/// This binder must be injected to formatter in avery operation that includes Serialization or Deserialization 
	/// </summary>
	/// <example>
	/// IFormatter formatter = new SoapFormatter();
	/// VersionIndependentBinder binder = new VersionIndependentBinder();
	/// formatter.Binder = binder;
	/// </example>
	public class VersionIndependentBinder: SerializationBinder
	{
		/// <summary>
		/// Binds by simple assembly name, so version differences in the stream are ignored.
		/// </summary>
		public override Type BindToType(string assemblyName, string typeName)
		{
			AssemblyName an = new AssemblyName(assemblyName);
			// For strong names, the first loaded assembly with the same simple name is used,
			// whatever its version or key.
			if(an.GetPublicKeyToken()!=null)
			{
				Assembly[] assem = System.AppDomain.CurrentDomain.GetAssemblies();
				foreach(Assembly a in assem)
				{
					if(a.GetName().Name==an.Name)
					{
						return a.GetType(typeName);
					}
				}
			}
			return System.Type.GetType(String.Format("{0}, {1}", typeName, an.Name));
		}
	}
}
