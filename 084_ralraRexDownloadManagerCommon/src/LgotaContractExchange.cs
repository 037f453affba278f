/*
 * Runs one pass of a data exchange between a remote service and a local accounting service. Run
 * reads three settings flags and calls steps in a fixed order: agreements and operational offers,
 * then programs and the state-contract import, then contracts and orders. Each exchange loop pulls
 * a batch from _remote, serializes each item to XML, hands it to _service and sends per-item OK or
 * ERR codes back. The loop repeats until a batch is empty, an error occurs or CancelRun is set.
 * Problems are reported through the Notify event rather than rethrown, and _timestamp limits
 * program requests to one run per 24 hours.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Server;
using ralraRex.DownloadManager.Common.LgotaContractServiceReference;
using ralraRex.DownloadManager.Common.Lgota;
using ralraRex.DownloadManager.Common.Validation;
using ralraRex.Hosts;
using ralraRex.MetaData.Core;

namespace ralraRex.DownloadManager.Common
{
	internal class LgotaContractExchange : ILgotaExchanger
	{
		/// <summary>
		/// 24 * 3600 * 1000 = 86,400,000 ms, one day. ProgramExchange returns at once if less time
		/// than this has passed since _timestamp.
		/// </summary>
		private const long ProgramRequestPeriodMilliseconds = 24 * 3600 * 1000;

		private readonly GosContractImport _gosContractImport;
		private readonly OperationalOfferImport _operationalOfferImport;
		private readonly AgreementImport _agreementImport;

		private readonly LgotaExchange _lgotaExchange;
		private readonly RemoteLgotaContractService _remote;
		private readonly LgotaContractService _service;
		private readonly LgotaRecipeServiceSettings _settings;
		/// <summary>
		/// Starting at DateTime.MinValue makes the first ProgramExchange call pass the 24-hour
		/// check, since the gap from MinValue is far above one day.
		/// </summary>
		private DateTime _timestamp = DateTime.MinValue;

		public LgotaContractExchange(LgotaExchange lgotaExchange, LgotaContractService service, RemoteLgotaContractService remote, LgotaRecipeServiceSettings settings)
		{
			_lgotaExchange = lgotaExchange;
			_service = service;
			_remote = remote;
			_settings = settings;

			// All three import helpers get the same remote client that the exchange loops use, so
			// they share its connection settings.
			_gosContractImport = new GosContractImport(_remote);
			_operationalOfferImport = new OperationalOfferImport(_remote);
			_agreementImport = new AgreementImport(_remote);
		}

		public string Name
		{
			get { return "Contract"; }
		}

		/// <summary>
		/// Serializes the order to XML and imports it with the Es-to-goods id map. It then reserves
		/// the order's goods; reservation runs only if the import did not throw. A service or other
		/// failure is reported through Notify and returned as an "ERR" status carrying the message,
		/// for OrderExchange to send back.
		/// </summary>
		private LgotaOrderImportStatus ImportOrder(Guid idOrderGlobal, Order order, Dictionary<Guid, long> esToIdGoods)
		{
			try
			{
				string xml;

				using (StringWriter writer = new StringWriter())
				{
					// The XmlSerializer is built with the same default namespace as in the other
					// Import methods here, so the XML _service receives is shaped the same way for
					// every type.
					XmlSerializer serializer = new XmlSerializer(typeof (Order), "http://tempuri.org/");
					serializer.Serialize(writer, order);

					xml = writer.ToString();

					_service.ImportOrder(idOrderGlobal, xml, esToIdGoods);
					_service.ReserveOrder(idOrderGlobal);
				}

				return new LgotaOrderImportStatus(idOrderGlobal.ToString(), "OK", null);
			}
			catch (LgotaServiceException ex)
			{
				Logger.InfoException(ex);
				var msg = string.Format("{0}: {1}", ex.Message, ex.InnerException.Message);

				OnNotify(msg);
				return new LgotaOrderImportStatus(idOrderGlobal.ToString(), "ERR", msg);
			}
			catch (Exception ex)
			{
				var err = string.Format("Ошибка: {0}\n{1}", ex.Message, ex.StackTrace);
				OnNotify("{0}: {1}", err, ex.InnerException != null ? ex.InnerException.StackTrace : string.Empty);

				return new LgotaOrderImportStatus(idOrderGlobal.ToString(), "ERR", err);
			}
		}

		/// <summary>
		/// Repeats the request, validate, import, respond cycle until GetOrderInfo reports no
		/// changed orders, CancelRun is set or any exception ends the loop. _service.OrderTimestamp
		/// moves forward after each batch that produced changes.
		/// </summary>
		private void OrderExchange()
		{
			/**
			 *	005.1.1. РОЗ запрашивает с сервера новые заказы (Order) на препараты из государственного контракта - продолжаем пока кажет не придет пустой список [РЕАЛИЗОВАНО]
			 *	005.1.2. Предварительная валидация данных заказа [РЕАЛИЗОВАНО]
			 *	005.1.3. Сохранение заказа в учетной системе РЗ [РЕАЛИЗОВАНО]
			 *	005.1.4. Резервирование препаратов заказа в учетной системе РЗ [РЕАЛИЗОВАНО]
			 *	005.1.5. Ответ с сервера разработчикам УС РЗ о результатах обработки заказа [РЕАЛИЗОВАНО]
			 *	005.1.6. Запрос статусов заказов в учетной системе РЗ [РЕАЛИЗОВАНО]
			 *	005.1.7. Передача статуса заказа в МиАЦ [РЕАЛИЗОВАНО]
			 */
			while (!_lgotaExchange.CancelRun)
			{
				try
				{
					Order[] orders = _remote.OrderRequest();

					// Предварительная валидация данных заказа
					var ordersValidation = new LgotaOrdersValidation();
					
					// orders is passed by ref, so the loops below work on whatever array the
					// validator leaves. Orders that failed validation are reported through
					// ordersValidation.Result instead.
					ordersValidation.ValidateObject(ref orders);

					// Gathers an (Es guid, goods code) pair for every order item, so all goods ids
					// are looked up in one call. A malformed CEs makes Guid.Parse throw, and the
					// general catch then ends the loop.
					var esg = new List<EsToGoods>();

					foreach (Order order in orders)
					{
						if (order.OrderItems != null)
							esg.AddRange(order.OrderItems.Select(item => new EsToGoods(Guid.Parse(item.Goods.CEs), item.Goods.Code)));
					}

					var dataManager = new ImportValidationDataManager(null);

					// The map is keyed by IdEs. If two returned entries share an IdEs,
					// ToDictionary throws and the general catch ends the loop.
					var idGoodsByEs = dataManager.GetIdGoodsByEs(esg).ToDictionary(item => item.Key.IdEs, item => item.Value);

					var failed = new Dictionary<Guid, LgotaOrderImportStatus>();

					foreach (Order order in orders)
					{
						// Orders whose id resolves to Guid.Empty are not imported and get no entry
						// in failed.
						Guid idOrderGlobal = Utils.GetGuid(order.IdOrderGlobal);

						if (idOrderGlobal != Guid.Empty)
						{
							var status = ImportOrder(idOrderGlobal, order, idGoodsByEs);
							if (status.Code == "ERR")
							{
								// Only failures are recorded here; successfully imported orders
								// get no entry in result unless validation reported them.
								failed[idOrderGlobal] = status;
							}
						}
					}

					// Validation outcomes are keyed by order guid first, and import failures then
					// overwrite any entry with the same guid. For example, if validation listed A
					// and the import of B failed, result holds A and B.
					var result = ordersValidation
								.Result
								.ToDictionary(item => Utils.GetGuid(item.Id), item => new LgotaOrderImportStatus(item.Id, item.Code, item.Note));

					foreach (var failure in failed)
					{
						result[failure.Key] = failure.Value;
					}

					// The stored mark is read before GetOrderInfo so that the query covers only
					// changes newer than the last handled batch.
					long timestamp = _service.OrderTimestamp;

					Guid[] idOrders = new Guid[result.Keys.Count];
					result.Keys.CopyTo(idOrders, 0);

					LgotaOrderInfo[] changed = _service.GetOrderInfo(idOrders, timestamp);

					// This is the normal exit of the loop: once nothing has changed since the
					// mark, no response is sent and the timestamp is not touched.
					if (changed.Length == 0)	// Запрос о некорректных заказах завершен
					{
						break;
					}

					if (!string.IsNullOrEmpty(ordersValidation.Message))	// Остались записи которые не прошли валидацию
					{
						OnNotify(ordersValidation.Message);
					}

					OrderResponse[] responses = GetResponse(result, changed);

					// Отсылаем подтверждение заказов в МиАЦ
					_remote.OrderResponse(responses);

					// The first row's timestamp is taken as the new mark. It is stored only when
					// greater than the old one, so this code never moves OrderTimestamp backwards.
					long lastTimestamp = changed[0].Timestamp;

					if (lastTimestamp > timestamp)
					{
						_service.OrderTimestamp = lastTimestamp;
					}
				}
				catch (RemoteLgotaServiceException ex)
				{
					// Remote errors, local service errors and any other exception all stop the
					// order loop after a Notify.
					Logger.InfoException(ex);
					OnNotify("{0}: {1}", ex.Message, ex.InnerException.Message);
					break;
				}
				catch (LgotaServiceException ex)
				{
					Logger.InfoException(ex);
					OnNotify("{0}: {1}", ex.Message, ex.InnerException.Message);
					break;
				}
#pragma warning disable 168
				catch (Exception ex)
				{
					OnNotify("{0}: {1}", string.Format("Ошибка: {0}\n{1}", ex.Message, ex.StackTrace), ex.InnerException != null ? ex.InnerException.StackTrace : string.Empty);
					break;
				}
#pragma warning restore 168
			}
		}

		/// <summary>
		/// Groups the changed rows by order id into one OrderResponse per order. Code and Note come
		/// from received when that order has an entry; otherwise the code is "OK" and the note is
		/// the Status of the first row seen for that order. Each row with a non-empty item id
		/// appends one item. For example, rows (A,i1), (A,i2), (B,empty) give A with two items and
		/// B with none added.
		/// </summary>
		private OrderResponse[] GetResponse(Dictionary<Guid, LgotaOrderImportStatus> received, LgotaOrderInfo[] changed)
		{
			Dictionary<Guid, OrderResponse> orders = new Dictionary<Guid, OrderResponse>();

			foreach (LgotaOrderInfo order in changed)
			{
				Guid idOrderGlobal = order.IdOrderGlobal;
				Guid idOrderItemGlobal = order.IdOrderItemGlobal;
				Guid idLotGlobal = order.IdLotGlobal;
				string note = order.Status;

				if (!orders.ContainsKey(idOrderGlobal))
				{
					var value = new OrderResponse
					{
						Id = idOrderGlobal.ToString(),
						Code = received.ContainsKey(idOrderGlobal) ? received[idOrderGlobal].Code : "OK",
						Note = received.ContainsKey(idOrderGlobal) ? received[idOrderGlobal].Note : note
					};
					orders.Add(idOrderGlobal, value);
				}
				if (idOrderItemGlobal != Guid.Empty)
				{
					var itemResponse = new OrderItemResponse
					                   	{
					                   		Id = idOrderItemGlobal.ToString(), 
											IdLotGlobal = idLotGlobal == Guid.Empty ? null : idLotGlobal.ToString(), 
											Quantity = order.Quantity
					                   	};

					// The item array is copied into a list, extended by one and written back. Each
					// row for an order therefore grows that order's array, starting from empty
					// when OrderItems is null.
					List<OrderItemResponse> orderItems = new List<OrderItemResponse>(orders[idOrderGlobal].OrderItems ?? new OrderItemResponse[0]) { itemResponse };

					orders[idOrderGlobal].OrderItems = orderItems.ToArray();
				}
			}

			// Responses come out in the dictionary's enumeration order, one per distinct order id.
			OrderResponse[] result = new OrderResponse[orders.Values.Count];

			orders.Values.CopyTo(result, 0);

			return result;
		}

		/// <summary>
		/// Serializes one contract and imports it with the goods id map. The result is OK, or ERR
		/// with the inner exception's message for service errors and the exception's own message
		/// otherwise. Unlike orders, nothing is reserved.
		/// </summary>
		private ResultProcessing ImportContract(Contract contract, Dictionary<Guid, long> esToIdGoods)
		{
			var result = new ResultProcessing { Id = contract.IdContractsGlobal };

			try
			{
				string xml;

				using (StringWriter writer = new StringWriter())
				{
					XmlSerializer serializer = new XmlSerializer(typeof (Contract), "http://tempuri.org/");
					serializer.Serialize(writer, contract);

					xml = writer.ToString();

					_service.ImportContract(xml, esToIdGoods);
				}

				result.Code = "OK";
			}
			catch (LgotaServiceException ex)
			{
				Logger.InfoException(ex);
				OnNotify("{0}: {1}", ex.Message, ex.InnerException.Message);
				result.Code = "ERR";
				result.Note = ex.InnerException.Message;
			}
			catch (Exception ex)
			{
				OnNotify("{0}: {1}",
						string.Format("Ошибка: {0}\n{1}", ex.Message, ex.StackTrace),
						ex.InnerException != null ? ex.InnerException.StackTrace : string.Empty);
				result.Code = "ERR";
				result.Note = ex.Message;
			}

			return result;
		}

		/// <summary>
		/// Loops until the remote returns an empty contract batch, CancelRun is set or an exception
		/// ends the loop. Each batch gets exactly one ContractResponse.
		/// </summary>
		private void ContractExchange()
		{
			/**
			 *	005.2.1. РОЗ запрашивает с сервера информацию по контрактам (Contract) - [РЕАЛИЗОВАНО]
			 *	005.2.2. В учетной системе РЗ фиксируется факт получения от МиАЦ контракта (заказа). При этом проверяется наличие названия и МНН заказанного препарата в учетной системе РЗ
			 *	005.2.3. Ответ с сервера врачей-разработчиков в МиАЦ согласно методу ResultProcessing
			 */
			while (!_lgotaExchange.CancelRun)
			{
				try
				{
					Contract[] contracts = _remote.ContractRequest();

// ReSharper disable HeuristicUnreachableCode
#pragma warning disable 162
					if (contracts.Length == 0)
					{
						break;
					}

					var contractValidation = new LgotaContractsValidation();

					// Goods pairs are gathered before validation runs, so the lookup also covers
					// contracts that validation may then drop. A malformed CEs ends the loop
					// through the general catch.
					var esg = new List<EsToGoods>();

					foreach (Contract contract in contracts)
					{
						if (contract.ContractGoods != null)
							esg.AddRange(contract.ContractGoods.Select(item => new EsToGoods(Guid.Parse(item.Goods.CEs), item.Goods.Code)));
					}

					var dataManager = new ImportValidationDataManager(null);

					var idGoodsByEs = dataManager.GetIdGoodsByEs(esg).ToDictionary(item => item.Key.IdEs, item => item.Value);

					List<ResultProcessing> result = new List<ResultProcessing>();

					// contracts is passed by ref and may come back changed. The validator's own
					// Result list becomes the starting response list, so rejected contracts are
					// reported alongside imported ones.
					contractValidation.ValidateObject(ref contracts);

					result = contractValidation.Result;

					foreach (var contract in contracts)
					{
						// Each imported contract's result replaces the validation entry that has
						// the same IdContractsGlobal, or is added when there is none.
						int index = result.FindIndex(
								item => item.Id.Equals(contract.IdContractsGlobal)
							);
						var processed = ImportContract(contract, idGoodsByEs);
						if (index < 0) result.Add(processed); else result[index] = processed;
					}

					if (!string.IsNullOrEmpty(contractValidation.Message))
					{
						OnNotify(contractValidation.Message);
					}

					// The whole batch, validation rejections and import outcomes together, goes
					// back in one call before the next batch is requested.
					_remote.ContractResponse(result.ToArray());
				}
				catch (RemoteLgotaServiceException ex)
				{
					Logger.InfoException(ex);
					OnNotify("{0}: {1}", ex.Message, ex.InnerException.Message);
					break;
				}
				catch (LgotaServiceException ex)
				{
					Logger.InfoException(ex);
					OnNotify("{0}: {1}", ex.Message, ex.InnerException.Message);
					break;
				}
#pragma warning disable 168
				catch (Exception ex)
				{
					OnNotify("{0}: {1}", string.Format("Ошибка: {0}\n{1}", ex.Message, ex.StackTrace), ex.InnerException != null ? ex.InnerException.StackTrace : string.Empty);
					break;
				}
#pragma warning restore 168
#pragma warning restore 162
// ReSharper restore HeuristicUnreachableCode
			}
		}

		private ResultProcessing ImportGosContract(GosContract contract)
		{
			var result = new ResultProcessing();

			result.Id = contract.IdGosContract;

			try
			{
				string xml;

				using (StringWriter writer = new StringWriter())
				{
					XmlSerializer serializer = new XmlSerializer(typeof (GosContract), "http://tempuri.org/");
					serializer.Serialize(writer, contract);

					xml = writer.ToString();

					_service.ImportGosContract(xml);
				}

				result.Code = "OK";
			}
			catch (LgotaServiceException ex)
			{
				Logger.InfoException(ex);
				OnNotify("{0}: {1}", ex.Message, ex.InnerException.Message);
				result.Code = "ERR";
				result.Note = ex.InnerException.Message;
			}
			catch (Exception ex)
			{
				OnNotify("{0}: {1}",
						string.Format("Ошибка: {0}\n{1}", ex.Message, ex.StackTrace),
						ex.InnerException != null ? ex.InnerException.StackTrace : string.Empty);
				result.Code = "ERR";
				result.Note = ex.Message;
			}

			return result;
		}

		private void GosContractExchnage()
		{
			/**
			 *	005.5.2. РОЗ запрашивает с сервера информацию по госконтрактам по сильнодействующим препаратам и госконтрактам по психотропным препаратам (GosContract) - [РЕАЛИЗОВАНО]
			 *	005.5.3. Ответ с сервера врачей-разработчиков в МиАЦ согласно методу ResultProcessing - [РЕАЛИЗОВАНО]
			 */
			while (!_lgotaExchange.CancelRun)
			{
				try
				{
					GosContract[] contracts = _remote.GosContractRequest();

// ReSharper disable HeuristicUnreachableCode
#pragma warning disable 162
					if (contracts.Length == 0)
					{
						break;
					}

					var result = new ResultProcessing[contracts.Length];

					for (int i = 0; i < contracts.Length; i++)
					{
						result[i] = ImportGosContract(contracts[i]);
					}

					_remote.GosContractResponse(result);
				}
				catch (RemoteLgotaServiceException ex)
				{
					Logger.InfoException(ex);
					OnNotify("{0}: {1}", ex.Message, ex.InnerException.Message);
					break;
				}
				catch (LgotaServiceException ex)
				{
					Logger.InfoException(ex);
					OnNotify("{0}: {1}", ex.Message, ex.InnerException.Message);
					break;
				}
#pragma warning disable 168
				catch (Exception ex)
				{
					OnNotify("{0}: {1}", string.Format("Ошибка: {0}\n{1}", ex.Message, ex.StackTrace), ex.InnerException != null ? ex.InnerException.StackTrace : string.Empty);
					break;
				}
#pragma warning restore 168
#pragma warning restore 162
// ReSharper restore HeuristicUnreachableCode
			}
		}

		/// <summary>
		/// The 24-hour check is done once per call, before the loop. For example, a call 10 hours
		/// after the last run sees 36,000,000 ms, which is below 86,400,000, and returns.
		/// </summary>
		private void ProgramExchange()
		{
			// 1 раз в 24 часа программы обновляем
			if (((DateTime.UtcNow - _timestamp).TotalMilliseconds  < ProgramRequestPeriodMilliseconds))
				return;

			while (!_lgotaExchange.CancelRun)
			{
				try
				{
					Program[] programs = _remote.ProgramRequest();

					// A null or empty batch ends the loop, so the loop relies on the server
					// eventually returning no programs.
					if (programs == null || programs.Length == 0)
					{
						break;
					}

// ReSharper disable HeuristicUnreachableCode
#pragma warning disable 162
					var result = new ResultProcessing[programs.Length];

					for (int i = 0; i < programs.Length; i++)
					{
						result[i] = ImportProgram(programs[i]);
					}
				}
				catch (RemoteLgotaServiceException ex)
				{
					Logger.InfoException(ex);
					OnNotify("{0}: {1}", ex.Message, ex.InnerException.Message);
					break;
				}
				catch (LgotaServiceException ex)
				{
					Logger.InfoException(ex);
					OnNotify("{0}: {1}", ex.Message, ex.InnerException.Message);
					break;
				}
#pragma warning disable 168
				catch (Exception ex)
				{
					OnNotify("{0}: {1}", string.Format("Ошибка: {0}\n{1}", ex.Message, ex.StackTrace), ex.InnerException != null ? ex.InnerException.StackTrace : string.Empty);
					break;
#pragma warning restore 168
#pragma warning restore 162
// ReSharper restore HeuristicUnreachableCode
				}
			}

			// The mark is set however the loop ended, whether by an empty batch, an error or
			// CancelRun. A failed attempt therefore also waits a full day before the next request.
			_timestamp = DateTime.UtcNow;
		}

		/// <summary>
		/// Serializes one program and imports it. Id comes from IdProgramGlobal, and a service
		/// error sets ERR with the inner exception's message as the note.
		/// </summary>
		private ResultProcessing ImportProgram(Program program)
		{
			ResultProcessing result = new ResultProcessing();

			result.Id = program.IdProgramGlobal;

			try
			{
				string xml;

				using (StringWriter writer = new StringWriter())
				{
					XmlSerializer serializer = new XmlSerializer(typeof (Program), "http://tempuri.org/");
					serializer.Serialize(writer, program);

					xml = writer.ToString();

					_service.ImportProgram(xml);
				}

				result.Code = "OK";
			}
			catch (LgotaServiceException ex)
			{
				Logger.InfoException(ex);
				OnNotify("{0}: {1}", ex.Message, ex.InnerException.Message);
				result.Code = "ERR";
				result.Note = ex.InnerException.Message;
			}
			catch (Exception ex)
			{
				OnNotify("{0}: {1}",
						string.Format("Ошибка: {0}\n{1}", ex.Message, ex.StackTrace),
						ex.InnerException != null ? ex.InnerException.StackTrace : string.Empty);
			}

			return result;
		}

		/// <summary>
		/// The import and the perform check have separate try blocks, so a failed import still lets
		/// the check run. Both receive the configured ClientId, and any non-empty message they
		/// return is passed to Notify.
		/// </summary>
		private void ImportOperationalOffer()
		{
			try
			{
				var message = _operationalOfferImport.Import(_settings.ClientId);

				if (!string.IsNullOrEmpty(message))
				{
					OnNotify(message);
				}
			}
			catch (Exception ex)
			{
				Logger.InfoException(ex);
				OnNotify("{0}: {1}", ex.Message, ex.InnerException != null ? ex.InnerException.Message : string.Empty);
			}

			try
			{
				var message = _operationalOfferImport.CheckOperationalOfferPerform(_settings.ClientId);

				if (!string.IsNullOrEmpty(message))
				{
					OnNotify(message);
				}
			}
			catch (Exception ex)
			{
				Logger.InfoException(ex);
				OnNotify("{0}: {1}", ex.Message, ex.InnerException != null ? ex.InnerException.Message : string.Empty);
			}
		}

		/// <summary>
		/// Same two-step shape as ImportOperationalOffer: the agreement import, then the perform
		/// check. Each step is guarded on its own, and non-empty messages go to Notify.
		/// </summary>
		private void ImportAgreement()
		{
			try
			{
				var message = _agreementImport.Import(_settings.ClientId);

				if (!string.IsNullOrEmpty(message))
				{
					OnNotify(message);
				}
			}
			catch (Exception ex)
			{
				Logger.InfoException(ex);
				OnNotify("{0}: {1}", ex.Message, ex.InnerException != null ? ex.InnerException.Message : string.Empty);
			}

			try
			{
				var message = _agreementImport.CheckAgreementMOPerform(_settings.ClientId);

				if (!string.IsNullOrEmpty(message))
				{
					OnNotify(message);
				}
			}
			catch (Exception ex)
			{
				Logger.InfoException(ex);
				OnNotify("{0}: {1}", ex.Message, ex.InnerException != null ? ex.InnerException.Message : string.Empty);
			}
		}

		private void ImportGosContract()
		{
			try
			{
				// A null helper yields a null message, which the IsNullOrEmpty check then skips.
				var message = _gosContractImport != null ? _gosContractImport.Import(_settings.ClientId) : null;

				if (!string.IsNullOrEmpty(message))
				{
					OnNotify(message);
				}
			}
			catch (RemoteDirectContractService2Exception ex)
			{
				Logger.InfoException(ex);
				OnNotify("{0}: {1}", ex.Message, ex.InnerException != null ? ex.InnerException.Message : string.Empty);
			}
			catch (LgotaServiceException ex)
			{
				Logger.InfoException(ex);
				OnNotify("{0}: {1}", ex.Message, ex.InnerException != null ? ex.InnerException.Message : string.Empty);
			}
#pragma warning disable 168
			catch (Exception ex)
			{
				OnNotify("{0}: {1}", string.Format("Ошибка: {0}\n{1}", ex.Message, ex.StackTrace), ex.InnerException != null ? ex.InnerException.StackTrace : string.Empty);
			}
#pragma warning restore 168
		}

		/// <summary>
		/// Immutable per-order outcome that OrderExchange collects and GetResponse reads. In this
		/// file Code is "OK" or "ERR", or else whatever code validation reported.
		/// </summary>
		private class LgotaOrderImportStatus
		{
			private readonly string _code;

			private readonly string _idOrderGlobal;
			private readonly string _note;

			public LgotaOrderImportStatus(string idOrderGlobal, string code, string note)
			{
				_idOrderGlobal = idOrderGlobal;
				_code = code;
				_note = note;
			}

			public string IdOrderGlobal
			{
				get { return _idOrderGlobal; }
			}

			public string Code
			{
				get { return _code; }
			}

			public string Note
			{
				get { return _note; }
			}
		}

		public event EventHandler<LgotaExchangeNotifyEventArgs> Notify;

		/// <summary>
		/// The handler is copied to a local first, so a subscriber removed between the null check
		/// and the call cannot cause a null invocation. message and args are passed to the event
		/// args as given.
		/// </summary>
		private void OnNotify(string message, params object[] args)
		{
			EventHandler<LgotaExchangeNotifyEventArgs> handler = Notify;

			if (handler != null)
			{
				handler(this, new LgotaExchangeNotifyEventArgs(message, args));
			}
		}

		/// <summary>
		/// Each flag enables its own pair of steps, and within a pair the order is fixed: programs
		/// before the state-contract import, contracts before orders. Exceptions inside each step
		/// are caught there and reported through Notify.
		/// </summary>
		public void Run()
		{
			if (_settings.GetSupplierOfferAndAgreement)
			{
				ImportAgreement(); // 5.3
				ImportOperationalOffer(); // 5.4
			}

			if (_settings.GetGosContract)
			{
				ProgramExchange(); // 5.6 - программы

				ImportGosContract(); // 5.5 - потребность
			}

			if (_settings.ShipmentAndOrderExchange)
			{
				ContractExchange(); // 5.2 - контракты

				OrderExchange(); // 5.1 - заказы
			}
		}
	}
}
