/*
 * Drives the customer-facing display through the Line45Class COM object and adds a scrolling line
 * on two System.Timers timers. Init enables the device and wires both timers. PrintRuningString
 * arms the waiting timer, and when that timer elapses while no scroll is running it starts the
 * running timer, which moves _runingString one column left every 500 ms. Every print and clear
 * call first runs RestartWaitingTimer, so any cheque output stops the scroll and pushes the next
 * one back by a full waiting interval. AppConfigurator.KKMSettings.customerDisplayType chooses how
 * cheque screens are laid out.
 */
using System;
using System.Timers;
using System.Windows.Forms;
using Line1C;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMUtils;
using ralraRex.ARMCommon.Log;
using System.Runtime.ExceptionServices;

namespace ralraRex.ARMCasher.Drivers.CustomerDisplay
{
    public class CustomerDisplayDriver : ICustomerDisplay
    {
        #region Поля
        /// <summary>
        /// Text scrolled by _runingTimer_Elapsed; PrintRuningString sets it, and it is kept until
        /// the next call.
        /// </summary>
        private string _runingString = string.Empty;
        private System.Timers.Timer _runingTimer = new System.Timers.Timer();
        private System.Timers.Timer _waitingTimer = new System.Timers.Timer();
        private Line45Class _driverNew;
        /// <summary>
        /// Column count used by the scroll arithmetic and passed to CreateWindow.
        /// </summary>
        private int _displayWidht = 20;
        /// <summary>
        /// Column where the scrolling text begins. It counts down from _displayWidht; a value below
        /// zero means that many leading characters have already scrolled off.
        /// </summary>
        private int _currentTextPosition;
        /// <summary>
        /// Set while a tick is drawing, so a tick that fires meanwhile on another thread-pool
        /// thread skips instead of drawing over it.
        /// </summary>
        private bool _drawingProgress;
        #endregion
        /// <summary>
        /// If the driver object is missing or the call throws, the getter shows a message, logs the
        /// exception and returns an empty string.
        /// </summary>
        public string ResultCodeDescriptor
        {
            get
            {
                try
                {
                    return this._driverNew.ResultDescription;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Дисплей покупателя откючен. Отображение невозможно");
                    ARMLogger.InfoException(e);
                }
                return string.Empty;
            }
        }
        /// <summary>
        /// The attribute lets the catch below also receive corrupted-state exceptions raised from
        /// the COM driver, which the runtime otherwise does not hand to managed catch blocks.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public void Init(int portNumber, int dislpType, int baudRate, int parity)
        {
            try
            {
                
                _driverNew = new Line45Class();
                // An already enabled device is switched off first, so the enable below always goes
                // from false to true.
                if (_driverNew.DeviceEnabled)
                {
                 _driverNew.DeviceEnabled = false;
                }
                _driverNew.DeviceEnabled = true;
                _driverNew.CreateWindow(0, 0, 2, _displayWidht, 2, _displayWidht);    
                // Handlers are attached only here, so scrolling works only after an Init that gets
                // this far. The running timer ticks every 500 ms, while the waiting interval comes
                // from PrintRuningString.
                this._runingTimer.Elapsed += new ElapsedEventHandler(_runingTimer_Elapsed);
                this._runingTimer.Interval = 500;
                this._waitingTimer.Elapsed += new ElapsedEventHandler(_waitingTimer_Elapsed);

            }
            catch (Exception ex)
            {
                // The failure is not rethrown: the display is switched off in settings and the
                // user is told, so the factory still gets this object back.
                AppConfigurator.KKMSettings.customerDisplayEnable = false;//let's disable if failed
                UtilsArm.ShowMessageErrorOK("Ошибка при инициализации дисплея покупателя");
                ARMLogger.Error("Ошибка при инициализации дисплея покупателя " + ex.Message);
            }
        }

        private void _waitingTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // While a scroll is already running, each further waiting tick does nothing, so the
            // scroll is not restarted from the right edge.
            if (this._runingTimer.Enabled) return;
            
            this._currentTextPosition = this._displayWidht;
            if (this._runingTimer.Enabled) this._runingTimer.Stop();
            this._runingTimer.Start();
        }

        private void _runingTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (!this._drawingProgress)
            {
                this._drawingProgress = true;
                this._driverNew.ClearText();
                string s = string.Empty;
                
                // Entering phase: the first (20 - position) characters are drawn starting at
                // column position. For example, position 15 shows 5 characters at column 15, and
                // position 20 shows none.
                if (this._currentTextPosition >= 0)
                {
                    
                    if (this._runingString.Length > (this._displayWidht - this._currentTextPosition))
                    {
                        s = this._runingString.Substring(0, this._displayWidht - this._currentTextPosition);
                    }
                    else
                    {
                        s = this._runingString;
                    }
                    this._driverNew.DisplayTextAt(0, this._currentTextPosition, s, 0);
                    this._currentTextPosition--;
                }
                else if (this._currentTextPosition < 0)
                {
                    // Leaving phase: characters from |position| onward are drawn at column 0 until
                    // fewer than 20 remain, then the text re-enters from the right. For a
                    // 30-character text, position -10 shows characters 10 to 29 and position -11
                    // resets to 20.
                    if ((this._runingString.Length + this._currentTextPosition) < (this._displayWidht))
                    {
                        this._currentTextPosition = this._displayWidht;
                    }
                    else
                    {
                        s = this._runingString.Substring(Math.Abs(this._currentTextPosition), this._displayWidht);
                        this._driverNew.DisplayTextAt(0, 0, s, 0);
                        this._currentTextPosition--;
                    }
                }
                this._drawingProgress = false;
            }
        }
        /// <summary>
        /// Passes positionY as the driver's first argument and positionX as the second, matching
        /// the row-then-column order of the other DisplayTextAt calls here.
        /// </summary>
        private void PrintText(int positionX, int positionY, string text)
        {
            this.RestartWaitingTimer();
            try
            {
                if ((this._driverNew != null) && (this._driverNew.DeviceEnabled))
                    this._driverNew.DisplayTextAt(positionY, positionX, text, 0);
            }
            catch (Exception e)
            {
                MessageBox.Show("Дисплей покупателя откючен. Отображение невозможно");
                ARMLogger.InfoException(e);
            }
        }
        public void ClearDisplay()
        {
            this.RestartWaitingTimer();
            try
            {
                if ((this._driverNew != null) && (this._driverNew.DeviceEnabled))
                    this._driverNew.ClearText();
            }
            catch (Exception e)
            {
                MessageBox.Show("Дисплей покупателя откючен. Отображение невозможно");
                ARMLogger.InfoException(e);
            }
        }
        /// <summary>
        /// Row 0 holds the name, cut to 20 characters. Row 1 holds the quantity at column 0 and the
        /// price at column 8, both with two decimals: 2 and 45.5 become 2.00 and 45.50, with the
        /// separator taken from the current culture.
        /// </summary>
        private void PrintPosition(string name, decimal quantity, decimal price)
        {
            this.RestartWaitingTimer();
            try
            {
                if ((this._driverNew == null) || (!this._driverNew.DeviceEnabled)) return;
                
                this._driverNew.ClearText();
                if (name.Length > this._displayWidht)
                    name = name.Substring(0, 20);
                this._driverNew.DisplayTextAt(0, 0, Transliter.Cyrillic(name, 0), 0);
                this._driverNew.DisplayTextAt(1, 0, string.Format("{0}:{1}", Transliter.Cyrillic("Кво", 0), quantity.ToString("#0.00", System.Globalization.CultureInfo.CurrentCulture)), 0);
                this._driverNew.DisplayTextAt(1, 8, string.Format("{0}:{1}", Transliter.Cyrillic("Цена", 0), price.ToString("#0.00", System.Globalization.CultureInfo.CurrentCulture)), 0);
            }
            catch (Exception e)
            {
                MessageBox.Show("Дисплей покупателя откючен. Отображение невозможно");
                ARMLogger.InfoException(e);
            }
        }
        /// <summary>
        /// Shows the name on row 0 and the amount due on row 1; ShowChequeItem uses it for display
        /// type 1.
        /// </summary>
        private void PrintPosition(string name, decimal total)
        {
            this.RestartWaitingTimer();
            try
            {
                if ((this._driverNew == null) || (!this._driverNew.DeviceEnabled)) return;

                this._driverNew.ClearText();
                this._driverNew.DisplayTextAt(0, 0, Transliter.Cyrillic(name, 20), 0);
                this._driverNew.DisplayTextAt(1, 0, string.Format("{0}: {1}", Transliter.Cyrillic("К оплате", 0), total.ToString("#0.00")), 0);
            }
            catch (Exception e)
            {
                MessageBox.Show("Дисплей покупателя откючен. Отображение невозможно");
                ARMLogger.InfoException(e);
            }
        }
        /// <summary>
        /// A zero interval or a missing or disabled device leaves the scroll off. Otherwise the
        /// text is replaced at once, so a scroll already running picks up the new text on its next
        /// tick at the current position.
        /// </summary>
        public void PrintRuningString(string text, int waitingInterval)
        {
            if ((this._driverNew == null) || (!this._driverNew.DeviceEnabled) || (waitingInterval == 0)) return;
            
            this._waitingTimer.Interval = waitingInterval;
            this._runingString = text;
            if (!this._waitingTimer.Enabled) this._waitingTimer.Start();
        }
        /// <summary>
        /// Stops any scroll and, only when a running line is armed, restarts the waiting countdown;
        /// a display never given a running line stays without one.
        /// </summary>
        private void RestartWaitingTimer()
        {
            if (this._runingTimer.Enabled) this._runingTimer.Stop();
            if (this._waitingTimer.Enabled)
            {
                this._waitingTimer.Stop();
                this._waitingTimer.Start();
            }
        }
        /// <summary>
        /// Types 0 and 2 show quantity and unit price, and type 1 shows the cheque total. Any other
        /// type leaves the display unchanged.
        /// </summary>
        public void ShowChequeItem(CustomerDisplayInputData cheque)
        {
            switch (AppConfigurator.KKMSettings.customerDisplayType)
            {
                case 0:
                case 2:
                    this.PrintPosition(Transliter.Cyrillic(cheque.GOODS_NAME, 0), cheque.QUANTITY, cheque.LOT_PRICE_VAT);
                    break;
                case 1:
                    this.PrintPosition(Transliter.Cyrillic(cheque.GOODS_NAME, 0), cheque.SUMM);
                    break;
            }
        }
        public void ShowChequeTotal(CustomerDisplayInputData cheque)
        {
            this.ClearDisplay();

            // A negative discount is shown as zero.
            var discSum = cheque.SUM_DISCOUNT < 0 ? 0.0m : cheque.SUM_DISCOUNT;

            // Types 0 and 1 show amount due and discount, and type 2 shows amount due and change.
            // Any other value leaves the display cleared.
            switch (AppConfigurator.KKMSettings.customerDisplayType)
            {
                case 0:
                case 1:                    
                    PrintText(0, 0, string.Format("{0}:{1}"
                                                    ,Transliter.Cyrillic("К оплате", 0)
                                                    ,cheque.SUMM.ToString("#0.00", System.Globalization.CultureInfo.CurrentCulture)));
                    PrintText(0, 1, string.Format("{0}:{1}"
                                                    ,Transliter.Cyrillic("Сумма скидки", 0), 
                                                    discSum.ToString("#0.00", System.Globalization.CultureInfo.CurrentCulture)));
                    break;
                case 2:
                    PrintText(0, 0, string.Format("{0}:{1}"
                                                    ,Transliter.Cyrillic("К оплате", 0)
                                                    ,cheque.SUMM.ToString("#0.00", System.Globalization.CultureInfo.CurrentCulture)));
                    // Change is Recive minus SUMM when something was received, for example 1000 -
                    // 870.50 = 129.50; with nothing received it shows 0.
                    PrintText(0, 1, string.Format("{0}:{1:#0.00}", Transliter.Cyrillic("Сдача", 0)
                                                                    ,cheque.Recive > 0 ? cheque.Recive - cheque.SUMM : 0));
                    break;
            }
        }
        /// <summary>
        /// Shows the same two lines as ShowChequeTotal does for types 0 and 1, whatever the display
        /// type.
        /// </summary>
        public void PrintDiscount(CustomerDisplayInputData cheque)
        {
            this.ClearDisplay();

            var discSum = cheque.SUM_DISCOUNT < 0 ? 0.0m : cheque.SUM_DISCOUNT;

            PrintText(0, 0, string.Format("{0}:{1}"
                                            ,Transliter.Cyrillic("К оплате", 0)
                                            , cheque.SUMM.ToString("#0.00", System.Globalization.CultureInfo.CurrentCulture)));
            PrintText(0, 1, string.Format("{0}:{1}"
                                            ,Transliter.Cyrillic("Сумма скидки", 0)
                                            ,discSum.ToString("#0.00", System.Globalization.CultureInfo.CurrentCulture)));
        }

        /// <summary>
        /// Clears and disables the device only if it is enabled.
        /// </summary>
        public void Dispose()
        {
            if ((this._driverNew != null) && (this._driverNew.DeviceEnabled))
            {
                this._driverNew.Clear();
                this._driverNew.DeviceEnabled = false;
            }
        }
    }
}
