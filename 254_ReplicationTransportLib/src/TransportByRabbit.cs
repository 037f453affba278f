/*
 * Moves replication session files through RabbitMQ. Outgoing packets are published to an exchange,
 * either to everyone or by routing key, and incoming ones are pulled from this node's queue and
 * written under the local raw-data store. Connection settings come from three access points cached
 * in static fields by Init, so Init must run before any send or channel call. Import pulls
 * messages one by one, unzips each body into a ReplTransportPacket and decodes its
 * ContentSessionFile. It saves the file only when IsEnableSaveToLocalStore approves the sender.
 * All state is static and shared by every caller in the process.
 */
using ReplicationLib;
using System;
using RabbitMQ.Client;
using System.Collections.Generic;
using Ionic.Zip;
using Newtonsoft.Json;
using System.IO;
using System.Linq;
using ralraRex.Replication;

namespace ReplicationTransportLib
{
	public class TransportByRabbit
	{
		/// <summary>
		/// Opened by CreateChannelMe and left open for the returned channel until Destroy disposes
		/// it.
		/// </summary>
		static IConnection connectionImport;
		/// <summary>
		/// Replaced by each CreateChannelError call and disposed by Destroy.
		/// </summary>
		static IConnection connectionError;
		/// <summary>
		/// Loaded by Init from RABBIT_ME; describes this node's incoming queue.
		/// </summary>
		static ACCESS_POINT_DTO mAccessPointMe = null;
		/// <summary>
		/// Loaded by Init from RABBIT_ALL; used only by SendMessageAll.
		/// </summary>
		static ACCESS_POINT_DTO mAccessPointAll = null;
		/// <summary>
		/// Loaded by Init from RABBIT_TARGET; used only by SendMessageTarget.
		/// </summary>
		static ACCESS_POINT_DTO mAccessPointTarget = null;

		public static void Init()
		{
			// Each record is loaded only while its field is null, so repeated Init calls reuse the
			// cache until InvalidateInit clears it.
			if (mAccessPointMe == null) {
				// Входящая точка доступа
				mAccessPointMe = ACCESS_POINT_DAL.Load("RABBIT_ME");
			}

			if (mAccessPointAll == null) {
				// Исходящая точка доступа - всем, кому необходимо
				mAccessPointAll = ACCESS_POINT_DAL.Load("RABBIT_ALL");
			}

			if (mAccessPointTarget == null) {
				// Исходящая точка доступа - цель
				mAccessPointTarget = ACCESS_POINT_DAL.Load("RABBIT_TARGET");
			}
		}

		public static void InvalidateInit()
		{
			// The next Init call reloads all three access points.
			mAccessPointMe = null;
			mAccessPointAll = null;
			mAccessPointTarget = null;
		}

		public static void Destroy()
		{
			// The null checks let Destroy be called repeatedly, or before any channel was created.
			if (connectionImport != null) {
				connectionImport.Dispose();
				connectionImport = null;
			}
			if (connectionError != null) {
				connectionError.Dispose();
				connectionError = null;
			}
		}

		public static void SendMessageAll(byte[] messageBodyBytes)
		{
			// mAccessPointAll is set only by Init, so Init must have run first.
			ACCESS_POINT_Domain accessPoint = ACCESS_POINT_Domain.Create(mAccessPointAll);

			var factory = new ConnectionFactory() {
				HostName = accessPoint.RABBIT_HOST,
				Port = accessPoint.RABBIT_PORT,
				VirtualHost = accessPoint.RABBIT_VIRTUAL_HOST,
				UserName = accessPoint.RABBIT_USER,
				Password = accessPoint.RABBIT_PASSWORD,
			};

			// Each timeout overrides the client default only when configured. Connection and
			// socket values are milliseconds and the heartbeat is seconds, e.g. a
			// RequestedHeartbeat of 30 gives TimeSpan.FromSeconds(30).
			factory.RequestedConnectionTimeout = accessPoint.RequestedConnectionTimeout.HasValue ? TimeSpan.FromMilliseconds(accessPoint.RequestedConnectionTimeout.Value) : factory.RequestedConnectionTimeout;
			factory.SocketReadTimeout = accessPoint.SocketReadTimeout.HasValue ? TimeSpan.FromMilliseconds(accessPoint.SocketReadTimeout.Value) : factory.SocketReadTimeout;
			factory.SocketWriteTimeout = accessPoint.SocketWriteTimeout.HasValue ? TimeSpan.FromMilliseconds(accessPoint.SocketWriteTimeout.Value) : factory.SocketWriteTimeout;
			factory.RequestedHeartbeat = accessPoint.RequestedHeartbeat.HasValue ? TimeSpan.FromSeconds(accessPoint.RequestedHeartbeat.Value) : factory.RequestedHeartbeat;

			// A new connection is opened and closed for every message; nothing is kept between
			// sends.
			using (var connection = factory.CreateConnection())
			using (var channel = connection.CreateModel()) {
				var properties = channel.CreateBasicProperties();
				// Persistent asks the broker to write the message to disk, so it can outlive a
				// broker restart on a durable queue.
				properties.Persistent = true;

				// Empty routing key: which queues get the message depends only on the exchange's
				// bindings.
				channel.BasicPublish(
					accessPoint.RABBIT_EXCHANGE_NAME,
					"",
					properties,
					messageBodyBytes);
			}
		}

		public static void SendMessageTarget(string routingKey, byte[] messageBodyBytes)
		{
			ACCESS_POINT_Domain accessPoint = ACCESS_POINT_Domain.Create(mAccessPointTarget);

			var factory = new ConnectionFactory() {
				HostName = accessPoint.RABBIT_HOST,
				Port = accessPoint.RABBIT_PORT,
				VirtualHost = accessPoint.RABBIT_VIRTUAL_HOST,
				UserName = accessPoint.RABBIT_USER,
				Password = accessPoint.RABBIT_PASSWORD,
			};

			factory.RequestedConnectionTimeout = accessPoint.RequestedConnectionTimeout.HasValue ? TimeSpan.FromMilliseconds(accessPoint.RequestedConnectionTimeout.Value) : factory.RequestedConnectionTimeout;
			factory.SocketReadTimeout = accessPoint.SocketReadTimeout.HasValue ? TimeSpan.FromMilliseconds(accessPoint.SocketReadTimeout.Value) : factory.SocketReadTimeout;
			factory.SocketWriteTimeout = accessPoint.SocketWriteTimeout.HasValue ? TimeSpan.FromMilliseconds(accessPoint.SocketWriteTimeout.Value) : factory.SocketWriteTimeout;
			factory.RequestedHeartbeat = accessPoint.RequestedHeartbeat.HasValue ? TimeSpan.FromSeconds(accessPoint.RequestedHeartbeat.Value) : factory.RequestedHeartbeat;

			using (var connection = factory.CreateConnection())
			using (var channel = connection.CreateModel()) {
				var properties = channel.CreateBasicProperties();
				properties.Persistent = true;

				// The routing key picks which bound queues receive the message.
				channel.BasicPublish(
					accessPoint.RABBIT_EXCHANGE_NAME,
					routingKey,
					properties,
					messageBodyBytes);
			}
		}

		/// <summary>
		/// Set by CreateChannelMe; GetQueueNameMe returns null until that has run.
		/// </summary>
		static string mQueueNameMe { get; set; }
		public static IModel CreateChannelMe()
		{
			ACCESS_POINT_Domain accessPoint = ACCESS_POINT_Domain.Create(mAccessPointMe);

			var factory = new ConnectionFactory() {
				HostName = accessPoint.RABBIT_HOST,
				Port = accessPoint.RABBIT_PORT,
				VirtualHost = accessPoint.RABBIT_VIRTUAL_HOST,
				UserName = accessPoint.RABBIT_USER,
				Password = accessPoint.RABBIT_PASSWORD,
			};

			mQueueNameMe = accessPoint.RABBIT_QUEUE_NAME;

			//listen to avoid timeout on long queue processing
			factory.RequestedConnectionTimeout = accessPoint.RequestedConnectionTimeout.HasValue ? TimeSpan.FromMilliseconds(accessPoint.RequestedConnectionTimeout.Value) : factory.RequestedConnectionTimeout;
			factory.SocketReadTimeout = accessPoint.SocketReadTimeout.HasValue ? TimeSpan.FromMilliseconds(accessPoint.SocketReadTimeout.Value) : factory.SocketReadTimeout;
			factory.SocketWriteTimeout = accessPoint.SocketWriteTimeout.HasValue ? TimeSpan.FromMilliseconds(accessPoint.SocketWriteTimeout.Value) : factory.SocketWriteTimeout;
			factory.RequestedHeartbeat = accessPoint.RequestedHeartbeat.HasValue ? TimeSpan.FromSeconds(accessPoint.RequestedHeartbeat.Value) : factory.RequestedHeartbeat;

			// The connection is kept in a static field because the returned channel lives on it;
			// only Destroy closes it.
			connectionImport = factory.CreateConnection();

			return connectionImport.CreateModel();
		}

		public static string GetQueueNameMe()
		{
			return mQueueNameMe;
		}

		/// <summary>
		/// Set by CreateChannelError and returned by GetQueueNameError.
		/// </summary>
		static string mQueueNameError { get; set; }
		public static IModel CreateChannelError()
		{
			ACCESS_POINT_Domain accessPoint = ACCESS_POINT_Domain.Create(mAccessPointMe);

			var factory = new ConnectionFactory() {
				HostName = accessPoint.RABBIT_HOST,
				Port = accessPoint.RABBIT_PORT,
				VirtualHost = accessPoint.RABBIT_VIRTUAL_HOST,
				UserName = accessPoint.RABBIT_USER,
				Password = accessPoint.RABBIT_PASSWORD
			};

			mQueueNameError = accessPoint.RABBIT_QUEUE_NAME;

			//listen to avoid timeout on long queue processing
			factory.RequestedConnectionTimeout = accessPoint.RequestedConnectionTimeout.HasValue ? TimeSpan.FromMilliseconds(accessPoint.RequestedConnectionTimeout.Value) : factory.RequestedConnectionTimeout;
			factory.SocketReadTimeout = accessPoint.SocketReadTimeout.HasValue ? TimeSpan.FromMilliseconds(accessPoint.SocketReadTimeout.Value) : factory.SocketReadTimeout;
			factory.SocketWriteTimeout = accessPoint.SocketWriteTimeout.HasValue ? TimeSpan.FromMilliseconds(accessPoint.SocketWriteTimeout.Value) : factory.SocketWriteTimeout;
			factory.RequestedHeartbeat = accessPoint.RequestedHeartbeat.HasValue ? TimeSpan.FromSeconds(accessPoint.RequestedHeartbeat.Value) : factory.RequestedHeartbeat;

			// The previous error connection is disposed before being replaced, so repeated calls
			// keep only one open.
			if (connectionError != null) {
				connectionError.Dispose();
			}
			connectionError = factory.CreateConnection();
			return connectionError.CreateModel();
		}

		public static string GetQueueNameError()
		{
			return mQueueNameError;
		}

		public static IEnumerable<BasicGetResult> LoadMessageList(IModel channel, String queueName)
		{
			// Lazy iterator: each BasicGet runs only when the caller advances, so messages are
			// fetched one at a time as they are processed.
			BasicGetResult lastResult = null;
			do {
				// autoAck false leaves each message unacknowledged until the caller acks it; the
				// loop ends at the first null result, when the queue is empty.
				lastResult = channel.BasicGet(queueName, false);
				if (lastResult != null)
					yield return lastResult;
			} while (lastResult != null);
		}

		public static void Import(IModel channel, String queueName)
		{
			var serializer = new ReplSessionFileToReplTransportPacket();

			foreach (BasicGetResult message in LoadMessageList(channel, queueName)) {
				// The body must be a zip holding Content.json whose text is a serialized
				// ReplTransportPacket.
				var txt = serializer.Unzip(message.Body.ToArray());

				ReplTransportPacket aInfo = JsonConvert.DeserializeObject<ReplTransportPacket>(txt, serializer.JsonSettings);
				var aContent = JsonConvert.DeserializeObject<ContentSessionFile>(aInfo.Container.Content, serializer.JsonSettings);
				// GetFileName drops any directory part of the sender-supplied name, so the file is
				// written directly inside aFolder.
				string aFileName = Path.GetFileName(aContent.FileName);
				FileSession aFileSessionInfo = new FileSession(aFileName);
				ReplLog.Trace("Из очереди получен файл сессии: {0}", aFileSessionInfo.FileName);
				if (IsEnableSaveToLocalStore(aFileSessionInfo)) {
					// A name FileSession cannot parse (IsOK false) is stored in the root of the
					// raw-data store rather than a per-sender folder.
					string locGlobalCodeFrom = aFileSessionInfo.IsOK ? aFileSessionInfo.GlobalCodeFrom : "";
					string aFolder = Path.Combine(ReplicationConfigManager.LocalStoreRawDataPath, locGlobalCodeFrom);
					string aFilePath = Path.Combine(aFolder, aFileName);

					byte[] bytes = Convert.FromBase64String(aContent.Body);

					if (!Directory.Exists(aFolder)) {
						Directory.CreateDirectory(aFolder);
					}

					ReplLog.Trace("Сохранить на диск файл сессии: {0}", aFilePath);
					// Any existing file of that name is removed first, so a resent session
					// replaces the older copy.
					ReplicationUtils.DeleteFile(aFilePath);
					File.WriteAllBytes(aFilePath, bytes);
				}
				// Acked whether saved or skipped, so messages from rejected senders leave the
				// queue too. If anything above throws, this message stays unacked and the
				// exception ends the loop.
				channel.BasicAck(message.DeliveryTag, false);
			}
		}

		public static bool IsEnableSaveToLocalStore(FileSession aFileSessionInfo)
		{
			string locGlobalCodeFrom = aFileSessionInfo.IsOK ? aFileSessionInfo.GlobalCodeFrom : "";
			// Files sent by this node itself are never saved; the comparison ignores case.
			if (ReplicationConfigManager.Me.GLOBAL_CODE.Equals(locGlobalCodeFrom, StringComparison.OrdinalIgnoreCase))
				return false;

			// Example: sender code ABC matches an active partner with GLOBAL_CODE abc. Any model
			// other than Two is then saved, while model Two is saved only if one matching partner
			// has IMPORT_REST set.
			var activeReplicationConfigList = ReplicationConfigManager.RcActivePartnerList.Where(x => x.GLOBAL_CODE.Equals(locGlobalCodeFrom, StringComparison.OrdinalIgnoreCase)).ToList();
			if (activeReplicationConfigList.Any()) {
				if (EReplicationModel.Two != aFileSessionInfo.Model)
					return true;

				return activeReplicationConfigList.Any(x => x.IMPORT_REST);
			}

			return false;
		}

		public static void ImportRawData(ReplTransportProviderData replTransportProviderData)
		{
			ReplLog.Info("Загрузка файлов из Очереди раббит");

			// Order matters: Init loads the access point CreateChannelMe reads, CreateChannelMe
			// sets the queue name GetQueueNameMe returns, and Destroy closes the connection the
			// channel was opened on.
			Init();
			var channel = CreateChannelMe();
			var queueName = GetQueueNameMe();
			Import(channel, queueName);
			Destroy();
		}
	}
}
