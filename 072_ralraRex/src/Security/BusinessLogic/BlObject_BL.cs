/*
 * Records the server's business-logic plugin types as BlObject rows and keeps their operation
 * lists current. Registration reads each type by reflection: its full name, DisplayNameEx and
 * BLCategory attributes, a matching interface name, and its assembly name. It then inserts or
 * updates the row and calls RefreshOperations. RefreshOperations adds an Operation row for each
 * declared public method's OperationSecurityType name and for each OperationSecurityTypes enum
 * name not yet stored. Insert, Update and Delete also write the matching SecurityObject_BL record.
 * RegisterDirectory reconciles stored rows with the plugin types found in a directory, marking
 * missing ones invalid and registering new ones.
 */
using System;
using System.Collections;
using System.Reflection;
using ralraRex.Common;
using ralraRex.Common.ContextBound;
using ralraRex.Common.Params;
using ralraRex.Interfaces;
using ralraRex.Security.BusinessObjects;
using ralraRex.Security.BusinessObjects.Interfaces;

namespace ralraRex.Security.BusinessLogic
{
	/// <summary>
	/// Summary description for BlObject_BL.
	/// </summary>
    [DisplayNameEx("Объект")]
    [BLCategory("Сервис\\Системные")]
    [TransactionWrapper]
    public class BlObject_BL : BusinessLogicBase, IBlObject_BL, IServerPluginBase
	{
		#region Variables

		/// <summary>
		/// DALC over the BL_OBJECT table, with MV_BL_OBJECT as its second name.
		/// </summary>
		private BlObject_DALC dalc = new BlObject_DALC();
        private SecurityObject_BL securityObjectBL;

		#endregion

		#region Constructors

		public BlObject_BL()
		{
            // The cast requires BLProvider to return a SecurityObject_BL for this type.
            securityObjectBL = (SecurityObject_BL)BLProvider.Instance.GetBL(typeof(SecurityObject_BL));
		}

		#endregion

        [Transactional]
        public override DomainObject Insert(DomainObject obj)
		{
			// The security-object record is written first, then the BL_OBJECT row via
			// InsertUniversal, both from the same instance.
			securityObjectBL.Insert( obj );
			dalc.InsertUniversal( obj );
			return obj;
		}

        [Transactional]
        public override void Delete(DomainObject domainObject)
        {
            // Deletes in the reverse order of Insert: first this object's own row through the base
            // class, then the security object.
            base.Delete(domainObject);

            securityObjectBL.Delete(domainObject);
        }

        [Transactional]
        public override void Update(DomainObject obj)
        {
            // Updates this object's own row first, then the security-object record, from the same
            // instance.
            dalc.Update(obj);

            securityObjectBL.Update(obj);
        }

	    /// <summary>
		/// 
		/// </summary>
		/// <param name="assembly"></param>
		/// <param name="baseType"></param>
		/// <returns></returns>
        [OperationSecurityType("Зарегистрировать")]
        public BlObject[] RegisterAssembly(Assembly assembly, Type baseType)
		{
		    // Collects the types from the single given assembly that relate to baseType, and
		    // registers each one in turn. The result array has one BlObject per type, in the same
		    // order.
		    Type[] types = ralraRex.Interfaces.Utils.GetDirTypes(baseType, new Assembly[]{assembly});

			BlObject[] result = new BlObject[types.Length];
			for(int i = 0; i < types.Length; i++)
			{
				result[i] = RegisterType(types[i]);
			}
			return result;
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public BlObject GetByType(Type type)
		{
			// Looks the row up by the type's full name in CLASS_NAME.
			ParamSet ps = new ParamSet("CLASS_NAME", type.FullName);

			IList list = dalc.LoadUniversal(ps);
			// Only a single match counts. No match, or several, returns null, and RegisterType
			// then inserts a new row.
			if(list.Count == 1)
			{
				return (BlObject)list[0];
			}
			return null;
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="type"></param>
        [OperationSecurityType("Зарегистрировать")]
		public BlObject RegisterType(Type type)
		{
		    // fInsert records whether a new row is needed, because an existing row is edited
		    // between BeginEdit and EndEdit and saved with Update instead of Insert.
		    bool fInsert = false;
			BlObject blObject = GetByType(type);
			if(blObject == null) 
			{
			    blObject = new BlObject();
			    fInsert = true;
			}
			else
			{
				blObject.BeginEdit();
			}
			blObject.CLASS_NAME = type.FullName;

			DisplayNameExAttribute displayNameExAttribute = (DisplayNameExAttribute)Attribute.GetCustomAttribute(type, typeof(DisplayNameExAttribute));
			if(displayNameExAttribute != null)
			{
                blObject.DESCRIPTION = displayNameExAttribute.DisplayName;
			}
            
            // A category on the type itself takes priority; otherwise the assembly-level
            // BLCategory attribute is used. If neither exists, CATEGORY keeps its previous value.
            BLCategoryAttribute blCategoryAttribute = (BLCategoryAttribute)Attribute.GetCustomAttribute(type, typeof(BLCategoryAttribute));
            if (blCategoryAttribute == null)
            {
                blCategoryAttribute = (BLCategoryAttribute)Attribute.GetCustomAttribute(type.Assembly, typeof(BLCategoryAttribute));
            }
            if (blCategoryAttribute != null)
            {
                blObject.CATEGORY = blCategoryAttribute.CategoryName;
            }

            blObject.INTERFACE_NAME = GetInterfaceName(type);

            blObject.ASSEMBLY_NAME = type.Assembly.GetName().Name;

            // The type was loaded to get here, so the row is marked valid.
            blObject.VALID = true;

            if(fInsert)
			    blObject = (BlObject)Insert(blObject);
			else 
			{
				Update(blObject);
				blObject.EndEdit();
			}

            // Runs for both new and existing rows, so operations added to the class since its last
            // registration are stored too.
            this.RefreshOperations(blObject);

            return blObject;
		}

        /// <summary>
        /// main DALC
        /// </summary>
        public override DALCBase mainDALC { get {  return dalc; } }

        public IList GetOperations(BlObject blObject)
        {
            // Operations belong to a BL object through ID_SECURITY_OBJECT and are loaded via
            // Operation_BL.
            IParamSet ps = new ParamSet("ID_SECURITY_OBJECT", blObject.ID_SECURITY_OBJECT );
            IOperation_BL operationBL = (IOperation_BL) BLProvider.Instance.GetBL(typeof(Operation_BL));
            return operationBL.GetList(ps);
        }

        [OperationSecurityType("Обновить операции")]
        public void RefreshOperations(BlObject blObject)
        {
            // If the class name does not resolve in the loaded assemblies, it loads "<base
            // directory><ASSEMBLY_NAME>.dll". For example, ASSEMBLY_NAME "Foo" loads Foo.dll from
            // the application directory, and LoadFrom throws if that file is missing.
            Type type = Interfaces.Utils.GetType(blObject.CLASS_NAME);
            if (type == null)
            {
                Assembly assembly = Assembly.LoadFrom(AppDomain.CurrentDomain.BaseDirectory + blObject.ASSEMBLY_NAME + ".dll");
                type = assembly.GetType(blObject.CLASS_NAME);
            }
            // DeclaredOnly skips inherited public methods, so only methods declared on this class
            // add their OperationSecurityType names. The shared base operations come from the enum
            // below.
            MethodInfo[] methodInfos = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            // Used as a set of operation names, with null values. Several methods sharing one
            // attribute name produce a single entry.
            Hashtable ht = new Hashtable();
            foreach (MethodInfo methodInfo in methodInfos)
            {
                OperationSecurityTypeAttribute operationSecurityTypeAttribute = (OperationSecurityTypeAttribute)Attribute.GetCustomAttribute(methodInfo, typeof(OperationSecurityTypeAttribute));
                if (operationSecurityTypeAttribute != null)
                {
                    ht[operationSecurityTypeAttribute.Name] = null;
                }
            }
            string[] securityTypeNames = Enum.GetNames(typeof(OperationSecurityTypes));
            foreach (string securityTypeName in securityTypeNames)
            {
                ht[securityTypeName] = null;
            }
            // Names already stored for this object are removed, so only new names reach the insert
            // loop. Stale stored operations are never deleted here.
            foreach (Operation operation in this.GetOperations(blObject))
            {
                ht.Remove(operation.NAME);
            }

            IOperation_BL operationBL = (IOperation_BL) BLProvider.Instance.GetBL(typeof(Operation_BL));
            foreach (string operationName in ht.Keys)
            {
                // A new operation gets the same text for NAME, CODE and DESCRIPTION.
                Operation operation = new Operation();
                operation.NAME = operationName;
                operation.CODE = operationName;
                operation.DESCRIPTION = operationName;
                operation.ID_SECURITY_OBJECT = blObject.ID_SECURITY_OBJECT;
                operationBL.Insert(operation);
            }
        }

        [OperationSecurityType("Проверить")]
        public void Validate(BlObject blObject, string path)
        {
            // path is joined directly to the assembly name, so it must end with a directory
            // separator.
            Type type = Interfaces.Utils.GetType(blObject.CLASS_NAME);
            if (type == null && System.IO.File.Exists(path + blObject.ASSEMBLY_NAME + ".dll"))
            {
                Assembly assembly = Assembly.LoadFrom(path + blObject.ASSEMBLY_NAME + ".dll");
                type = assembly.GetType(blObject.CLASS_NAME);
            }
            // The XOR saves only when the current loadability disagrees with the stored flag. For
            // example, VALID true with no type found gives false ^ true = true, so VALID becomes
            // false; VALID true with the type found gives true ^ true = false, so nothing is
            // written.
            if ((type != null) ^ blObject.VALID)
            {
                blObject.BeginEdit();
                blObject.VALID = type != null;
                blObject.EndEdit();
                this.Update(blObject);
            }
        }

        /// <summary>
        /// Returns the full name of the interface named "I" plus the class name; for example,
        /// BlObject_BL matches IBlObject_BL. It returns null if there is no such interface, and the
        /// last match wins if several share that name.
        /// </summary>
        private string GetInterfaceName(Type type)
        {
            Type[] types = type.GetInterfaces();
            string result = null;
            foreach (Type interfaceType in types)
            {
                if ("I" + type.Name == interfaceType.Name)
                {
                    result = interfaceType.FullName;
                }
            }
            return result;
        }

        public void Initialize()
        {
            // Scanning the base directory happens only when no BL objects are stored at all, so
            // later starts skip it.
            if (this.GetList(new ParamSet()).Count == 0)
            {
                this.RegisterBaseDirectory();
            }
        }

        public void RegisterBaseDirectory()
        {
            this.RegisterDirectory(AppDomain.CurrentDomain.BaseDirectory);
        }

        public void RegisterDirectory(string path)
        {
            Hashtable ht = new Hashtable();
            // Maps each non-abstract IServerPluginBase type found under path by its full name. Add
            // throws ArgumentException if two types share a full name.
            Type[] types = Interfaces.Utils.GetDirTypes(typeof(IServerPluginBase), path);
            foreach (Type type in types)
            {
                if (!type.IsAbstract)
                {
                    ht.Add(type.FullName.ToString(), type);
                }
            }
            IList objects = this.GetList(new ParamSet());
            foreach (BlObject blObject in objects)
            {
                // Stored rows whose class is not found in the directory keep their other fields,
                // are marked invalid, and get no operation refresh.
                Type type = (Type)ht[blObject.CLASS_NAME];
                blObject.BeginEdit();
                if (type != null)
                {
                    if (type.Assembly.GetName().Name != blObject.ASSEMBLY_NAME) blObject.ASSEMBLY_NAME = type.Assembly.GetName().Name;
                    DisplayNameExAttribute displayNameExAttribute = (DisplayNameExAttribute)Attribute.GetCustomAttribute(type, typeof(DisplayNameExAttribute));
                    if (displayNameExAttribute != null)
                    {
                        blObject.DESCRIPTION = displayNameExAttribute.DisplayName;
                    }
                    BLCategoryAttribute blCategoryAttribute = (BLCategoryAttribute)Attribute.GetCustomAttribute(type, typeof(BLCategoryAttribute));
                    if (blCategoryAttribute == null)
                    {
                        blCategoryAttribute = (BLCategoryAttribute)Attribute.GetCustomAttribute(type.Assembly, typeof(BLCategoryAttribute));
                    }
                    if (blCategoryAttribute != null)
                    {
                        blObject.CATEGORY = blCategoryAttribute.CategoryName;
                    }
                    // Removing matched types leaves only unregistered types in ht for the final
                    // loop.
                    ht.Remove(type.FullName.ToString());
                    blObject.INTERFACE_NAME = this.GetInterfaceName(type);
                }
                blObject.VALID = type != null;
                this.Update(blObject);
                if (blObject.VALID) this.RefreshOperations(blObject);
                blObject.EndEdit();
            }
            // New types are inserted by RegisterType, which already refreshes operations. The
            // extra RefreshOperations call inserts only names that are still missing.
            foreach (Type type in ht.Values)
            {
                this.RefreshOperations(this.RegisterType(type));
            }
        }

        /// <summary>
        /// The interface's Delete(long) forwards to the inherited Delete overload that takes the
        /// id.
        /// </summary>
        void IServerPluginBase.Delete(long objectID)
        {
            Delete(objectID);
        }
	}
}
