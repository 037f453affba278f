/*
 * Builds the Autofac registrations for the service, its controller, the resolver and two caches.
 * Each Build call returns a new container, so the caches are single instances only within that
 * container.
 */
using Autofac;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Caches;
using ralraRex.Kiz.Processes.EfApiProcess;

namespace ralraRex.Kiz.Server.BaseServer
{
	public class AutofacConfig
	{
		public static IContainer Container { get; private set; }

		public static IContainer Build()
		{
			ContainerBuilder builder = new ContainerBuilder();

			// Процессы
			builder.RegisterType<GTINEfApiService>();


			//container
			builder.RegisterType<Resolver>().As<IResolver>();

			// Контроллеры
			builder.RegisterType<GTINEfApiController>();


			// Кеши
			builder.RegisterType<GTINCaches>().SingleInstance();
			// Registered through As, so this cache is resolved as IDocumentCache and not by its
			// own type.
			builder.RegisterType<GTINDocumentCache>().As<IDocumentCache>().SingleInstance();
			IContainer container = builder.Build();
			return container;
		}

	}
}
