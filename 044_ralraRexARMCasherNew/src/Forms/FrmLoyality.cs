/*
 * Shows the loyalty programs available for a cheque as a list of names and reports the chosen
 * program through LoyaltyTypeSelected before closing with OK. The items are the key/value pairs of
 * the dictionary passed to Bind, displayed by their Value. KeyPreview together with ProcessCmdKey
 * makes Enter and Esc work wherever focus is.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ralraRex.ARMCasher.Loyalty.Forms;
using ralraRex.Loyalty;

namespace ralraRex.ARMCasherNew.Forms
{
    /// <summary>
    /// Выбор программы лояльности для чека: список программ по названию; Enter или двойной щелчок
    /// выбирает программу, Esc — отмена.
    /// </summary>
    public class FrmLoyality : Form, IFrmLoyality
    {
        private readonly ListBox _list = new ListBox { Dock = DockStyle.Fill, Font = new Font("Arial", 12f), IntegralHeight = false };

        public FrmLoyality()
        {
            Text = "Программа лояльности";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 260);
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            KeyPreview = true;
            _list.DoubleClick += (s, e) => Choose();
            Controls.Add(_list);
        }

        public event Action<LoyaltySettings> LoyaltyTypeSelected;

        public void Bind(IDictionary<LoyaltySettings, string> loyaltySettings)
        {
            // DisplayMember "Value" shows the program name, while each item stays a whole pair, so
            // Choose can read the Key.
            _list.DisplayMember = "Value";
            // The pairs are copied into a list because a ListBox DataSource must be an IList or an
            // IListSource, and a dictionary is neither.
            _list.DataSource = loyaltySettings.ToList();
        }

        private void Choose()
        {
            // With nothing selected, for example after binding an empty dictionary, Choose returns
            // early. Enter then leaves the form open and no event fires.
            if (!(_list.SelectedItem is KeyValuePair<LoyaltySettings, string>))
                return;
            var item = (KeyValuePair<LoyaltySettings, string>)_list.SelectedItem;
            // The event fires before DialogResult is set, so subscribers handle the chosen program
            // while the form is still open.
            LoyaltyTypeSelected?.Invoke(item.Key);
            DialogResult = DialogResult.OK;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Enter)
            {
                Choose();
                return true;
            }
            if (keyData == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
