/*
 * Base for clients of a .NET Remoting server. It registers a named TCP channel when built and
 * unregisters it on Dispose, and because it derives from MarshalByRefObject the server can call
 * back into it. The Disposing event lets subclasses release their server connection while the
 * channel still exists.
 */
using System;
using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Threading;

namespace ralraRex.Hosts
{
	public abstract class RemoteClient : MarshalByRefObject, IDisposable
	{
		readonly String _channelName;

		/// <summary>
		/// Returning null gives this object an unlimited remoting lifetime, so the server's
		/// reference to it does not expire between calls.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		protected RemoteClient(String channelName)
		{
			_channelName = channelName;
			// The Full filter level lets incoming calls deserialize object references, and port 0
			// lets the system choose a free port. Registering a second channel with the same name
			// fails, so each channel name serves one live instance.
			BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
			serverProvider.TypeFilterLevel = TypeFilterLevel.Full;
			BinaryClientFormatterSinkProvider clientProvider = new BinaryClientFormatterSinkProvider();
			IDictionary props = new Hashtable();
			props["port"] = 0;
			props["name"] = channelName;
			IChannel channel = new TcpChannel(props, clientProvider, serverProvider);
			ChannelServices.RegisterChannel(channel, false);
		}

		private Action<EventArgs> _onDisposing;

		public event Action<EventArgs> Disposing
		{
			add
			{
				Action<EventArgs> initialHandler = _onDisposing;
				Action<EventArgs> assumedHandler;
				do
				{
					assumedHandler = initialHandler;
					Action<EventArgs> newHandler = (Action<EventArgs>)Delegate.Combine(assumedHandler, value);
					initialHandler = Interlocked.CompareExchange(ref _onDisposing, newHandler, assumedHandler);
				} while (initialHandler != assumedHandler);
			}
			remove
			{
				Action<EventArgs> initialHandler = _onDisposing;
				Action<EventArgs> assumedHandler;
				do
				{
					assumedHandler = initialHandler;
					Action<EventArgs> newHandler = (Action<EventArgs>)Delegate.Remove(assumedHandler, value);
					initialHandler = Interlocked.CompareExchange(ref _onDisposing, newHandler, assumedHandler);
				} while (initialHandler != assumedHandler);
			}
		}

		void OnDisposing(EventArgs e)
		{
			var disposing = _onDisposing;
			if (disposing != null) disposing(e);
		}

		/// <summary>
		/// Handlers run before the channel is unregistered, so they can still reach the server.
		/// </summary>
		public void Dispose()
		{
			OnDisposing(EventArgs.Empty);
			IChannel channel = ChannelServices.GetChannel(_channelName);
			if (channel != null) ChannelServices.UnregisterChannel(channel);
		}
	}
}
