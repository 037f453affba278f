/*
 * Takes payments and refunds through a bank QR service reached over HTTP via RequestManager, and
 * reports progress through three events. Charge turns a cheque into an order with sums in integer
 * hundredths, requests a QR code and broadcasts it. It then hands off to CheckOrderStatus, which
 * polls until the order is paid, the timeout passes or CancelOperation sets the shared flag.
 * Unpaid orders are revoked and end in an exception; paid ones become a
 * SberQRCardAuthorizeTransaction. Refund returns a transaction only for a refunded status. Reports
 * and day closing go through a GetReport overload keyed by pinpad type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ralraRex.ARMBusinessLogic.Interfaces;
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.BusinessLogic.Events;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.BusinessObjects;
using ralraRex.CommonEx;
using ralraRex.OnlineTerminal;
using ralraRex.OnlineTerminal.Common;
using ralraRex.OnlineTerminal.SberQR;
using BusinessLogicEvents = ralraRex.ARMCasher.BusinessLogic.Events.BusinessLogicEvents;

namespace ralraRex.ARMPinpad.SberbankQR
{
	/// <summary>
	/// Пинпад - Сбербанк QR.
	/// </summary>
	public class PinpadSberbankQR : IPinpad, IBusyMessage
	{
		/// <summary>
		/// Выполняет запрос к банку.
		/// </summary>
		protected readonly RequestManager _manager = new RequestManager();

		/// <summary>
		/// Cash register id used by the parameterless report methods; the session-based CloseDay
		/// passes the session id instead.
		/// </summary>
		private readonly long _idCashRegister;

		/// <summary>
		/// Shared state: CancelOperation sets it, the CheckOrderStatus loop stops on it, and Charge
		/// clears it at the start of each payment.
		/// </summary>
		protected bool _operationCanceled;

		/// <summary>
		/// Настройки пинпада.
		/// </summary>
		protected readonly TerminalSberQRSettings _settings;

		/// <summary>
		/// Backing delegates for the three events; the add and remove accessors swap them
		/// atomically, and the On... methods invoke them.
		/// </summary>
		private EventHandler<MessageEventArgs> evtProcessMessage;
		private EventHandler<MessageEventArgs> evtProcessStaticMessage;
		private EventHandler<MessageEventArgs> evtGetQRMessage;


		/// <summary>
		/// Конструктор.
		/// </summary>
		public PinpadSberbankQR()
		{
		}

		/// <summary>
		/// Конструктор.
		/// </summary>
		public PinpadSberbankQR(TerminalSberQRSettings terminalSettings, long idCashRegister)
		{
			_settings = terminalSettings;
			_idCashRegister = idCashRegister;
		}


		/// <summary>
		/// Cообщения процесса.
		/// </summary>
		public event EventHandler<MessageEventArgs> ProcessMessage
		{
			// Lock-free subscribe: the handler is combined onto a snapshot, which is published
			// only if no other thread replaced the field meanwhile, so concurrent subscriptions
			// are not lost.
			add
			{
				EventHandler<MessageEventArgs> prevHandler;
				EventHandler<MessageEventArgs> currHandler = evtProcessMessage;
				do
				{
					prevHandler = currHandler;
					EventHandler<MessageEventArgs> newHandler =
						(EventHandler<MessageEventArgs>) Delegate.Combine(prevHandler, value);
					// CompareExchange returns the field's value at the time of the call; if that
					// differs from prevHandler, another thread won and the loop retries with the
					// newer list.
					currHandler = Interlocked.CompareExchange(ref evtProcessMessage, newHandler, prevHandler);
				} while (currHandler != prevHandler);
			}
			remove
			{
				EventHandler<MessageEventArgs> prevHandler;
				EventHandler<MessageEventArgs> currHandler = evtProcessMessage;
				do
				{
					prevHandler = currHandler;
					EventHandler<MessageEventArgs> newHandler =
						(EventHandler<MessageEventArgs>) Delegate.Remove(prevHandler, value);
					currHandler = Interlocked.CompareExchange(ref evtProcessMessage, newHandler, prevHandler);
				} while (currHandler != prevHandler);
			}
		}

		/// <summary>
		/// Сообщения динамически появляющегося/исчезающего окна.
		/// </summary>
		public event EventHandler<MessageEventArgs> ProcessStaticMessage
		{
			// Same compare-and-swap loop as ProcessMessage, applied to the status-message
			// delegate.
			add
			{
				EventHandler<MessageEventArgs> prevHandler;
				EventHandler<MessageEventArgs> currHandler = evtProcessStaticMessage;
				do
				{
					prevHandler = currHandler;
					EventHandler<MessageEventArgs> newHandler =
						(EventHandler<MessageEventArgs>) Delegate.Combine(prevHandler, value);
					currHandler = Interlocked.CompareExchange(ref evtProcessStaticMessage, newHandler, prevHandler);
				} while (currHandler != prevHandler);
			}
			remove
			{
				EventHandler<MessageEventArgs> prevHandler;
				EventHandler<MessageEventArgs> currHandler = evtProcessStaticMessage;
				do
				{
					prevHandler = currHandler;
					EventHandler<MessageEventArgs> newHandler =
						(EventHandler<MessageEventArgs>) Delegate.Remove(prevHandler, value);
					currHandler = Interlocked.CompareExchange(ref evtProcessStaticMessage, newHandler, prevHandler);
				} while (currHandler != prevHandler);
			}
		}

		/// <summary>
		/// QR-код для оплаты.
		/// </summary>
		public event EventHandler<MessageEventArgs> GetQRMessage
		{
			add
			{
				EventHandler<MessageEventArgs> prevHandler;
				EventHandler<MessageEventArgs> currHandler = evtGetQRMessage;
				do
				{
					prevHandler = currHandler;
					EventHandler<MessageEventArgs> newHandler =
						(EventHandler<MessageEventArgs>) Delegate.Combine(prevHandler, value);
					currHandler = Interlocked.CompareExchange(ref evtGetQRMessage, newHandler, prevHandler);
				} while (currHandler != prevHandler);
			}
			remove
			{
				EventHandler<MessageEventArgs> prevHandler;
				EventHandler<MessageEventArgs> currHandler = evtGetQRMessage;
				do
				{
					prevHandler = currHandler;
					EventHandler<MessageEventArgs> newHandler =
						(EventHandler<MessageEventArgs>) Delegate.Remove(prevHandler, value);
					currHandler = Interlocked.CompareExchange(ref evtGetQRMessage, newHandler, prevHandler);
				} while (currHandler != prevHandler);
			}
		}

		/// <summary>
		/// Отмена текущей операции.
		/// </summary>
		public void CancelOperation()
		{
			// Only sets a flag. The polling loop in CheckOrderStatus reads it before and after
			// each sleep, so the cancel takes effect within one interval. Charge resets the flag
			// when a new payment starts.
			_operationCanceled = true;
		}

		/// <summary>
		/// Списание суммы с карты клиента.
		/// </summary>
		/// <param name="amount">Сумма к списанию.</param>
		/// <param name="chequeId">Id чека.</param>
		public ICardAuthorizeTransaction Charge(decimal amount, Guid chequeId)
		{
			// Payments are served by the CHEQUE overload, which needs the cheque items and date to
			// build the order.
			throw new NotSupportedException();
		}


		/// <summary>
		/// Вернуть сумму на карту клиета.
		/// </summary>
		/// <param name="amount">Сумма.</param>
		/// <param name="refundCheque">Чек возврата.</param>
		/// <param name="baseCheque">Базовый чек.</param>
		/// <param name="pars">Дополнительные параметры.</param>
		ICardAuthorizeTransaction IPinpad.Refund(decimal amount, CHEQUE refundCheque, CHEQUE baseCheque,
												 ACQUIRING_PARAMS pars)
		{
			// The amount becomes hundredths with truncation, e.g. 150.505 gives 15050; the refund
			// is addressed by the stored REF_NUMBER as operation id and PAN as order id.
			RefundOrderInfo orderData = new RefundOrderInfo
			{
				AuthCode = pars.AUTHCODE,
				CancelOperationSum = (int)(amount * 100),
				OperationId = pars.REF_NUMBER,
				OrderId = pars.PAN,
				QRId = _settings.QRId,
			};

			SberQRSettings sberSettings = new SberQRSettings
			{
				RemoteUrl = _settings.Uri,
			};

			RefundOrderRequest request = new RefundOrderRequest(orderData, string.Empty, sberSettings);
			request.SetPath("v1/SberQR/RefundOrder");
			var response = _manager.GetResponse<RefundOrderStatus>(request);

			// Only a REFUNDED status counts as success; any other status ends in the
			// canceled-operation exception below.
			if (response.OrderStatus == "REFUNDED")
			{
				// The transaction is tied to the base cheque's global id, and its sum is the one
				// the bank reports, not the requested amount.
				CardAuthorizeTransaction trans = new SberQRCardAuthorizeTransaction(baseCheque.ID_CHEQUE_GLOBAL, (uint)response.OperationSum, response.AuthCode,
					response.RRN, ((OrderInfo)response).OrderId, response.OperationId, SerializationHelper.JsonSerialize(response), this);

				return trans;
			}
			throw new AquiringOperationCanceledException(PinpadSysMessageUtils.GetMessageFailedAcquiringOperationCanceled());
		}

		/// <summary>
		/// Закрытие дня.
		/// </summary>
		public string CloseDay()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Закрытие дня.
		/// </summary>
		public string CloseDay(Guid idCashSessionGlobal)
		{
			// Returns an empty string when close-day printing or the terminal is disabled, so no
			// report is built.
			if (!_settings.PrintCloseDayCheque || !_settings.Enabled)
				return string.Empty;

			var report = GetReport(idCashSessionGlobal);
			return report;
		}

		/// <summary>
		/// Получение полного отчета.
		/// </summary>
		public string FullReport()
		{
			// Full and short reports are identical here, both keyed by the cash register id.
			return GetReport();
		}

		/// <summary>
		/// Получение краткого отчета.
		/// </summary>
		public string ShortReport()
		{
			return GetReport();
		}

		/// <summary>
		/// Прерывание транзакии.
		/// </summary>
		public string Abort(Guid chequeId, uint amount = 0, ACQUIRING_PARAMS pars = null)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Сервисные функции терминала.
		/// </summary>
		public IList<string> Service()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Списание суммы с карты клиента.
		/// </summary>
		/// <param name="amount">Сумма к списанию.</param>
		/// <param name="cheque">Чек.</param>
		public virtual ICardAuthorizeTransaction Charge(decimal amount, CHEQUE cheque)
		{
			// Reset so that a cancel left over from a previous payment does not stop this one's
			// polling.
			_operationCanceled = false;
			OnProcessStaticMessage(PinpadSysMessageUtils.GetMessageWaitingQrCode());
			// Sums are sent as truncated integer hundredths, e.g. 99.999 becomes 9999, and the
			// cheque's global id serves as the order number.
			Order order = new Order
			{
				MemberId = _settings.MemberId,
				QRId = _settings.QRId,
				OrderSum = (int)(amount * 100),
				OrderNumber = cheque.ID_CHEQUE_GLOBAL.ToString(),
				OrderDateTimeUtc = cheque.DATE_CHEQUE,
			};

			// Weighted goods are sent in grams with a note, e.g. quantity 0.75 gives 750; other
			// quantities are truncated to whole units.
			var items = cheque.CHEQUE_ITEMS.Select(ci => new OrderItem
			{
				Name = ci.GOODS_NAME,
				Quantity = (int)(ci.IS_WEIGHT ? ci.QUANTITY*1000 : ci.QUANTITY),
				Description = ci.IS_WEIGHT ? "Весовой товар. Количество в граммах." : string.Empty,
				Sum = (int)(ci.SUMM*100),
			}).ToList();

			order.Items.AddRange(items);

			SberQRSettings sberSettings = new SberQRSettings
			{
				RemoteUrl = _settings.Uri,
			};

			CreateOrderRequest request = new CreateOrderRequest(order, string.Empty, sberSettings);
			request.SetPath("v1/SberQR/CreateOrder");
			var response = _manager.GetResponse<OrderStatus>(request);

			// Any state other than CREATED means no QR code was issued, so the payment stops
			// before polling.
			if (response.OrderState != "CREATED")
			{
				throw new AquiringOperationCanceledException(PinpadSysMessageUtils.GetMessageFailedReceiveQrCodeForPayment());
			}

			string orderId = ((OrderInfo)response).OrderId;

			OrderInfo orderInfo = new OrderInfo
			{
				OrderId = ((OrderInfo)response).OrderId,
			};

			// The QR payload goes to the progress log (only if enabled), to the QR event and to
			// the global QR update event.
			OnProcessMessage(PinpadSysMessageUtils.GetMessageQrCodeReceivedInLog(response.QR));
			OnGetQRMessage(response.QR);

			OnProcessStaticMessage(PinpadSysMessageUtils.GetMessageQrCodeReceived());
			BusinessLogicEvents.Instance.OnPaymentQRCodeUpdated(new QRCodeEventArgs(response.QR));

			// Blocks the calling thread for up to the configured timeout while the order is
			// polled.
			return CheckOrderStatus(orderInfo, sberSettings, orderId, cheque);
		}

		/// <summary>
		/// Проверка статуса заказа.
		/// </summary>
		protected ICardAuthorizeTransaction CheckOrderStatus(OrderInfo orderInfo, SberQRSettings sberSettings, string orderId, CHEQUE cheque)
		{
			try
			{
				// One attempt more than the number of whole intervals that fit in the timeout: 60
				// s with a 5 s interval gives 13 attempts, each preceded by a sleep.
				int maximumAttempts = _settings.CommonTimeoutSeconds/_settings.CheckIntervalSeconds + 1;
				int secondsInterval = _settings.CheckIntervalSeconds;

				for (int i = 1; i <= maximumAttempts && !_operationCanceled; i ++)
				{
					// The sleep comes first, so the order is never checked the instant it is
					// created; a cancel arriving during the sleep skips the request.
					Thread.Sleep(secondsInterval * 1000);

					if (_operationCanceled)
						break;

					OnProcessMessage(PinpadSysMessageUtils.GetMessageCheckOrderStatusInLog((i).ToString()));
					CheckOrderStatusRequest request = new CheckOrderStatusRequest(orderInfo, string.Empty, sberSettings);
					request.SetPath("v1/SberQR/CheckOrderStatus");
					var response = _manager.GetResponse<OrderStatus>(request);

					// A paid order needs an operation list; its PAY entry supplies the sum, auth
					// code, RRN and operation id, and First throws if no such entry exists.
					if (response.OrderState == "PAID" && response.OrderOperationParams.Any())
					{
						var opInfo = response.OrderOperationParams.First(o => o.OperationTypeString == "PAY");

						CardAuthorizeTransaction trans = new SberQRCardAuthorizeTransaction(cheque.ID_CHEQUE_GLOBAL, (uint)opInfo.OperationSum, opInfo.AuthCode,
							opInfo.RRN, orderId, opInfo.OperationId, SerializationHelper.JsonSerialize(response), this);

						return trans;
					}
				}

				// Reached on timeout or cancel: the order is revoked at the bank, and the response
				// is ignored.
				RevokeOrderRequest revokeReq = new RevokeOrderRequest(orderInfo, string.Empty, sberSettings);
				revokeReq.SetPath("v1/SberQR/RevokeOrder");
				_manager.GetResponse<OrderStatus>(revokeReq);
				// A cancel gives the canceled message; a timeout falls through, past finally, to
				// the payment-failed exception.
				if (_operationCanceled)
				{
					throw new AquiringOperationCanceledException(PinpadSysMessageUtils.GetMessageOperationCanceled());
				}
			}
			finally
			{
				// Sends an empty QR code on every exit, including a successful return and
				// exceptions.
				BusinessLogicEvents.Instance.OnPaymentQRCodeUpdated(new QRCodeEventArgs(string.Empty));
			}
			throw new AquiringOperationCanceledException(PinpadSysMessageUtils.GetMessageFailedAcquiringOperationPayment());	
		}
		
		private string GetReport(Guid idCashSessionGlobal)
		{
			// Resolves to a GetReport overload outside this class that takes the pinpad type and
			// the cash session id.
			return this.GetReport(PinpadType.SberQR, idCashSessionGlobal);
		}

		private string GetReport()
		{
			return this.GetReport(PinpadType.SberQR, _idCashRegister);
		}

		/// <summary>
		/// Событие получения QR-кода.
		/// </summary>
		public void OnGetQRMessage(string message)
		{
			if (evtGetQRMessage != null)
				evtGetQRMessage(this, new MessageEventArgs(message));
		}

		/// <summary>
		/// Событие обновления протокола выполнения.
		/// </summary>
		public void OnProcessMessage(string message)
		{
			// Progress log lines are dropped when ShowProgressLog is off, while the other two
			// events always fire.
			if (!_settings.ShowProgressLog)
				return;

			if (evtProcessMessage != null)
				evtProcessMessage(this, new MessageEventArgs(message));
		}

		/// <summary>
		/// Событие обновления статус сообщения.
		/// </summary>
		public void OnProcessStaticMessage(string message)
		{
			if (evtProcessStaticMessage != null)
				evtProcessStaticMessage(this, new MessageEventArgs(message));
		}
	}
}
