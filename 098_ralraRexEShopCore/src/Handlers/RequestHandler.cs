/*
 * Handles reserve request messages for a wholesale bid. HandleMessage picks one of four paths: an
 * expired message is skipped, a cancelled request is undone by RevertReserve, and a confirmed
 * request gets interfirm movings through ConfirmReserve. Any other request reserves lots. On that
 * path the bid is checked and saved, SetReserve picks lots per item through the lot selection
 * policy, and the bid is reloaded and its status updated before CreateResponseMessage builds the
 * reply. Only the reservation path yields an outgoing message. ConfirmReserve works inside one SQL
 * transaction, while RevertReserve passes no connection or transaction to its calls.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using ralraRex.Assembler.Interfaces.DataManagers;
using ralraRex.Cheque.Server;
using ralraRex.EShop.Core.Models.Messages;
using ralraRex.EShop.Core.Models.Reserve;
using ralraRex.EShop.Data.Interfaces;
using ralraRex.EShop.Data.Managers;
using ralraRex.EShop.Interfaces.Interfaces;
using ralraRex.InterfirmMoving.Server;
using ralraRex.Messaging;
using ralraRex.Messaging.Interfaces.Handlers;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using ralraRex.WholesaleBid.Data.Interfaces;
using ralraRex.WholesaleBid.Data.Models;
using NLog;

namespace ralraRex.EShop.Core.Handlers
{
	public class RequestHandler : IRequestHandler<ReserveRequestMessage, ReserveResponseMessage>
	{
		private static readonly ILogger Logger = LogManager.GetLogger(typeof(RequestHandler).ExplainName(false));

		private readonly INodeConfiguration _configuration;
		private readonly IConnectionStringProvider _connectionStringProvider;
		/// <summary>
		/// A factory, not an instance: SetReserve calls it once per request item, so each item uses
		/// whatever policy the factory returns at that moment.
		/// </summary>
		private readonly Func<ILotSelectionPolicy> _getLotSelectionPolicy;
		private readonly IStatusChangingPolicy _statusChangingPolicy;
		private readonly IWholesaleBidDataManager _wholesaleBidDataManager;
		private readonly IAssemblerDataManager _assemblerDataManager;
		private readonly IEShopOrderDataManager _eShopOrderDataManager;

		/// <summary>
		/// Every dependency is required. Any null argument throws ArgumentNullException naming that
		/// parameter, before any field is assigned.
		/// </summary>
		public RequestHandler(IWholesaleBidDataManager wholesaleBidDataManager, Func<ILotSelectionPolicy> getLotSelectionPolicy, IStatusChangingPolicy statusChangingPolicy, INodeConfiguration configuration, IConnectionStringProvider connectionStringProvider, IAssemblerDataManager assemblerDataManager, IEShopOrderDataManager eShopOrderDataManager)
		{
			if (wholesaleBidDataManager == null)
				throw new ArgumentNullException("wholesaleBidDataManager");
			if (getLotSelectionPolicy == null)
				throw new ArgumentNullException("getLotSelectionPolicy");
			if (statusChangingPolicy == null)
				throw new ArgumentNullException("statusChangingPolicy");
			if (configuration == null)
				throw new ArgumentNullException("configuration");
			if (connectionStringProvider == null)
				throw new ArgumentNullException("connectionStringProvider");
			if (assemblerDataManager == null)
				throw new ArgumentNullException("assemblerDataManager");
			if (eShopOrderDataManager == null)
				throw new ArgumentNullException("eShopOrderDataManager");

			_wholesaleBidDataManager = wholesaleBidDataManager;
			_getLotSelectionPolicy = getLotSelectionPolicy;
			_statusChangingPolicy = statusChangingPolicy;
			_configuration = configuration;
			_connectionStringProvider = connectionStringProvider;
			_assemblerDataManager = assemblerDataManager;
			_eShopOrderDataManager = eShopOrderDataManager;
		}

		#region Implementation of IBaseHandler

		/// <summary>
		/// Read only by ToString. For example, Id 5 gives "RequestHandler (5)", and a null Id
		/// leaves the brackets empty.
		/// </summary>
		public object Id { get; set; }

		#endregion

		public override string ToString()
		{
			return String.Format("{0} ({1})", GetType().Name, Id);
		}

		/// <summary>
		/// Replaces the interfirm movings saved for the request with freshly created ones. All
		/// deletes and saves share one connection and transaction, so either all of them are kept
		/// or none. If movings exist and the order already has processed ones, it logs an error and
		/// stops without writing anything.
		/// </summary>
		private void ConfirmReserve(ReserveRequestMessage incomingMessage)
		{
			Logger.Info("Получен запрос {0} на подтверждение резервирования", incomingMessage);
			using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
			{
				connection.OpenConnection();
				using (var transaction = connection.BeginTransaction())
				{
					try
					{
						// When movings already exist for the request, the saved ones are deleted
						// before new ones are created, unless the order already has processed
						// movings.
						if (_wholesaleBidDataManager.IsInterfirmMovingsExists(incomingMessage.Request.IdRequest))
						{
							Logger.Warn("ПМП по заявке {0} уже создано", incomingMessage.Request.IdRequest);
							var eShopOrderDataManager = new EShopOrderDataManager(null);
							if (eShopOrderDataManager.HasProcInterfirmMoving(incomingMessage.Request.IdOrder))
							{
								Logger.Error("ПМП по заказу {0} уже создано и (отработано или отгружен товар)", incomingMessage.Request.IdOrderExternal);
								// Returns without Commit, and disposing the transaction in the
								// using block rolls it back. Nothing has been written on it at
								// this point.
								return;
							}
							var idInterfirmMovings = _wholesaleBidDataManager.GetSavedInterfirmMovingsIds(incomingMessage.Request.IdRequest, false);
							if (idInterfirmMovings != null && idInterfirmMovings.Any())
							{
								foreach (var idInterfirmMoving in idInterfirmMovings)
								{
									var interfirmMovingBl = new INTERFIRM_MOVING_BL();
									// These deletes use the shared connection and transaction, so
									// the rollback below undoes them.
									interfirmMovingBl.Delete(new DataRowItem { Guid = idInterfirmMoving }, connection, transaction);
									Logger.Debug("ПМП {0} успешно удалено", idInterfirmMoving);
								}
							}
						}
						// Movings are built from the request id and the external order id on the
						// same connection and transaction, then saved one by one. A failure in any
						// save falls to the catch below.
						var interfirmMovings = _wholesaleBidDataManager.CreateInterfirmMovings(connection, transaction, incomingMessage.Request.IdRequest, incomingMessage.Request.IdOrderExternal);
						Logger.Debug("Создано {0} ПМП", interfirmMovings.Count);
						foreach (var interfirmMoving in interfirmMovings)
						{
							var interfirmMovingBl = new INTERFIRM_MOVING_BL();
							interfirmMovingBl.Save(interfirmMoving, connection, transaction);
							Logger.Debug("ПМП {0} успешно сохранено", interfirmMoving.ID_INTERFIRM_MOVING_GLOBAL);
						}
						transaction.Commit();
					}
					catch
					{
						// Any exception undoes the deletes and saves made so far, and is then
						// rethrown to the caller of HandleMessage.
						transaction.Rollback();
						throw;
					}
				}
			}
		}

		/// <summary>
		/// Undoes a reserve in order. It cancels the bid and each child bid, cancels the order's
		/// assembly, and deletes the deferred cheque if there is one. It then deletes the saved
		/// interfirm movings, and finally deletes the order reserve if the order has processed
		/// movings. A missing bid or missing children only log a warning, and the remaining steps
		/// still run.
		/// </summary>
		private void RevertReserve(ReserveRequestMessage incomingMessage)
		{
			Logger.Debug("Получен запрос {0} на отмену резервирования", incomingMessage);
			//Снимаем резерв
			var bid = _wholesaleBidDataManager.GetById(incomingMessage.Request.IdRequest, false);
			if (bid == null)
			{
				Logger.Warn("Не найдена заявка '{0}' по входящему сообщению {1}", incomingMessage.Request.IdRequest, incomingMessage);
			}
			else
			{
				Logger.Debug("Отмена резервирования заявки '{0}'", incomingMessage.Request.IdRequest);

				bid.Status = BidStatus.Canceled;
				// Saved with the canceled status and an empty DocReserveItem list, not null. The
				// reservation path passes null when it first saves the bid, before lots are
				// chosen.
				_wholesaleBidDataManager.Save(bid, null, new List<DocReserveItem>());
			}
			//Снимаем резерв
			var childBids = _wholesaleBidDataManager.GetChildren(incomingMessage.Request.IdRequest, false);
			if (childBids == null || childBids.Count == 0)
			{
				Logger.Warn("Не найдены дочерние заявки '{0}' по входящему сообщению {1}", incomingMessage.Request.IdRequest, incomingMessage);
			}
			else
			{
				Logger.Debug("Найдено '{0}' дочерних заявок для заявки {1}", childBids.Count, incomingMessage.Request.IdRequest);
				foreach (var childBid in childBids)
				{
					Logger.Debug("Отмена резервирования заявки '{0}' - дочерней заявки '{1}'", childBid.ID_WHOLESALE_BID, incomingMessage.Request.IdRequest);
					childBid.Status = BidStatus.Canceled;
					_wholesaleBidDataManager.Save(childBid, null, new List<DocReserveItem>());
				}
			}

			//Отменяем сборку
			_assemblerDataManager.Cancel(incomingMessage.Request.IdOrder);
			Logger.Debug("Отмена сборки заказа '{0}'", incomingMessage.Request.IdOrder);

			//Отменяем создание чека
			var idCheque = _eShopOrderDataManager.GetIdDeferredChequeForOrder(incomingMessage.Request.IdOrder);
			// Guid.Empty means the order has no deferred cheque, so nothing is deleted.
			if (idCheque != Guid.Empty)
			{
				Logger.Debug("Удаление отложенного чека заказа '{0}'", incomingMessage.Request.IdOrder);
				var chequeBl = new CHEQUE_BL();
				chequeBl.DeleteChequeWithReserve(idCheque);
			}

			//Отменяем создание перемещений
			var idInterfirmMovings = _wholesaleBidDataManager.GetSavedInterfirmMovingsIds(incomingMessage.Request.IdRequest, true);
			if (idInterfirmMovings != null && idInterfirmMovings.Any())
			{
				foreach (var idInterfirmMoving in idInterfirmMovings)
				{
					var interfirmMovingBl = new INTERFIRM_MOVING_BL();
					// Each moving is first saved again with the order as its base document and
					// base document type 59, and only then deleted.
					var interfirmMoving = interfirmMovingBl.Load(idInterfirmMoving, false);
					interfirmMoving.ID_BASE_DOC = incomingMessage.Request.IdOrder;
					interfirmMoving.BASE_DOC_TYPE = 59;
					interfirmMovingBl.Save(interfirmMoving);
					interfirmMovingBl.Delete(new DataRowItem { Guid = idInterfirmMoving });
					Logger.Debug("ПМП {0} успешно удалено", idInterfirmMoving);
				}
			}
			// This check runs after the movings above have been deleted.
			if (_eShopOrderDataManager.HasProcInterfirmMoving(incomingMessage.Request.IdOrder))
			{
				Logger.Debug("По заказу {0} уже создано ПМП и (отработано или отгружен товар). Выполняем отмену резервирования", incomingMessage.Request.IdOrderExternal);
				_eShopOrderDataManager.DeleteReserve(incomingMessage.Request.IdOrder);
			}
		}

		/// <summary>
		/// Builds the reply from the reloaded bid, summing reserved quantities per goods id and
		/// counting a null RESERVED as zero. For example, two items of one goods reserved 3 and
		/// null, plus one item of another goods reserved 2, give two response items: 3 and 2.
		/// ReserveResponseMessage.Direct builds the reply from the incoming message, this node's id
		/// and the request's expiry.
		/// </summary>
		private void CreateResponseMessage(ReserveRequestMessage incomingMessage, WHOLESALE_BID bid, out ReserveResponseMessage outgoingMessage)
		{
			var items =
				bid.Items.GroupBy(i => i.ID_GOODS_GLOBAL, i => i.RESERVED)
					.Select(gr => new ReserveResponseItem(gr.Key, gr.Sum(v => v.GetValueOrDefault())))
					.ToList();

			var body = new ReserveResponse(bid.ID_WHOLESALE_BID, items, incomingMessage.Request.ReserveLevel);

			outgoingMessage = ReserveResponseMessage.Direct(
				incomingMessage,
				body,
				_configuration.IdNode,
				incomingMessage.ExpiresUtc);
		}

		/// <summary>
		/// Picks lots for every item of the request's bid, then saves the bid once with all chosen
		/// lots as its reserve document. Each returned lot becomes one DocReserveItem linked to its
		/// item and goods, so an item with no lots adds nothing. The policy also receives the
		/// request's stores and its IsAllowSelectionLessThanSupplierPrice flag.
		/// </summary>
		private void SetReserve(ReserveRequestMessage incomingMessage, WHOLESALE_BID bid)
		{
			// ReSharper disable RedundantNameQualifier
			var doc = new List<DocReserveItem>();
			foreach (var item in incomingMessage.Request.Bid.Items)
			{
				var lotSelectionPolicy = _getLotSelectionPolicy();
				var selectedLots = lotSelectionPolicy.SelectLots(bid, item, incomingMessage.Request.Stores, incomingMessage.Request.IsAllowSelectionLessThanSupplierPrice, CancellationToken.None);
				doc.AddRange(selectedLots.Select(l => new DocReserveItem
				{
					IdLot = l.IdLot,
					IdLotGlobal = l.IdLotGlobal,
					Quantity = l.Quantity,
					IdItem = item.ID_WHOLESALE_BID_ITEM,
					IdGoodsGlobal = item.ID_GOODS_GLOBAL
				}));
			}
			//Сохранилась заявка, проставили резерв на лотах
			_wholesaleBidDataManager.Save(bid, bid.Items, doc);
			// ReSharper restore RedundantNameQualifier
		}

		// ReSharper disable ReturnValueOfPureMethodIsNotUsed

		private static void CheckBid(WHOLESALE_BID bid)
		{
			// A zero quantity passes and only negative quantities are rejected. A null bid or item
			// list stops processing before anything is saved.
			if (bid == null)
				throw new InvalidOperationException("Request.Bid is null");
			if (bid.Items == null)
				throw new InvalidOperationException("Request.Bid.Items is null");
			if (bid.Items.Any(i => i.QUANTITY < 0))
				throw new InvalidOperationException("Request.Bid.Items has Quantity less than zero...  o_O");
		}

		// ReSharper restore ReturnValueOfPureMethodIsNotUsed

		#region Implementation of IRequestHandler<in SetReserveRequestMessage,out SetReserveResponseMessage>

		public bool HandleMessage(ReserveRequestMessage incomingMessage, out ReserveResponseMessage outgoingMessage)
		{
			if (incomingMessage == null)
				throw new ArgumentNullException("incomingMessage");

			if (incomingMessage.Request == null)
				throw new InvalidOperationException("Request is null");

			// Expiry is checked before the cancel and confirm flags, so an expired cancellation or
			// confirmation is also skipped. It returns true with no reply.
			if (DateTime.UtcNow > incomingMessage.ExpiresUtc)
			{
				Logger.Info("Получено просроченное сообщение. Сообщение будет пропущено. {0}", incomingMessage);
				outgoingMessage = null;
				return true;
			}
			// Cancel is checked before confirm, so a request with both flags set is only reverted.
			if (incomingMessage.Request.IsCancelled)
			{
				RevertReserve(incomingMessage);
				outgoingMessage = null;
				return true;
			}
			if (incomingMessage.Request.IsConfirmed)
			{
				ConfirmReserve(incomingMessage);
				outgoingMessage = null;
				return true;
			}
			// Stores are required only on the reservation path, where the lot policy receives
			// them.
			if (incomingMessage.Request.Stores == null || incomingMessage.Request.Stores.Count == 0)
				throw new InvalidOperationException("Request.Stores is null or empty");

			var bid = incomingMessage.Request.Bid;
			CheckBid(bid);
			// The bid is first saved with its items and a null reserve document. SetReserve then
			// saves it again with the chosen lots.
			_wholesaleBidDataManager.Save(bid, bid.Items, null);
			SetReserve(incomingMessage, bid);

			// The bid is reloaded rather than reused, so the status policy and the reply work on
			// the bid as read back after saving.
			bid = _wholesaleBidDataManager.GetById(bid.ID_WHOLESALE_BID, true);

			_statusChangingPolicy.UpdateBidStatus(bid, true);
			// ChangeStatus stores whatever Status UpdateBidStatus left on the reloaded bid.
			_wholesaleBidDataManager.ChangeStatus(bid.ID_WHOLESALE_BID, bid.Status);

			Logger.Debug("Запрос на резервирование по заявке завершен. Статус заявки '{0}' изменен на '{1}'", bid.ID_WHOLESALE_BID, bid.Status);

			CreateResponseMessage(incomingMessage, bid, out outgoingMessage);

			return true;
		}

		#endregion
	}
}
