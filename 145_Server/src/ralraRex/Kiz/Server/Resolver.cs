/*
 * Adapts an Autofac container to IResolver, so callers resolve registered types without
 * referencing Autofac.
 */
using Autofac;
using ralraRex.Kiz.Extensions.Bases;

namespace ralraRex.Kiz.Server
{
	public class Resolver : IResolver
	{
		private IContainer container;

		public Resolver(IContainer container)
		{
			this.container = container;
		}


		public T Resolve<T>()
		{
			return container.Resolve<T>();
		}
	}
}
