using System;
using System.Collections;

namespace ralraRex.Interfaces
{
	/// <summary>
	/// Base of a business logic that keeps no objects of its own (it only offers methods, such as
	/// the user profile): its list is empty, it finds nothing, and it refuses to store.
	/// </summary>
	public class ServerPluginBase : MarshalByRefObject, IServerPluginBase
	{
		public virtual IList GetList(IParamSet Params)
		{
			return new ArrayList();
		}

		public object GetObject(IParamSet Params)
		{
			return GetObject(Params, true);
		}

		public virtual object GetObject(IParamSet Params, bool lazyLoad)
		{
			IList list = GetList(Params);
			return list != null && list.Count == 1 ? list[0] : null;
		}

		public virtual DomainObject Insert(DomainObject obj)
		{
			throw new NotSupportedException(GetType().Name + " не хранит объекты");
		}

		public virtual void Update(DomainObject obj)
		{
			throw new NotSupportedException(GetType().Name + " не хранит объекты");
		}

		public virtual void Delete(long objectID)
		{
			throw new NotSupportedException(GetType().Name + " не хранит объекты");
		}

		/// <summary>
		/// Lives as long as the server, when published over remoting.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}
	}
}
