/*
 * Lists bills as checkboxes and releases the reserve on the checked ones. Init with no arguments
 * loads the bills through BILL_BL.LoadOutdate. The overload takes bill rows from the caller, shows
 * each one by Text or Code, and keeps them in _bills. The unreserve button maps checked positions
 * back to bill Guids and passes them to BILL_BL.Unreserved. It then closes the form with
 * DialogResult.OK, while the Close button returns Cancel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.InvoiceOut.Bill.New.Server;
using ralraRex.MetaData.Client;

namespace ralraRex.Bill
{
    /// <summary>
    /// Счета с просроченной оплатой: список счетов (выбранные в журнале или, без выбора, все
    /// просроченные из BILL_BL.LoadOutdate); у отмеченных счетов резерв снимается (BILL_BL.Unreserved).
    /// </summary>
    public class out_date_form : Form
    {
        private readonly CheckedListBox clbBills;
        private readonly Button bUnreserve;
        /// <summary>
        /// Parallel to the list items, so entry i of _bills is item i of clbBills. Init must keep
        /// the two in the same order.
        /// </summary>
        private DataRowItem[] _bills = new DataRowItem[0];

        public out_date_form()
        {
            Text = "Просроченные счета";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(480, 340);
            clbBills = new CheckedListBox
            {
                Location = new Point(10, 10),
                Size = new Size(460, 285),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                CheckOnClick = true
            };
            bUnreserve = new Button { Text = "Снять резерв", Location = new Point(264, 305), Size = new Size(110, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            var bClose = new Button { Text = "Закрыть", DialogResult = DialogResult.Cancel, Location = new Point(380, 305), Size = new Size(90, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            bUnreserve.Click += bUnreserve_Click;
            Controls.AddRange(new Control[] { clbBills, bUnreserve, bClose });
            CancelButton = bClose;
        }

        /// <summary>
        /// Все счета с просроченной оплатой.
        /// </summary>
        public void Init()
        {
            Init(new BILL_BL().LoadOutdate().ToArray());
        }

        /// <summary>
        /// Данные счета; все отмечены.
        /// </summary>
        public void Init(DataRowItem[] bills)
        {
            // A null array is treated as empty, which disables the unreserve button.
            _bills = bills ?? new DataRowItem[0];
            clbBills.Items.Clear();
            foreach (DataRowItem bill in _bills)
                clbBills.Items.Add(string.IsNullOrEmpty(bill.Text) ? bill.Code : bill.Text, true);
            bUnreserve.Enabled = _bills.Length > 0;
        }

        /// <summary>
        /// Счета, отмеченные в списке.
        /// </summary>
        public List<Guid> CheckedBills()
        {
            var result = new List<Guid>();
            // CheckedIndices are positions in the list box and, through the parallel order, in
            // _bills.
            foreach (int index in clbBills.CheckedIndices)
                result.Add(_bills[index].Guid);
            return result;
        }

        private void bUnreserve_Click(object sender, EventArgs e)
        {
            List<Guid> bills = CheckedBills();
            // With nothing checked, the button does nothing and no question is asked.
            if (bills.Count == 0)
                return;
            if (MessageBox.Show(this, string.Format("Снять резерв по отмеченным счетам ({0})?", bills.Count), Text,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            new BILL_BL().Unreserved(bills);
            // Setting DialogResult to OK tells the caller that reserves were released. Closing
            // with the Close button returns Cancel instead.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
