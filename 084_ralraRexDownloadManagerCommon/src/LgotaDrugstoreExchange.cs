/*
 * Runs one pass of the drugstore data exchange each time Run is called. Depending on settings, it
 * pushes local remains and shipments to the remote service, saves new medical appointments
 * locally, and sends closed-appointment responses out and stores the replies. It then sends
 * reserve settings at most once an hour. The push loops ask the remote side for its timestamp,
 * load local data for it, send it, and repeat while the remote accepts. Failures are mostly
 * reported through the Notify event, and every loop stops early once the owning LgotaExchange sets
 * CancelRun.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace ralraRex.DownloadManager.Common
{
	internal class LgotaDrugstoreExchange: ILgotaExchanger
	{
		/// <summary>
		/// Held as the base type; only CancelRun is read from it.
		/// </summary>
		private readonly BaseDownloadManagerService _lgotaExchange;
		private readonly RemoteLgotaDrugstoreService _remote;
		private readonly LgotaDrugstoreService _service;
		private readonly ralraRex.Hosts.LgotaRecipeServiceSettings _settings;
		/// <summary>
		/// Minimum gap between two successful reserve-days sends.
		/// </summary>
		private readonly TimeSpan _reserveDaysTimeout = TimeSpan.FromHours(1);
		/// <summary>
		/// MinValue makes the first Run always send. It is advanced only after a successful send,
		/// so a failure is retried on the next Run.
		/// </summary>
		private DateTime _lastReserveDaysExchange = DateTime.MinValue;

		public LgotaDrugstoreExchange(LgotaExchange lgotaExchange, LgotaDrugstoreService service, RemoteLgotaDrugstoreService remote, ralraRex.Hosts.LgotaRecipeServiceSettings settings)
		{
			_lgotaExchange = lgotaExchange;
			_service = service;
			_remote = remote;
			_settings = settings;
		}


		#region ILgotaExchanger Members

		public string Name
		{
			get { return "Drugstore"; }
		}

		public event EventHandler<LgotaExchangeNotifyEventArgs> Notify;

		#endregion

		private void SendShipment()
		{
			// Counts zero timestamps over the whole loop and is never reset. A first zero is still
			// used as the timestamp; a second one throws, which the general handler reports before
			// stopping.
			int tryCount = 0;
			while (!_lgotaExchange.CancelRun)
			{
				try
				{
					Int64 ts = _remote.ShipmentRequest();
					if (ts == 0)
						tryCount++;
					if (tryCount > 1)
						throw new Exception("Похоже, что данные об отгрузках не могут быть загружены в льготу.");
					string s = _service.LoadShipment(ts);
					if (string.IsNullOrEmpty(s))
						break;

					using (var sr = new StringReader(s))
					{
						var serializer = new MyXmlSerializer<LgotaDrugstoreServiceReference.Shipment>("http://tempuri.org/");
						var shipments = serializer.DeserializeList(sr).ToArray();
						if (shipments.Length == 0)
							break;
						// The last record's TIMESTAMP, not the largest one, is sent as the new
						// position.
						Int64 tsResponse = shipments[shipments.Length-1].TIMESTAMP;
						// A false reply ends the loop. A true reply makes the next pass ask the
						// remote side for its updated timestamp.
						if (!_remote.ShipmentResponse(tsResponse, shipments))
							break;
					}
				}
				catch (ralraRex.Hosts.RemoteLgotaServiceException e)
				{
					OnNotify("{0}: {1}", e.Message, e.InnerException.Message);
					break;
				}
				catch (ralraRex.Hosts.LgotaServiceException e)
				{
					OnNotify("{0}: {1}", e.Message, e.InnerException.Message);
					break;
				}
				catch (Exception e)
				{
					OnNotify("{0}: {1}", string.Format("Ошибка: {0}\n{1}", e.Message, e.StackTrace),
							 e.InnerException != null ? e.InnerException.StackTrace : string.Empty);
					break;
				}
			}
		}

		private void SendRemain()
		{
			int tryCount = 0;
			while (!_lgotaExchange.CancelRun)
			{
				try
				{
					Int64 ts = _remote.RemainRequest();
					if (ts == 0)
						tryCount++;
					if (tryCount > 1)
						throw new Exception("Похоже, что данные об остатках не могут быть загружены в льготу.");
					string s = _service.LoadRemain(ts);
					if (string.IsNullOrEmpty(s))
						break;

					using (var sr = new StringReader(s))
					{
						var serializer = new MyXmlSerializer<LgotaDrugstoreServiceReference.Remain>("http://tempuri.org/");
						var remains = serializer.DeserializeList(sr).ToArray();
						if (remains.Length == 0)
							break;
						Int64 tsResponse = remains[remains.Length-1].TIMESTAMP;
						if (!_remote.RemainResponse(tsResponse, remains))
							break;
						// Per-store timestamps are saved locally only after the remote side has
						// accepted the batch.
						SetRemainStoreTs(remains);
					}
				}
				catch (ralraRex.Hosts.RemoteLgotaServiceException e)
				{
					OnNotify("{0}: {1}", e.Message, e.InnerException.Message);
					break;
				}
				catch (ralraRex.Hosts.LgotaServiceException e)
				{
					OnNotify("{0}: {1}", e.Message, e.InnerException.Message);
					break;
				}
				catch (Exception e)
				{
					OnNotify("{0}: {1}", string.Format("Ошибка: {0}\n{1}", e.Message, e.StackTrace),
							 e.InnerException != null ? e.InnerException.StackTrace : string.Empty);
					break;
				}
			}
		}

		/// <summary>
		/// Keeps the largest TIMESTAMP for each ID_STORE, starting from 0. For store 5 at 10 and 30
		/// and store 7 at 20, it makes two calls: (5, 30) and (7, 20).
		/// </summary>
		private void SetRemainStoreTs(LgotaDrugstoreServiceReference.Remain[] remains)
		{
			Dictionary<Int64, Int64> storeTs = new Dictionary<long, long>();
			foreach (var r in remains)
			{
				if (!storeTs.ContainsKey(r.ID_STORE))
					storeTs.Add(r.ID_STORE, 0);
				if (storeTs[r.ID_STORE] < r.TIMESTAMP)
					storeTs[r.ID_STORE] = r.TIMESTAMP;
			}
			foreach (var kvp in storeTs)
			{
				_service.SetRemainStoreTs(kvp.Key, kvp.Value);
			}
		}

		private void OnNotify(string message, params object[] args)
		{
			// Copying the delegate first stops a handler removed on another thread from causing a
			// call on null.
			var handler = Notify;
			if (handler != null)
				handler(this, new LgotaExchangeNotifyEventArgs(message, args));
		}

		private void SendReserveDays()
		{
			// Example: if the last successful send was 30 minutes ago, the span is within the
			// one-hour timeout and nothing is sent. At 61 minutes, ChangeReserveDays runs.
			TimeSpan span = DateTime.Now - _lastReserveDaysExchange;
			if (span <= _reserveDaysTimeout)
				return;
			if (ChangeReserveDays())
				_lastReserveDaysExchange = DateTime.Now;
		}

		private bool ChangeReserveDays()
		{
			try
			{
				int reserve, delay;
				// With no configuration in the database, nothing is sent and the last-send time
				// stays, so every later Run tries again.
				if (!TryGetReserveDays(out reserve, out delay))
					return false;
				return _remote.ChangeReserveDays(reserve, delay);
			}
			catch (ralraRex.Hosts.RemoteLgotaServiceException e)
			{
				OnNotify("{0}: {1}", e.Message, e.InnerException.Message);
			}
			catch (Exception e)
			{
				OnNotify("{0}: {1}", string.Format("Ошибка: {0}\n{1}", e.Message, e.StackTrace),
						 e.InnerException != null ? e.InnerException.StackTrace : string.Empty);
			}
			return false;
		}

		private bool TryGetReserveDays(out int reserve, out int delay)
		{
			var config = ralraRex.CommonEx.SysOptions.LgotaReserveConfiguration.LoadFromDb();
			if (config != null)
			{
				reserve = config.Reserve;
				delay = config.Delay;
				return true;
			}
			reserve = 0;
			delay = 0;
			return false;
		}

		private void SaveMedAppointments()
		{
			// The loop body runs at most once; the while only skips the work when CancelRun is
			// already set.
			while (!_lgotaExchange.CancelRun)
			{
				var ts = _service.GetMedAppointmentsTs();
				var request = _remote.MedAppointmentRequest(ts);
				// A null reply or a missing array ends the step. An empty array returns without
				// saving anything.
				if (request == null || request.MedAppointments == null)
					break;
				if (request.MedAppointments.Length == 0)
					return;
				using (var sw = new StringWriter())
				{
					// The whole reply object, not only its array, is serialized and handed to the
					// local service as one XML string.
					var serializer = new XmlSerializer(typeof(LgotaDrugstoreServiceReference.MedAppointmentRequestOut), "http://tempuri.org/");
					serializer.Serialize(sw, request);
					string xml = sw.ToString();
					_service.SaveMedAppointments(xml);
				}
				break;
			}
		}

		private void LoadMedAppointments()
		{
			while (!_lgotaExchange.CancelRun)
			{
				try
				{
					OnNotify("Обмен мед. назначениями");
					string xml = _service.LoadMedAppointments();
					if (string.IsNullOrEmpty(xml))
					{
						OnNotify("Мед. назначения не обнаружены");
						break;
					}
					using (var sr = new StringReader(xml))
					{
						var serializer = new MyXmlSerializer<LgotaDrugstoreServiceReference.MedAppointmentResponseClosed>("http://tempuri.org/");
						var tags = serializer.DeserializeList(sr)
							.ToArray();
						if (tags.Length == 0)
							break;
						var responses = _remote.MedAppointmentResponseClosed(tags);
						// Concatenating one zero keeps the result at least 0. For timestamps 12
						// and 40, it is 40.
						long ts = tags.Select(x => x.Timestamp).Concat(new long[1]).Max();
						using (var sw = new StringWriter())
						{
							var serializer2 = new XmlSerializer(typeof(LgotaDrugstoreServiceReference.MedAppointmentResponseClosedOut[]), "http://tempuri.org/");
							serializer2.Serialize(sw, responses);
							// A StringWriter makes the serializer write a UTF-16 declaration,
							// which is stripped before the XML is saved.
							string responseXml = sw.ToString().Replace("<?xml version=\"1.0\" encoding=\"utf-16\"?>", "");

							_service.SaveMedAppointmentOuts(responseXml);
						}
						// The timestamp advances only after the outs are saved, so a failure in
						// between leaves it unchanged.
						_service.SetMedAppointmentOutsTs(ts);
					}
				}
				catch (Exception e)
				{
					OnNotify("{0}: {1}", string.Format("Ошибка: {0}\n{1}", e.Message, e.StackTrace),
							 e.InnerException != null ? e.InnerException.StackTrace : string.Empty);
				}
				break;
			}
			// Sent even when CancelRun skipped the exchange entirely.
			OnNotify("Обмен мед. назначениями завершен");
		}

		public void Run()
		{
			// Order: remains, then shipments, then appointment saving and closed-appointment
			// responses (both under the same flag), and finally reserve days, which no setting
			// switches off.
			if (_settings.SendRemain)
				SendRemain();
			if (_settings.ShipmentAndOrderExchange)
				SendShipment();
			if (_settings.LoadMedAppointments)
				SaveMedAppointments();
			if (_settings.LoadMedAppointments)
				LoadMedAppointments();
			SendReserveDays();
		}
	}
}
