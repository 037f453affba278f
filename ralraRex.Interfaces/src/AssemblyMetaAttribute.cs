using System;

namespace ralraRex.Interfaces
{
	/// <summary>
	/// Says what an assembly contains, so a loader can pick the assemblies it needs.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
	public class AssemblyMetaAttribute : Attribute
	{
		private readonly EMetaType metaType;

		public AssemblyMetaAttribute(EMetaType metaType)
		{
			this.metaType = metaType;
		}

		public EMetaType MetaType
		{
			get { return metaType; }
		}
	}
}
