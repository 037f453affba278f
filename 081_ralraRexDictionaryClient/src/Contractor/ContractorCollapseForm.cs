/*
 * Collapses one contractor into another. Init takes the first of two rows as the one to replace
 * and the second as the target, and stores their IDs and names through SetContractors. The swap
 * button reverses the pair. OK asks for confirmation, with No as the default button, then calls
 * CollapseContractors on CONTRACTOR_BL with the stored IDs and closes with DialogResult.OK. A No
 * answer returns without any call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Common;
using ralraRex.Dictionary.Server;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.Client.Contractor
{
    /// <summary>
    /// Свёртка двух контрагентов (как свёртка товаров): первый заменяется вторым и удаляется.
    /// «Поменять» меняет их местами; OK после подтверждения сворачивает через CONTRACTOR_BL.
    /// </summary>
    public class ContractorCollapseForm : Form
    {
        private readonly TextBox tbFrom = new TextBox { ReadOnly = true };
        private readonly TextBox tbTo = new TextBox { ReadOnly = true };
        /// <summary>
        /// These are the IDs sent to CollapseContractors. SetContractors always changes them
        /// together with the text boxes, so the confirmation text names the same pair that gets
        /// collapsed.
        /// </summary>
        private long idFrom, idTo;

        public ContractorCollapseForm()
        {
            Text = "Свертка контрагентов";
            ClientSize = new Size(440, 104);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;

            tbFrom.Location = new Point(130, 12);
            tbFrom.Size = new Size(298, 20);
            tbTo.Location = new Point(130, 39);
            tbTo.Size = new Size(298, 20);
            var bChange = new Button { Text = "Поменять", Location = new Point(12, 70) };
            var bOk = new Button { Text = "OK", Location = new Point(272, 70) };
            var bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(353, 70) };
            // The lambda reads the current target values and passes them as the source, and the
            // reverse. The arguments are read before SetContractors overwrites the fields, so a
            // second click restores the original order.
            bChange.Click += (s, e) => SetContractors(idTo, tbTo.Text, idFrom, tbFrom.Text);
            bOk.Click += bOk_Click;
            Controls.Add(new Label { Text = "Заменить:", AutoSize = true, Location = new Point(12, 15) });
            Controls.Add(new Label { Text = "на контрагента:", AutoSize = true, Location = new Point(12, 42) });
            Controls.Add(tbFrom);
            Controls.Add(tbTo);
            Controls.Add(bChange);
            Controls.Add(bOk);
            Controls.Add(bCancel);
            CancelButton = bCancel;
        }

        /// <summary>
        /// Первые две строки списка: первая сворачивается во вторую.
        /// </summary>
        public void Init(List<DataRow> contractorRows)
        {
            // At least two rows are required, and fewer throws on the list indexer. Rows after the
            // second are ignored.
            SetContractors(Utils.GetLong(contractorRows[0], "ID_CONTRACTOR"), Utils.GetString(contractorRows[0], "NAME"),
                Utils.GetLong(contractorRows[1], "ID_CONTRACTOR"), Utils.GetString(contractorRows[1], "NAME"));
        }

        private void SetContractors(long from, string fromName, long to, string toName)
        {
            idFrom = from;
            idTo = to;
            tbFrom.Text = fromName;
            tbTo.Text = toName;
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, string.Format("Вы действительно хотите заменить контрагента\r\n[{0}]\r\nна контрагента\r\n[{1}]\r\nВНИМАНИЕ: Контрагент [{0}] будет удален из системы!", tbFrom.Text, tbTo.Text),
                    Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return;
            ((CONTRACTOR_BL)BLProvider.Instance.GetBL(typeof(CONTRACTOR_BL))).CollapseContractors(idFrom, idTo);
            // Setting DialogResult closes the modal dialog. If CollapseContractors throws, this
            // line is not reached.
            DialogResult = DialogResult.OK;
        }
    }
}
