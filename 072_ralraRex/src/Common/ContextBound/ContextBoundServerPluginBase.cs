using System;
using System.Collections;
using ralraRex.Interfaces;

namespace ralraRex.Common.ContextBound
{
	/// <summary>
	/// Base of the server business logic: a context-bound object, so that the context attributes
	/// of a business logic class (access check, transaction) wrap every call made to it.
	/// </summary>
	public abstract class ContextBoundServerPluginBase : ContextBoundObject, IServerPluginBase
	{
		public abstract IList GetList(IParamSet Params);

		public object GetObject(IParamSet Params)
		{
			return GetObject(Params, true);
		}

		public abstract object GetObject(IParamSet Params, bool lazyLoad);

		public abstract DomainObject Insert(DomainObject obj);

		public abstract void Update(DomainObject obj);

		public abstract void Delete(long objectID);

		/// <summary>
		/// Lives as long as the server, when published over remoting.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}
	}
}
