/*
 * Registers the change-log services with the MugenInjection container. HostInfoProvider is one
 * shared instance, and every other binding creates a new object on each request. The configuration
 * is reloaded from the application config on every request. The writer and serializer factories
 * each resolve it to choose their implementation.
 */
using System;
using ralraRex.ChangeLog;
using ralraRex.ChangeLog.Interfaces;
using ralraRex.ChangeLog.Mongo;
using ralraRex.ChangeLog.Rest;
using ralraRex.MetaData.ChangeLog;
using ralraRex.Rest.Configurations;
using MugenInjection;
using MugenInjection.Core;
using ralraRex.Serialization;
using ralraRex.Serialization.Interfaces;

namespace ralraRex.UpdateServer.Common.Ioc
{
    internal class ChangeLogModule : InjectorModule
    {
        public override void Load()
        {
            Bind<IUserInfoProvider>().To<UserInfoProvider>().InTransientScope();
            Bind<IHostInfoProvider>().ToMethod(context => new HostInfoProvider(true)).InSingletonScope();
            Bind<IChangeLogConfiguration>().ToMethod(context =>
            {
                var result = new AppConfigChangeLogConfiguration();
                result.Load();
                return result;
            }).InTransientScope();
            // The LogWriter setting chooses MongoDB storage or HTTP through REST, each with its
            // own settings loaded from the application config. The REST settings come from the
            // section named ChangeLog.Rest, and any other LogWriter value throws.
            Bind<IChangeLogWriter>().ToMethod<IChangeLogWriter>(context =>
            {
                var logConfig = context.Injector.Get<IChangeLogConfiguration>();
                switch (logConfig.LogWriter)
                {
                    case TypeLogWriter.Mongo:
                        var mongoConfig = new AppConfigMongoConfiguration();
                        mongoConfig.Load();
                        return new MongoWriter(mongoConfig);
                    case TypeLogWriter.Http:
                        var restConfig = new AppConfigRestConfiguration("ChangeLog.Rest");
                        restConfig.Load();
                        return new RestWriter(restConfig);
                    default:
                        throw new ArgumentOutOfRangeException("LogWriter");
                }
            }).InTransientScope();
            // When UseCompression is set, the JSON serializer is wrapped in ZipSerializer with the
            // configured compression mode; otherwise plain JSON is used.
            Bind<IEntitySerializer>().ToMethod<IEntitySerializer>(context =>
            {
                var logConfig = context.Injector.Get<IChangeLogConfiguration>();
                if (logConfig.UseCompression)
                {
                    return new ZipSerializer(new JsonSerializer(), logConfig.CompressionMode);
                }
                return new JsonSerializer();
            }).InTransientScope();
            Bind<IChangeLogger>().To<ChangeLogger>().InTransientScope();
        }
    }
}
