/*
 * Runs as a child of a parent process: it reads the parent's PID and an HTTP port from the command
 * line, and reaches the parent's ISkladAPIService over an IPC remoting channel named after that
 * PID. That proxy becomes the source of database connection strings. The process then hosts
 * SkladAPIService over HTTP, notifies the parent, polls until the parent exits and closes its
 * hosts. The static host list is the shared state: GetDefault's host is added to it, OnStart opens
 * it and OnStop closes it, in that order.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization.Formatters;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;
using ralraRex.UpdateServer;
using System;

namespace ralraRex.SkladAPI
{
    internal static class Program
    {
        static readonly List<ServiceHost> _hosts = new List<ServiceHost>();

        static void Main(string[] args)
        {
            var cultureInfo = CultureInfo.CreateSpecificCulture("ru-RU");
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;

            // Expects the parent PID in args[0] and the port in args[1]. Missing or non-numeric
            // values end the process without any message.
            if (args == null || args.Length < 2)
                return;

            int pid;
            if (!int.TryParse(args[0], out pid))
                return;

            int port;
            if (!int.TryParse(args[1], out port))
                return;

            // GetProcessById throws if no process has this ID, and nothing here catches it, so
            // Main ends before any channel exists.
            var parent = Process.GetProcessById(pid);

            // TypeFilterLevel.Low limits which types the binary formatter deserializes on the
            // server side of this channel.
            var srvPrv = new BinaryServerFormatterSinkProvider();
            srvPrv.TypeFilterLevel = TypeFilterLevel.Low;
            var clientPrv = new BinaryClientFormatterSinkProvider();

            var properties = new System.Collections.Hashtable();
            properties["port"] = 0;
            // The {0:#} format writes the PID without separators or decimals, so PID 4312 gives
            // SkladApiClientChannel4312.
            properties["name"] = string.Format("SkladApiClientChannel{0:#}", pid);

            IChannel channel = new IpcChannel(
                properties,
                clientPrv, // Клиентский поставщик
                srvPrv     // Серверный поставщик
            );

            ralraRex.UpdateServer.ISkladAPIService server;

            try
            {
                ChannelServices.RegisterChannel(channel, false);

                // Activator.GetObject only builds a proxy for the parent's endpoint, which is also
                // named by PID, so a wrong name shows up only on the first real call.
                server = (ralraRex.UpdateServer.ISkladAPIService)Activator.GetObject(
                    typeof(ralraRex.UpdateServer.ISkladAPIService),
                    string.Format("ipc://SkladAPIServiceChannel{0:#}/SkladAPIService", pid));


                // As the process-wide provider, it sends every ConnectionString read through this
                // proxy to the parent.
                var prov = new RemoteConfigConnectionStringProvider(server);
                ralraRex.MetaData.Server.ConnectionStringProvider.Current = prov;
            }
            catch
            {
                // A failure while registering the channel or building the proxy ends the process
                // without telling the parent, because no proxy exists yet to report through.
                return;
            }

            // The host must be in the list before OnStart runs, since OnStart opens only what the
            // list holds. GetDefault is outside the try, so its exceptions end Main.
            _hosts.Add(GetDefault(port));

            OnStart(server);
            // Started is sent even when a host failed to open; in that case OnStart has already
            // sent an Error with the exception message.
            server.Notify(new ServiceNotifyEventArgs("SkladAPI", ServiceNotifyEvent.Started));

            // Polled: under Mono WaitForExit returns at once for a process that is not this one's child.
            while (!parent.HasExited) Thread.Sleep(1000);

            // Reached only after the parent has exited. Once the hosts are closed, Main returns
            // and the process ends.
            OnStop(server);
        } // Main

        /// <summary>
        /// Builds the host for SkladAPIService on localhost at the given port under the SkladAPI
        /// path. It adds a metadata behavior, a MEX endpoint at "mex" and the service endpoint at
        /// the base address.
        /// </summary>
        private static ServiceHost GetDefault(int port)
        {
            var ret = new ServiceHost(typeof(SkladAPIService), new[] { new System.Uri(string.Format("http://localhost:{0:#}/SkladAPI", port)) });
            ret.Description.Behaviors.Add(new ServiceMetadataBehavior());

            // This constructor reads the binding settings from configuration by name and throws if
            // no binding has that name.
            var bind = new BasicHttpBinding("BasicHttpBinding_ISkladAPIService");

            ret.AddServiceEndpoint(typeof(IMetadataExchange), MetadataExchangeBindings.CreateMexHttpBinding(), "mex");
            ret.AddServiceEndpoint(typeof(ISkladAPIService), bind, "");

            return ret;
        }

        /// <summary>
        /// Closes every host that is not already Closed or Faulted. A failed Close is reported to
        /// the parent and followed by Abort, and any error from Abort is swallowed.
        /// </summary>
        private static void OnStop(ralraRex.UpdateServer.ISkladAPIService server)
        {
            foreach (var host in _hosts)
            {
                if (host.State != CommunicationState.Closed
                    && host.State != CommunicationState.Faulted)
                    try
                    {
                        host.Close();
                    }
                    catch (Exception ex)
                    {
                        server.Notify(new ServiceNotifyEventArgs("SkladAPI", ServiceNotifyEvent.Error, ex.Message));

                        try
                        {
                            host.Abort();
                        }
                        catch // Эксепшена быть не должно, но все же
                        {
                        }
                    }
            }
        } // OnStop

        /// <summary>
        /// Opens each host in turn. A failure is reported to the parent with its message, the host
        /// is aborted, and the loop goes on with the remaining hosts.
        /// </summary>
        private static void OnStart(ralraRex.UpdateServer.ISkladAPIService server)
        {
            foreach (ServiceHost host in _hosts)
            {
                try
                {
                    host.Open();
                }
                catch (Exception ex)
                {
                    server.Notify(new ServiceNotifyEventArgs("SkladAPI", ServiceNotifyEvent.Error, ex.Message));

                    try
                    {
                        host.Abort();
                    }
                    catch // Эксепшена быть не должно, но все же
                    {
                    }
                }
            }
        } // OnStart
    } // class Program
} // namespace ralraRex.SkladAPI
