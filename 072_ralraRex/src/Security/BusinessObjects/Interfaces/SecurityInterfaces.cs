/*
 * Declares security server plugins: registering business logic object types from assemblies, types
 * or directories and managing their operations, listing operation permissions by category,
 * checking a user's access to a plugin operation, checking administrator roles, and logging in
 * with a login and password hash.
 */
using System;
using System.Collections;
using System.Reflection;
using ralraRex.Interfaces;

namespace ralraRex.Security.BusinessObjects.Interfaces
{
	public interface IBlObject_BL : IServerPluginBase
	{
		BlObject[] RegisterAssembly(Assembly assembly, Type baseType);
		BlObject GetByType(Type type);
		BlObject RegisterType(Type type);
		IList GetOperations(BlObject blObject);
		void RefreshOperations(BlObject blObject);
		void Validate(BlObject blObject, string path);
		void RegisterDirectory(string path);
		void Initialize();
		void RegisterBaseDirectory();
	}

	public interface IOperationPermission_BL : IServerPluginBase
	{
		IList GetDistinctListByCategory(string category);
	}

	public interface IOperation_BL : IServerPluginBase
	{
		bool HasOperationAccess(string pluginName, string operationName, long userID, long idCatalog);
	}

	public interface IUserRole_BL : IServerPluginBase
	{
		bool IsAdmin(long ID_USER_DATA);
	}

	public interface IUser_BL : IServerPluginBase
	{
		object Login(string login, byte[] passwordHash);
		bool IsAdmin(long ID_USER_DATA);
	}
}
