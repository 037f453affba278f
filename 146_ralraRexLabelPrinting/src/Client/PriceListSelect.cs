using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.SyteTor.Server;

namespace ralraRex.LabelPrinting.Client
{
    /// <summary>
    /// Picks the chain price list whose special prices the label form shows, and whether the form
    /// shows only the rows priced by it. The price lists are read when the list is first opened.
    /// </summary>
    public class PriceListSelect : UserControl
    {
        private readonly ComboBox cbPriceList = new ComboBox();
        private readonly CheckBox chbFilter = new CheckBox();
        private bool loaded;

        public event EventHandler ValueChanged;
        public event EventHandler FilterChanged;

        public PriceListSelect()
        {
            chbFilter.Text = "Только по прайс-листу";
            chbFilter.AutoSize = true;
            chbFilter.Dock = DockStyle.Right;
            chbFilter.CheckedChanged += (s, e) => { if (FilterChanged != null) FilterChanged(this, e); };
            cbPriceList.DropDownStyle = ComboBoxStyle.DropDownList;
            cbPriceList.Dock = DockStyle.Fill;
            cbPriceList.DisplayMember = "Name";
            cbPriceList.DropDown += (s, e) => LoadPriceLists();
            cbPriceList.SelectedIndexChanged += (s, e) => { if (ValueChanged != null) ValueChanged(this, e); };
            Controls.Add(cbPriceList);
            Controls.Add(chbFilter);
            Size = new Size(350, 21);
        }

        private void LoadPriceLists()
        {
            if (loaded)
                return;
            loaded = true;
            cbPriceList.Items.Clear();
            foreach (var priceList in new SyteTorBl().LoadActivePriceLists())
                cbPriceList.Items.Add(priceList);
        }

        /// <summary>
        /// The chosen price list's id; 0 when none is chosen.
        /// </summary>
        public long PriceList
        {
            get
            {
                var priceList = cbPriceList.SelectedItem as ralraRex.SyteTor.BusinessObject.SyteTor;
                return priceList == null ? 0 : priceList.IdSyteTor;
            }
        }

        public bool Filter
        {
            get { return chbFilter.Checked; }
        }
    }
}
