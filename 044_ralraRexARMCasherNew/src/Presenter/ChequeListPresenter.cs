/*
 * Lists cheques and offers print actions for the selected one. The constructor loads the current
 * cash session's cheques and gives the view the hot-key captions. F11 replaces the list with the
 * cheques of a picked day. Each Refresh refills the master list, clears the details, rebinds the
 * grid and recomputes totals, which count only sale cheques.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew.Reports;
using ralraRex.ARMCommon;
using ralraRex.ARMUtils;
using ralraRex.CommonEx;
using ralraRex.MetaData.Core;
using ralraRex.ARMCasher.BusinessLogic;

namespace ralraRex.ARMCasherNew.Presenter
{
    class ChequeListPresenter : BaseChequeListPresenter<IChequeListView>
    {
        public ChequeListPresenter(IChequeListView view)
            : base(view)
        {
            Refresh(string.Empty);

            // Captions keyed by key combination, passed to the view for display. The actions
            // themselves are dispatched in HotKeyHandler.
            var reg = new Dictionary<Keys, string>
            {
                {Keys.F3 | Keys.Shift, "Тов. чек/КМ3"},
                {Keys.F3, "Копия чека"},
                {Keys.F11, "Выбор даты"},
                {Keys.F3 | Keys.Alt, "Квитанция Оптика"}
            };

            View.RegHotKeys(reg);
        }

        void Refresh(string filter)
        {
            var cashSession = CashSessionManager.CurrentCashSession;

            // A non-empty filter is used as the whole condition, so a date filter from F11 is not
            // limited to the current session.
            if (!string.IsNullOrWhiteSpace(filter))
            {
                MasterList = Model.List(filter, "ORDER BY DATE_CHEQUE", ServerType.Within);
            }
            else
            {
                if (cashSession == null)
                {
                    // With no open cash session and no filter, the list is empty and nothing is
                    // queried.
                    MasterList = Model.GetEmptyList();
                }
                else
                {
                    // Cheques of the current session, excluding those in the FORMING, PREVIEW and
                    // DEL states.
                    string strFilter = String.Format("ID_CASH_SESSION_GLOBAL = '{0}'" +
                                                     " AND DOCUMENT_STATE <> 'FORMING'" +
                                                     " AND DOCUMENT_STATE <> 'PREVIEW'" +
                                                     " AND DOCUMENT_STATE<>'DEL'",
                                                     cashSession.ID_CASH_SESSION_GLOBAL);

                    MasterList = Model.List(strFilter, "ORDER BY DATE_CHEQUE", ServerType.Within);
                }
            }

            // Extension data and missing values are filled before binding, so the grid and the
            // totals see complete rows.
            CHEQUE_EXTENSIONS.Fill(MasterList, ServerType.Within, Model, PaymentModel);
            Model.FillEmptyValuesFromServerDb(MasterList);
            // Details of the previously selected cheque are cleared because the master list was
            // replaced.
            DetailBs.Clear();
            MasterBs.DataSource = MasterList;
            MasterBs.ResetBindings(false);
            FillTotalInto();
        }

        protected override void FillTotalInto()
        {
            decimal totalSum = 0;
            int count = 0;

            foreach (CHEQUE item in MasterList)
            {
                // Only sale cheques count. For example, sales of 100 and 50 plus one return give
                // count 2, total 150 and average 75. With no sales the average is 0, which avoids
                // dividing by zero.
                if (item.CHEQUE_TYPE_ENUM == ChequeType.Sale)
                {
                    totalSum += item.SUMM;
                    count++;
                }
            }

            decimal average = count != 0 ? totalSum / count : 0;
            View.FillTotalInfo(count, totalSum, average);
        }

        protected override void HotKeyHandler(KeyEventArgs keys)
        {
            // Current is null when the list is empty; ShiftF3 and AltF3 return early on null.
            var cur = (CHEQUE)MasterBs.Current;

            // Shift is checked before Alt, so Shift+Alt+F3 runs the Shift action, and plain F3
            // runs only when neither modifier is held.
            if (keys.Shift)
            {
                switch (keys.KeyCode)
                {
                    case Keys.F3:
                        ShiftF3(cur);
                        break;

                    default:
                        break;
                }
            }
            else if (keys.Alt)
            {
                switch (keys.KeyCode)
                {
                    case Keys.F3:
                        AltF3(cur);
                        break;

                    default:
                        break;
                }
            }
            else
            {
                switch (keys.KeyCode)
                {
                    case Keys.F3:
                        ChequeManager.PrintChequeCopy(cur);
                        break;

                    case Keys.F11:
                        using (var fDatePicker = new FrmDatePicker())
                        {
                            // Cancel leaves the list unchanged.
                            if (fDatePicker.ShowDialog() == DialogResult.Cancel) { return; }
                            var dateBegin = Utils.SqlDate(fDatePicker.Date);
                            // The range runs from the picked Date to one second before the next
                            // day. For a picked day D at midnight, it covers D 00:00:00 through D
                            // 23:59:59.
                            var dateEnd = fDatePicker.Date.AddDays(1).AddSeconds(-1);
                            var filter = String.Format(" DATE_CHEQUE BETWEEN '{0}' AND '{1}'", dateBegin, Utils.SqlDate(dateEnd));
                            Refresh(filter);
                        }
                        break;

                    default:
                        break;
                }
            }
        }

        private static void AltF3(CHEQUE cheque)
        {
            if (cheque == null) { return; }

            var opticReport = new OptikaReport();
            opticReport.ShowReport(cheque.ID_CHEQUE_GLOBAL, false);
        }

        private static void ShiftF3(CHEQUE cheque)
        {
            if (cheque == null) { return; }

            switch (cheque.CHEQUE_TYPE_ENUM)
            {
                case ChequeType.Sale:
                    CashMemoReportManager.Print(cheque);
                    break;

                case ChequeType.ReturnSale:
                    // The KM3 report for a returned sale is available only online; offline, only a
                    // message is shown. Cheque types other than sale and return do nothing.
                    if (!DBUtils.IsOnline)
                    {
                        MessageBox.Show(@"Поддерживается только в режиме Online");
                        break;
                    }

                    var repKm3 = new RepKM3();
                    repKm3.ShowReport(cheque.ID_CHEQUE_GLOBAL, false);
                    break;
            }
        }
    }
}
