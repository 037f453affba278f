/*
 * Registers the change-log services with the injector: the user and host info providers, a
 * configuration read from the app config, a writer and serializers chosen from that configuration,
 * and the logger. Only the host provider is a singleton; every other binding is transient, so each
 * resolution builds new objects and the configuration-based factories reload the configuration
 * each time.
 */
using MugenInjection;
using MugenInjection.Core;
using MugenInjection.Interface;
using ralraRex.ChangeLog;
using ralraRex.ChangeLog.Interfaces;
using ralraRex.ChangeLog.Mongo;
using ralraRex.ChangeLog.Mongo.Interfaces;
using ralraRex.ChangeLog.Rest;
using ralraRex.MetaData.ChangeLog;
using ralraRex.Rest.Configurations;
using ralraRex.Serialization;
using ralraRex.Serialization.Interfaces;
using ralraRex.Serialization.Models;
using System;

namespace ralraRex.Client
{
    class ChangeLogModule : InjectorModule
    {
        public override void Load()
        {
            Bind<IUserInfoProvider>().To<UserInfoProvider>().InTransientScope();
            // Built once with true and shared for the injector's lifetime.
            Bind<IHostInfoProvider>().ToMethod(context => new HostInfoProvider(true)).InSingletonScope();
            Bind<IChangeLogConfiguration>().ToMethod<IChangeLogConfiguration>(context =>
            {
                var rs = new AppConfigChangeLogConfiguration();
                // Load fills the settings before the object is returned, so callers get a ready
                // configuration.
                rs.Load();
                return rs;
            }).InTransientScope();

            Bind<IChangeLogWriter>().ToMethod<IChangeLogWriter>(context =>
            {
                var config = context.Injector.Get<IChangeLogConfiguration>();

                // Only the MongoDb and Rest values are handled; each loads its own settings before
                // building the writer.
                switch (config.LogWriter)
                {
                    case TypeLogWriter.MongoDb:
                        var mongoConfig = new AppConfigMongoConfiguration();
                        mongoConfig.Load();
                        return new MongoWriter(mongoConfig);
                    case TypeLogWriter.Rest:
                        var restConfig = new AppConfigRestConfiguration("ChangeLog.Rest");
                        restConfig.Load();
                        return new RestWriter(restConfig);
                    default:
                        // Any other LogWriter value fails resolution instead of returning null.
                        throw new ArgumentOutOfRangeException("LogWriter");
                }
            }).InTransientScope();

            Bind<IEntitySerializer>().ToMethod<IEntitySerializer>(context =>
            {
                var config = context.Injector.Get<IChangeLogConfiguration>();

                // With compression on, JSON output is wrapped by ZipSerializer using the
                // configured CompressionMode.
                if (config.UseCompression)
                    return new ZipSerializer(new JsonSerializer(), config.CompressionMode);
                else
                    return new JsonSerializer();
            }).InTransientScope();

            // Unlike the unkeyed binding, the Zip key always yields a compressing serializer,
            // whatever UseCompression says.
            Bind<IEntitySerializer>().ToMethod<IEntitySerializer>(context =>
            {
                var config = context.Injector.Get<IChangeLogConfiguration>();

                return new ZipSerializer(new JsonSerializer(), config.CompressionMode);
            }).InTransientScope().KeyedBinding(ContentType.Zip);

            Bind<IEntitySerializer>().To<JsonSerializer>().InTransientScope().KeyedBinding(ContentType.Json);

            Bind<IChangeLogger>().To<ChangeLogger>().InTransientScope();
        }
    }
}
