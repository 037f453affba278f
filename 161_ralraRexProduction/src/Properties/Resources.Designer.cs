namespace ralraRex.Production.Properties
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), System.Diagnostics.DebuggerNonUserCodeAttribute, System.Runtime.CompilerServices.CompilerGeneratedAttribute]
	internal class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		internal Resources()
		{
		}
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(global::ralraRex.Production.Properties.Resources.resourceMan, null))
				{
					global::System.Resources.ResourceManager resourceManager = new global::System.Resources.ResourceManager("ralraRex.Production.Properties.Resources", typeof(global::ralraRex.Production.Properties.Resources).Assembly);
					global::ralraRex.Production.Properties.Resources.resourceMan = resourceManager;
				}
				return global::ralraRex.Production.Properties.Resources.resourceMan;
			}
		}
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				return global::ralraRex.Production.Properties.Resources.resourceCulture;
			}
			set
			{
				global::ralraRex.Production.Properties.Resources.resourceCulture = value;
			}
		}
	}
}
