using System;
using System.Collections;
using ralraRex.Common.ConfigSystem;
using ralraRex.Interfaces;

namespace ralraRex.Common
{
	/// <summary>
	/// Hands out the business logic by type or type name, one shared instance each. With an
	/// application server configured (AppServerUrl) the instance is the server's object reached
	/// over remoting under the type's full name; otherwise it is created in this process. Also
	/// gives the database the data layer works with.
	/// </summary>
	public class BLProvider
	{
		private static readonly BLProvider instance = new BLProvider();

		private readonly Hashtable bls = new Hashtable();

		protected BLProvider()
		{
		}

		public static BLProvider Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// The provider of this process (the same as Instance).
		/// </summary>
		public static BLProvider Current
		{
			get { return instance; }
		}

		public string ConnectionString
		{
			get { return Configuration.ConnectionString; }
		}

		public DbProviderType DbProviderType
		{
			get { return Configuration.DbProviderType; }
		}

		public IServerPluginBase GetBL(Type type)
		{
			if (type == null)
				throw new ArgumentNullException("type");
			return GetBL(type.FullName, type);
		}

		/// <summary>
		/// Бизнес-логика типа T.
		/// </summary>
		public T GetBL<T>() where T : IServerPluginBase
		{
			return (T)GetBL(typeof(T));
		}

		public IServerPluginBase GetBL(string typeName)
		{
			if (string.IsNullOrEmpty(typeName))
				throw new ArgumentNullException("typeName");
			return GetBL(typeName, null);
		}

		private IServerPluginBase GetBL(string typeName, Type type)
		{
			lock (bls)
			{
				IServerPluginBase bl = bls[typeName] as IServerPluginBase;
				if (bl != null)
					return bl;
				if (type == null)
					type = Utils.GetType(typeName);
				if (type == null)
					throw new Exception("Тип " + typeName + " не найден");
				string serverUrl = Configuration.Instance.AppServerUrl;
				if (serverUrl != null)
					bl = (IServerPluginBase)Activator.GetObject(type, serverUrl + type.FullName);
				else
					bl = (IServerPluginBase)Activator.CreateInstance(type);
				bls[typeName] = bl;
				return bl;
			}
		}
	}
}
