/*
 * Charges a purchase using a QR code the customer presents. It opens the scanner dialog, then
 * sends the scanned payload with the amount and cheque number as a payment order. On a CREATED
 * reply it hands the order id to the inherited status check. The _settings and _manager fields
 * come from the PinpadSberbankQR base class.
 */
using System.Windows.Forms;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMPinpad.SberbankQR;
using ralraRex.BusinessObjects;
using ralraRex.OnlineTerminal.SberQR;
using ralraRex.OnlineTerminal.SberQR.Entity;
using ralraRex.OnlineTerminal.SberQR.Requests;

namespace ralraRex.ARMPinpad.SberbankQRMobile
{
    public class PinpadSberbankQRMobile : PinpadSberbankQR
    {
        public PinpadSberbankQRMobile(TerminalSberQRSettings terminalSettings, long idCashRegister) : base(terminalSettings, idCashRegister)
        {
        }

        /// <summary>
        /// A null result means the scan dialog was not confirmed, so no order was sent.
        /// </summary>
        public override ICardAuthorizeTransaction Charge(decimal amount, CHEQUE cheque)
        {
            using (FrmClientQRScanner frm = new FrmClientQRScanner())
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    _operationCanceled = false;
                    OnProcessStaticMessage(PinpadSysMessageUtils.GetMessageWaitingQrCode());
                    // OrderSum is in hundredths, so 150.75 becomes 15075. The int cast drops any
                    // smaller fraction, so 10.009 gives 1000.
                    OrderQR order = new OrderQR
                    {
                        MemberId = _settings.MemberId,
                        QRId = _settings.QRId,
                        OrderSum = (int)(amount * 100m),
                        OrderNumber = cheque.ID_CHEQUE_GLOBAL.ToString(),
                        TerminalId = "123",
                        PayLoad = frm.QRCode
                    };

                    var ps = new SberQRSettings() { RemoteUrl = "https://api.sberbank.ru:8443" };

                    var request = new CreateOrderRequestQR(order, string.Empty, ps);

                    request.SetPath("qr/order.pay");

                    var response = _manager.GetResponse<OrderStatusQR>(request);

                    // Any order state other than CREATED aborts the charge with an exception
                    // instead of returning a transaction.
                    if (response.OrderState != "CREATED")
                    {
                        throw new AquiringOperationCanceledException(PinpadSysMessageUtils.GetMessageFailedReceiveQrCodeForPayment());
                    }

                    string orderId = response.OrderId;

                    var orderInfo = new OrderInfo
                    {
                        OrderId = response.OrderId
                    };

                    OnProcessMessage(PinpadSysMessageUtils.GetMessageQrCodeReceivedInLog(response.OrderNumber));
                    OnProcessStaticMessage(PinpadSysMessageUtils.GetMessageQrCodeReceived());

                    // The result of the inherited status check becomes the transaction returned to
                    // the caller.
                    return CheckOrderStatus(orderInfo, ps, orderId, cheque);
                }
            }

            return null;
        }
    }
}
