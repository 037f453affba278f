using System.Collections;

namespace ralraRex.Interfaces
{
	/// <summary>
	/// A business logic published by the server: what every business logic offers over its
	/// objects. The plug-ins reach it by type name through the BL provider.
	/// </summary>
	public interface IServerPluginBase
	{
		IList GetList(IParamSet Params);

		/// <summary>
		/// The one object that matches, or null when none or several match.
		/// </summary>
		object GetObject(IParamSet Params);

		object GetObject(IParamSet Params, bool lazyLoad);

		DomainObject Insert(DomainObject obj);

		void Update(DomainObject obj);

		void Delete(long objectID);
	}
}
