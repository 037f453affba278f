/*
 * Drives a Fw16 fiscal register through an EcrCtrl instance and adapts it to the IKkmDriver
 * contract. Initialize must run first: it connects on a fixed port and speed and programs the
 * tender slots. Every other member dereferences that driver. PrintCheque routes a cheque to a
 * cash-in document, a cash-out document or a fiscal receipt, and offers the operator a retry
 * dialog when one fails. Reports, copies and other free-text output go through PrintNonFiscalDoc,
 * using line builders inherited from DefaultKKMDriver. Several members return fixed values or do
 * nothing.
 */
namespace ralraRex.ARMCasher.Pilot_54FZ
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Xml;
    using Fw16.Model;
    using ralraRex.ARMCommon.Log;
    using ralraRex.KKMWrapper;
    using Fw16;
    using System.Windows.Forms;
    

    public class Pilot_54FZKKKMDriver : DefaultKKMDriver, IKkmDriver, IDisposable
    {
        /// <summary>
        /// Fixed serial port number, passed to Init together with a speed of 57600; nothing in the
        /// class changes it.
        /// </summary>
        int portNumber = 1;       //номер порта, к которому подключен ККМ
        /// <summary>
        /// Stays null until Initialize runs, so calling any other member first fails, except
        /// Dispose, which then does nothing.
        /// </summary>
        private EcrCtrl driver;    //драйвер ККМ
        public void Initialize()
        {
            //инициализируем драйвер ККМ
            driver = new EcrCtrl();
            // The port must be open before SetPaymentTypes, because tender programming talks to
            // the device.
            driver.Init(portNumber, 57600);
            SetPaymentTypes();
        }

        /// <summary>
        /// Programs tender slot 0 as cash, slot 1 as bank card and slot 2 as credit. Any failure is
        /// logged and swallowed, so Initialize still succeeds when the tenders could not be set.
        /// </summary>
        private void SetPaymentTypes()
        {
            try
            {
                driver.Service.SetTender(0, new Fw16.Native.CmdExecutor.TenderInfo()
                {
                    Mode = Fw16.Native.CmdExecutor.TenderType.Cash,
                    Name = "НАЛИЧНЫЕ"
                });
                driver.Service.SetTender(1, new Fw16.Native.CmdExecutor.TenderInfo()
                {
                    Mode = Fw16.Native.CmdExecutor.TenderType.BankCard1,
                    Name = "БАНКОВСКАЯ КАРТА"
                });
                //кредит
                driver.Service.SetTender(2, new Fw16.Native.CmdExecutor.TenderInfo()
                {
                    Mode = Fw16.Native.CmdExecutor.TenderType.CorporatedCard,
                    Name = "КРЕДИТ"
                });
            }
            catch (Exception ex)
            {
                ARMLogger.Error("Ошибка при установке типов платежей");
                ARMLogger.Error(ex.ToString());
            }
        }

        public string HeaderText { get; set; }

        public string EndText { get; set; }

        /// <summary>
        /// Left empty, so this driver prints no QR code.
        /// </summary>
        protected override void PrintQRCode(string qrCode)
        {
        }

		public KkmDataValidateSupport KkmDataValidateSupport
		{ 
			get { return KkmDataValidateSupport.AsFfdTag; } 
		}

        /// <summary>
        /// Returns the receipt number for sale and return cheques, and 0 for cash-in, cash-out and
        /// unrecognised types. Despite the variable name, the value is a document number, not QR
        /// data.
        /// </summary>
        public long PrintCheque(KKM_CHEQUE cheque, string kkmName, XmlDocument parameters)
        {
            ushort qrCode = 0;
            while (true)
            {
                try
                {
                    switch (cheque.CHEQUE_TYPE_ENUM)
                    {
                        case KKM_ChequeType.IN:
                            CashIn(cheque);
                            break;
                        case KKM_ChequeType.OUT:
                            CashOut(cheque);
                            break;
                        case KKM_ChequeType.SELL_RECEIPT:
                            // Sales pass null parameters, so GetDiscountInfo gets no document to
                            // read; only returns forward the caller's XML.
                            qrCode = PrintChequeKKM(cheque, Fw16.Model.ReceiptKind.Sales, null);
                            break;
                        case KKM_ChequeType.RETURN_RECEIPT:
                            qrCode = PrintChequeKKM(cheque, Fw16.Model.ReceiptKind.Returns, parameters);
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception e)
                {
                    // Yes restarts the whole switch, and so the whole document. PrintChequeKKM has
                    // already aborted the failed receipt, so a retry begins a fresh one. No or
                    // Cancel rethrows the original exception to the caller.
                    if (MessageBox.Show(e.Message + "\r\nПовторить печать?", "Ошибка при печати", MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
                        continue;
                    else
                        throw;
                }
                // Reached only after the switch finished without throwing, which ends the retry
                // loop.
                break;
            }
            return qrCode;
        }


        /// <summary>
        /// Opens a receipt, then adds item lines, discount and compensation text, payments and the
        /// footer, in that order. On any exception it aborts the open receipt and rethrows. If the
        /// abort itself fails, that error is only logged, and the original exception still
        /// propagates.
        /// </summary>
        private ushort PrintChequeKKM(KKM_CHEQUE cheque,
        Fw16.Model.ReceiptKind chequeType,
        XmlDocument parameters)
        {
            // The anonymous object carries the receipt attributes: common taxation and the
            // cheque's client id.
            Fw16.Ecr.Receipt rec =
            driver.Shift.BeginReceipt(
            OperatorName,
            chequeType,
            new
            {
                TaxationType = Fs.Native.TaxationType.Common,
                ClientId = cheque.ClientID
            });
            try
            {
            //напечатаем заголовок, если он есть
            if (!string.IsNullOrWhiteSpace(HeaderText))
                rec.PrintText(HeaderText.NewLineString());
            //добавим позиции
            StringBuilder sb;
            string series, bestBefore;
            decimal discountInRub;
            Fw16.Ecr.ReceiptEntry ent;


            // напечатаем позиции чека
            foreach (KKM_CHEQUE_ITEM itm in cheque.CHEQUE_ITEMS)
            {                              
                sb = new StringBuilder();
                sb.Append(string.Format("{0} {1}", itm.UNIT_NAME, itm.GOODS_NAME));

       
                //если надо указать серию и срок годности
                if (itm.SCALING_RATIO_FACTOR)
                {
                    series = string.IsNullOrEmpty(itm.SERIES) ? "________" : itm.SERIES;
                    bestBefore = string.IsNullOrEmpty(itm.BEST_BEFORE) ? "________" : itm.BEST_BEFORE;
                    sb.Append(string.Format(" Серия:{0} СГ:{1}", series, bestBefore));
                }
                if (itm.SUMM_DISCOUNT != 0)
                {
                    if (KkmWrapperSettings.PrintDiscountPercent)
                    {
                        // The percentage is taken against the pre-discount amount. For example,
                        // with SUMM 90 and SUMM_DISCOUNT 10, it computes 100*10/(90+10) and prints
                        // "10.00%=10.00".
                        sb.Append(string.Format(" (Скидка: {0}%={1})", ((100 * itm.SUMM_DISCOUNT) / (itm.SUMM + itm.SUMM_DISCOUNT)).ToString("#0.00"), itm.SUMM_DISCOUNT.ToString("#0.00")));
                    }//if (KkmWrapperSettings.PrintDiscountPercent)
                    else
                    {
                        sb.Append(string.Format(" (Скидка: {0})", itm.SUMM_DISCOUNT.ToString("#0.00")));
                    }//else for if (KkmWrapperSettings.PrintDiscountPercent)
                }//if (itm.SUMM_DISCOUNT != 0)
                // Credit discount is added to the ordinary discount. A price line is printed above
                // the item only when their total is positive.
                discountInRub = itm.SUMM_DISCOUNT + itm.CREDIT_DISCOUNT;
                if (discountInRub > 0)
                {
                    rec.PrintText(string.Format("Цена: {0}", itm.LOT_PRICE_VAT.FormatDecimal(2)).NewLineString());
                }

                // The item cost is the full price times quantity, minus both discounts. For
                // example, price 50, quantity 2, SUMM_DISCOUNT 10 and CREDIT_DISCOUNT 5 give 100 -
                // 15 = 85. The description is the text built above.
                ent = rec.NewItemCosted(null, sb.ToString(), itm.QUANTITY, GetVATInfo(itm), itm.LOT_PRICE_VAT * itm.QUANTITY - discountInRub);

                rec.AddEntry(ent);
            }
            // The percentage form takes priority. The sum form is printed only when percentages
            // are off and PrintDiscountSumm is on.
            if (cheque.SUM_DISCOUNT > 0)
            {
                if (KkmWrapperSettings.PrintDiscountPercent)
               {
                    rec.PrintText(string.Format("СКИДКА НА ЧЕК: {0}%",
                    (100 * cheque.SUM_DISCOUNT / (cheque.SUMM + cheque.SUM_DISCOUNT)).FormatDecimal(2)).NewLineString());
                }// if (KkmWrapperSettings.PrintDiscountPercent)
                else if (KkmWrapperSettings.PrintDiscountSumm)
                {
                   rec.PrintText(string.Format("СКИДКА НА ЧЕК: {0}",
                   cheque.SUM_DISCOUNT.FormatDecimal(2)).NewLineString());
               } //else for if (KkmWrapperSettings.PrintDiscountPercent)
            }//if (cheque.SUM_DISCOUNT > 0)
            //условия скидки по льготам
            if (KkmWrapperSettings.PrintDiscountPercent && cheque.SUM_CREDIT > 0)
            {
                string template = cheque.RegisterCreditPaymentsInKKM ?
                    "Скидка на сумму чека по СК:{0:#.##}%" : "Скидка на сумму чека по льготе:{0:#.##}%";
                rec.PrintText(string.Format(template, (100 * cheque.SUM_CREDIT / cheque.SUMM)).NewLineString());
            }

            // The true argument and the parameters document go to the inherited GetDiscountInfo; a
            // null result prints nothing.
            var discountInfo = GetDiscountInfo(parameters, true);
            if (discountInfo != null)
                foreach (var ln in discountInfo)
                    rec.PrintText(ln.NewLineString());

            if (cheque.SUM_SK != 0)
            {
                rec.PrintText(string.Format("       СУММА ВОЗМЕЩЕНИЯ СК: {0}",
               cheque.SUM_SK.ToString("#0.00")).NewLineString());
                rec.PrintText(" ".NewLineString());
            }
            if (cheque.SUM_CREDIT > 0)
            {
                string template = cheque.RegisterCreditPaymentsInKKM ?
                    "Из них к возмещению СК: {0:0.00}" : "Из них к возмещению по льготе: {0:0.00}";
                rec.PrintText(string.Format(template, cheque.SUM_CREDIT).NewLineString());
                rec.PrintText(" ".NewLineString());
            }
            // When the received amount exceeds the cheque total, the received amount is passed as
            // cash instead of SUM_CASH. For example, SUMM 100 and Recive 150 pass 150 as cash.
            decimal cashSumm = cheque.Recive > cheque.SUMM ? cheque.Recive : cheque.SUM_CASH;
            decimal cardSumm = cheque.SUM_CARD;
            // Credit is registered as a payment on the device only when
            // RegisterCreditPaymentsInKKM is set; otherwise it appears only in the printed text
            // above.
            decimal creditSumm = cheque.RegisterCreditPaymentsInKKM ? cheque.SUM_CREDIT : 0;
           
            //Собственно оплата
            if (cashSumm > 0)
                rec.AddPayment(Fw16.Model.TenderCode.Cash, cashSumm);
            if (cardSumm > 0)
                rec.AddPayment(Fw16.Model.TenderCode.BankCard1, cardSumm);
            if (creditSumm > 0)
                 rec.AddPayment(Fw16.Model.TenderCode.CorporatedCard, creditSumm);
            if (!string.IsNullOrWhiteSpace(EndText))
                rec.PrintText(EndText.NewLineString());
            // Completing the receipt yields the document whose Number is returned up to
            // PrintCheque.
            return rec.Complete().Number;
            }
            catch
            {
                try { rec.Abort(); }
                catch (Exception ex) { ARMLogger.Error(ex.ToString()); }
                throw;
            }
        }


        /// <summary>
        /// Maps a VAT rate of 0 to VAT0 and 10 to VAT10. Any other rate, and a null item, gives
        /// VAT18.
        /// </summary>
        Fw16.Native.CmdExecutor.VatCodeType GetVATInfo(KKM_CHEQUE_ITEM ci)
        {
            var vatInfo = Fw16.Native.CmdExecutor.VatCodeType.VAT18;
            if (ci != null)
            {
                switch (ci.VAT_SAL)
                {
                    case 0:
                        vatInfo = Fw16.Native.CmdExecutor.VatCodeType.VAT0;
                        break;
                    case 10:
                        vatInfo = Fw16.Native.CmdExecutor.VatCodeType.VAT10;
                        break;
                    case 18:
                    default:
                        vatInfo = Fw16.Native.CmdExecutor.VatCodeType.VAT18;
                        break;
                }
            }
            return vatInfo;
        }


        /// <summary>
        /// Throws with a status message whenever the device reports anything other than Normal.
        /// </summary>
        void CheckStatus()
        {
            var gs = driver.Info.Status;
            if (gs != Fw16.Ecr.GeneralStatus.Normal)
                throw new Exception(KKMSysMessageUtils.GetMessageInvalidStatus(gs.ToString()));
        }

        /// <summary>
        /// CashOut and CashIn build the same non-fiscal document, differing only in type, Pay or
        /// Income. Each adds an optional header and a single cash tender for the cheque's SUMM,
        /// then completes with a full cut.
        /// </summary>
        void CashOut(KKM_CHEQUE cheque)
        {
            ARMLogger.Trace("Изъятие наличных");
            var ncr = driver.Shift.BeginNonFiscal(Fw16.Native.CmdExecutor.NFDocType.Pay, null);
            if (!string.IsNullOrWhiteSpace(HeaderText))
                ncr.PrintText(HeaderText.NewLineString());
            ncr.AddTender(new Fw16.Model.Tender() { Code = Fw16.Native.CmdExecutor.TenderCode.Cash, Amount = cheque.SUMM });
            ncr.Complete(Fw16.Native.CmdExecutor.DocEndMode.FullCut);
        }

        void CashIn(KKM_CHEQUE cheque)
        {
            ARMLogger.Trace("Внесение наличных");
            var ncr = driver.Shift.BeginNonFiscal(Fw16.Native.CmdExecutor.NFDocType.Income, null);
            if (!string.IsNullOrWhiteSpace(HeaderText))
                ncr.PrintText(HeaderText.NewLineString());
            ncr.AddTender(new Fw16.Model.Tender() { Code = Fw16.Native.CmdExecutor.TenderCode.Cash, Amount = cheque.SUMM });
            ncr.Complete(Fw16.Native.CmdExecutor.DocEndMode.FullCut);
        }

        /// <summary>
        /// Both arguments are ignored; the device prints its own X report.
        /// </summary>
        public void PrintXReport(bool startReport, KKM_CASH_SESSION cashSession)
        {
            ARMLogger.Trace("Формирование X-отчета");
            this.driver.Shift.PrintXReport();
        }

        /// <summary>
        /// Печать отчета о состоянии расчетов
        /// </summary>
        public void PrintCurrentCalcStateReport()
        {
            ARMLogger.Trace("Формирование отчета о состоянии расчетов");
            // The report is begun and completed immediately, with no content added.
            var rep = driver.Service.BeginReportFs(OperatorName);
            rep.Complete();
        }


        /// <summary>
        /// Closing the shift is what produces the Z report; the cash session argument is ignored.
        /// </summary>
        public void PrintZReport(KKM_CASH_SESSION cashSession)
        {
            ARMLogger.Trace("Формирование Z-отчета");
            driver.Shift.Close(OperatorName);
        }

        /// <summary>
        /// Печать фискального отчета
        /// </summary>
        public void PrintTaxReport()
        {
        }

        /// <summary>
        /// Lines come from the inherited GetYReportData and print with the header.
        /// </summary>
        public void PrintYReport(List<KKM_YReportData> yReportData)
        {
            ARMLogger.Trace("Формирование Y-отчета");
            PrintNonFiscalDoc(GetYReportData(yReportData), true);
        }
        /// <summary>
        /// Reads and writes the device's own clock directly.
        /// </summary>
        public DateTime KkmDate
        {
            get
            {
                return driver.Info.Clock;
            }
            set
            {
                driver.Info.Clock = value;
            }
        }

        public void PrintChequeCopy(KKM_CHEQUE cheque)
        {
            PrintNonFiscalDoc(GetChequeCopyToPrint(cheque), true);
        }

        public void OpenDrawer()
        {
            try
            {
                // Drawer 0 is opened only when it is not already reported open. Errors are logged,
                // not thrown.
                if (driver.Commands.CmdGetDrawerState(0) != Fw16.Native.CmdExecutor.DrawerState.OPEN)
                    driver.Commands.CmdOpenDrawer(0);
            }
            catch (Exception e)
            {
                ARMLogger.Error("Ошибка при открытии денежного ящика");
                ARMLogger.Error(e.ToString());
            }
        }

        /// <summary>
        /// Opens a shift under the current operator only when the device reports none open.
        /// </summary>
        void OpenSession()
        {
            if (!driver.Shift.GetInfo().Opened)
                driver.Shift.Open(OperatorName);
        }


        /// <summary>
        /// Reading this property opens a shift as a side effect. The value is register 1 minus
        /// register 2, so 500 and 120 give 380. Register read errors are logged and give 0. Errors
        /// from OpenSession are outside the try and do propagate.
        /// </summary>
        public decimal KKMCashSessionSum
        {
            get
            {
                OpenSession();
                try
                {
                    decimal chequesSumm = driver.Info.GetRegister(1);
                    decimal returnsSumm = driver.Info.GetRegister(2); //возвраты
                    return chequesSumm - returnsSumm;
                }
                catch (Exception e)
                {
                    ARMLogger.Error("Ошбика при получении значений суммовых регистров");
                    ARMLogger.Error(e.ToString());
                }
                return 0;
            }
        }

        public string GetKKMState()
        {
            return string.Empty;
        }

        public void PrintSectionReport(List<KKM_SectionReportData> reportData, decimal summTotal)
        {
            PrintNonFiscalDoc(GetSectionReportToPrint(reportData, summTotal), true);
        }

        /// <summary>
        /// Получаем сумму в ККМ
        /// </summary>
        /// <returns></returns>
        public decimal GetCashSumm()
        {
            try
            {
                // A failure here is logged and the method returns decimal.MaxValue rather than
                // throwing.
                return driver.Info.GetRegister(111); //итого выручка
            }
            catch (Exception e)
            {
                ARMLogger.Error("Ошибка при получении суммы наличных в кассе");
                ARMLogger.Error(e.ToString());
            }
            return decimal.MaxValue;
        }

        public string GetKKMNumber()
        {
            return driver.Info.EcrInfo.Id;
        }

        public bool AllowPrintChequeWithoutOpenCashSession
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The header is printed only when printHeader is true and HeaderText is not blank. Each
        /// line is printed as given, and the document ends with a full cut.
        /// </summary>
        protected override void PrintNonFiscalDoc(IEnumerable<string> lines, bool printHeader)
        {
            var ncr = driver.Shift.BeginNonFiscal(Fw16.Native.CmdExecutor.NFDocType.Free, null);
            if (!string.IsNullOrWhiteSpace(HeaderText))
                if (printHeader)
                    ncr.PrintText(HeaderText.NewLineString());
            foreach (string ln in lines)
            {
                ncr.PrintText(ln.NewLineString());
            }
            ncr.Complete(Fw16.Native.CmdExecutor.DocEndMode.FullCut);
        }

        public KKMZReport ZReport
        {
            get
            {
                return null;
            }
        }

        public Func<long> GetKKMChequeNumber { get; set; }

        /// <summary>
        /// Only KKMException is caught, logged and turned into a null result. Other exceptions
        /// reach the caller.
        /// </summary>
        public KKMOFDStatus OFDStatus
        {
            get
            {
                try
                {
                    ARMLogger.Trace("Получение статуса информационного обмена с ОФД");

                    var ofdStatus = driver.Info.OfdStatus;

                    ARMLogger.Trace("Количество сообщений для ОФД: {0}", ofdStatus.MessageCount);

                    ARMLogger.Trace("Дата документа для ОФД первого в очереди: {0}", ofdStatus.DocumentDT);

                    // The message count is cast to int, and the date of the first queued document
                    // is wrapped as a nullable value.
                    return new KKMOFDStatus((int)ofdStatus.MessageCount, new DateTime?(ofdStatus.DocumentDT));
                }
                catch (KKMException ex)
                {
                    ARMLogger.Error("Ошибка при получении статуса информационного обмена с ОФД");
                    ARMLogger.Error(ex.ToString());
                }

                return null;
            }
        }

        public void Annulate()
        {
            // Annulation is unsupported, and calling this always throws.
            throw new NotImplementedException(KKMSysMessageUtils.GetMessageNotImplementedAnnulate());
        }

        /// <summary>
        /// SalesSum and ReturnsSum are constant zero and do not read the device.
        /// </summary>
        public decimal SalesSum
        {
            get { return 0.00m; }
        }
        public decimal ReturnsSum
        {
            get { return 0.00m; }
        }

		protected override void DrawString(string Data)  
        {
        }

        #region IDisposable Members

        /// <summary>
        /// The driver is disposed only if it implements IDisposable. If Initialize never ran, the
        /// cast yields null and nothing happens.
        /// </summary>
        public void Dispose()
        {
            var d = driver as IDisposable;
            if (d != null)
            {
                ARMLogger.Trace("Освобождаем ресурсы, используемые драйвером (Dispose)");
                d.Dispose();
            }
        }

        #endregion
        public void SetKKMOperatorName() { }      

        public Pilot_54FZKKKMDriver() { }

        public FiscalDocumentData FiscalDocumentData { get; private set; }


        #region IKkmDriver Members

        /// <summary>
        /// Always reports an open session, whatever the device state; callers rely on OpenSession
        /// elsewhere.
        /// </summary>
        public bool SessionOpened
        {
            get { return true; }
        }

        #endregion

        /// <summary>
        /// The explicit interface member defers entirely to the base class implementation.
        /// </summary>
        bool IKkmDriver.GetKizMarkProcessStatus(KIZ_MARK d)
        {
            return base.GetKizMarkProcessStatus(d);
        }
    }
}
