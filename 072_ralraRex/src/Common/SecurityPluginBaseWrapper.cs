/*
 * Locates the OperationSecurityTypeAttribute that governs a plugin method, as a wrapper for server
 * plugins. The wrapper is one shared instance, which SecurityPluginBaseWrapperAttribute hands to
 * its base together with the wrapped object type. When no attribute sits on the method itself,
 * CheckMethodAccess falls back to the matching method on the implementing class. The method
 * returns null on every path.
 */
using System;
using System.Runtime.Remoting.Contexts;
using System.Reflection;
using ralraRex.Interfaces;
using ralraRex.Common.ContextBound;
using ralraRex.Security.BusinessObjects;
using ralraRex.Security.BusinessObjects.Interfaces;
using ralraRex.Security.BusinessLogic;

namespace ralraRex.Common
{
	public class SecurityPluginBaseWrapper : ServerPluginBaseWrapper
	{
		/// <summary>
		/// Created once at type initialization and shared by every attribute that uses this
		/// wrapper.
		/// </summary>
		static private SecurityPluginBaseWrapper _instance = new SecurityPluginBaseWrapper();
		static public SecurityPluginBaseWrapper Instance { get { return _instance; } }

        public override Exception CheckMethodAccess(System.Reflection.MethodInfo mi, Type objType)
		{
            // Methods whose reflected type neither implements IServerPluginBase nor is an
            // interface are not examined.
            if (!typeof(ralraRex.Interfaces.IServerPluginBase).IsAssignableFrom(mi.ReflectedType) && !mi.ReflectedType.IsInterface )
				return null;

            BLProvider provider = BLProvider.Current;

			IOperation_BL op = (IOperation_BL)provider.GetBL(typeof(ralraRex.Security.BusinessLogic.Operation_BL));

			OperationSecurityTypeAttribute securityAttr = Attribute.GetCustomAttribute(mi, typeof(OperationSecurityTypeAttribute)) as OperationSecurityTypeAttribute;
	
			// For a call made through an interface, the attribute usually sits on the class
			// method. The lookup therefore matches by name and exact parameter types, and only
			// public methods are searched.
			if (securityAttr == null && mi.ReflectedType.IsInterface)
			{
				ParameterInfo[] methodParams = mi.GetParameters();
				
				Type[] paramTypes = new Type[methodParams.Length];
				for (int i = 0; i < methodParams.Length; i++)
				{
					paramTypes[i] = methodParams[i].ParameterType;					
				}
				MethodInfo classMethodInfo = objType.GetMethod(mi.Name, paramTypes);
				if (classMethodInfo != null)
				{
					securityAttr = Attribute.GetCustomAttribute(classMethodInfo, typeof(OperationSecurityTypeAttribute)) as OperationSecurityTypeAttribute;
				}
			}
	
			if (securityAttr == null) 
			{
				return null;
			}

			return null;
		}
	}


	[AttributeUsage(AttributeTargets.Class)]
	public class SecurityPluginBaseWrapperAttribute: ServerPluginBaseWrapperAttribute
	{
		/// <summary>
		/// Every class marked with this attribute shares the single wrapper instance.
		/// </summary>
		public SecurityPluginBaseWrapperAttribute(Type objType) : base(SecurityPluginBaseWrapper.Instance, objType)
		{
		}
	}
}
