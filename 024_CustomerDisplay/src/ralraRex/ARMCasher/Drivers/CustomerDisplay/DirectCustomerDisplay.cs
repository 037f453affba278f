/*
 * Writes cheque screens straight to a serial-port display as code page 866 bytes, using form feed
 * as the clear command and CR LF between the two lines. The port opens in the constructor with
 * SerialPort defaults, and Init then applies the configured baud rate and parity. Each public
 * output method runs inside Try, which reports exceptions through ExceptionManager instead of
 * throwing, and starts by clearing the screen. Unlike the timer-based driver, there is no
 * scrolling.
 */
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMUtils;
using System;
using System.Globalization;
using System.IO.Ports;
using System.Text;

namespace ralraRex.ARMCasher.Drivers.CustomerDisplay
{
    public class DirectCustomerDisplay : ICustomerDisplay
    {
        private readonly SerialPort _serialPort;

        private readonly Encoding _encoding;

        public DirectCustomerDisplay(int comPortNumber)
        {
            // Only positive numbers are accepted, giving names such as COM3. Because the port
            // opens here, a busy or missing port throws out of the constructor, where the factory
            // catches it.
            if (comPortNumber <= 0)
                throw new ArgumentException("comPortNumber");

            // Every string is encoded with code page 866, which holds Cyrillic characters, before
            // it is written.
            _encoding = Encoding.GetEncoding(866);

            var comPortName = "COM" + comPortNumber.ToString("0");

            _serialPort = new SerialPort(comPortName);
            _serialPort.Open();
        }

        /// <summary>
        /// A failed final clear is ignored, so the port is always disposed.
        /// </summary>
        public void Dispose()
        {
            try { Clear(); } catch { }

            _serialPort.Dispose();
        }

        /// <summary>
        /// The port is chosen at construction; Init applies the configured rate and parity to it.
        /// </summary>
        public void Init(int portNumber, int dislpType, int baudRate, int parity)
        {
            // The int parity is cast to the Parity enum, so 0 is None, 1 Odd and 2 Even; the
            // already open port takes the new settings.
            _serialPort.BaudRate = baudRate;
            _serialPort.Parity = (Parity)parity;
        }

        /// <summary>
        /// Wraps every public output, so a serial or encoding failure shows a message instead of
        /// reaching the caller.
        /// </summary>
        private void Try(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                ExceptionManager.ShowException(ex);
            }
        }

        private void Clear()
        {
            Write("\f");
        }

        public void ClearDisplay()
        {
            Try(Clear);
        }

        private void Write(string text)
        {
            var bytes = _encoding.GetBytes(text);
            _serialPort.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// waitingInterval is ignored and the text is written once, immediately. The inner
        /// ClearDisplay has its own Try, so a failed clear is reported and the write still runs.
        /// </summary>
        public void PrintRuningString(string text, int waitingInterval)
        {
            Try(() =>
            {
                ClearDisplay();
                Write(Transliter.Cyrillic(text, 0));
            });
        }

        public void ShowChequeItem(CustomerDisplayInputData cheque)
        {
            Try(() =>
            {
                ClearDisplay();

                var quantity = cheque.QUANTITY;
                var lotPriceVat = cheque.LOT_PRICE_VAT;
                var summ = cheque.SUMM;

                switch (AppConfigurator.KKMSettings.customerDisplayType)
                {
                    case 0:
                    case 2:
                        // The name goes through Transliter.Cyrillic with 19, then CR LF moves
                        // output to the second line.
                        Write(Transliter.Cyrillic(cheque.GOODS_NAME,19));
                        Write("\r\n");
                        // Quantity uses decimal's default formatting, so its scale is kept: 1.500
                        // prints as 1.500, not 1.50. A tab separates it from the price.
                        Write(string.Format("{0}:{1}"
                            ,Transliter.Cyrillic("Кво",0)
                            ,quantity));
                        Write("\t");
                        Write(string.Format("{0}:{1}"
                            ,Transliter.Cyrillic("Цена",0)
                            ,lotPriceVat.ToString("#0.00", CultureInfo.CurrentCulture)));
                        break;
                    case 1:
                        Write(Transliter.Cyrillic(cheque.GOODS_NAME, 19));
                        Write("\r\n");
                        Write(string.Format("{0}: {1}"
                            , Transliter.Cyrillic("К оплате", 0),
                            summ.ToString("#0.00")));
                        break;
                }
            });
        }

        public void ShowChequeTotal(CustomerDisplayInputData cheque)
        {
            Try(() =>
            {
                ClearDisplay();
                // A negative discount is shown as zero.
                var discSum = cheque.SUM_DISCOUNT < 0 ? 0.0m : cheque.SUM_DISCOUNT;

                switch (AppConfigurator.KKMSettings.customerDisplayType)
                {
                    case 0:
                    case 1:
                        Write(string.Format("{0}:{1}",
                            Transliter.Cyrillic("К оплате", 0),
                            cheque.SUMM.ToString("#0.00", CultureInfo.CurrentCulture)));
                        Write("\r\n");
                        Write(string.Format("{0}:{1}",
                            Transliter.Cyrillic("Сумма скидки", 0),
                            discSum.ToString("#0.00", CultureInfo.CurrentCulture)));
                        break;
                    case 2:
                        Write(string.Format("{0}:{1}",
                            Transliter.Cyrillic("К оплате", 0),
                            cheque.SUMM.ToString("#0.00", CultureInfo.CurrentCulture)));
                        Write("\r\n");
                        // Change is Recive minus SUMM only when something was received, for
                        // example 500 - 432.10 = 67.90; otherwise it is 0.
                        Write(string.Format("{0}:{1:#0.00}",
                            Transliter.Cyrillic("Сдача",0),
                            cheque.Recive > 0 ? cheque.Recive - cheque.SUMM : 0));
                        break;
                }
            });
        }

        /// <summary>
        /// Shows the same screen as the type 0 and 1 totals, whatever the display type.
        /// </summary>
        public void PrintDiscount(CustomerDisplayInputData cheque)
        {
            Try(() =>
            {
                ClearDisplay();

                var discSum = cheque.SUM_DISCOUNT < 0 ? 0.0m : cheque.SUM_DISCOUNT;

                Write(string.Format("{0}:{1}",
                    Transliter.Cyrillic("К оплате", 0),
                    cheque.SUMM.ToString("#0.00", CultureInfo.CurrentCulture)));
                Write("\r\n");
                Write(string.Format("{0}:{1}",
                    Transliter.Cyrillic("Сумма скидки", 0),
                    discSum.ToString("#0.00", CultureInfo.CurrentCulture)));
            });
        }
    }
}
