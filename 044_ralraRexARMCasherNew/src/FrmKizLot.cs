/*
 * Lets a cashier pick KIZ marks for one receipt line from the marks cached for the same lot, then
 * attaches them to that line. ShowForm builds the form over a CHEQUE_ITEM and calls InitData,
 * which fills the checked list with cached marks of the line's global lot that are in state PROC
 * or PART and not already on the line. The form is then shown modally. Enter turns each checked
 * mark into a KizItem, runs the sale mark check, adds it to the line's Kiz collection and closes
 * with OK, while Escape cancels. ShowForm returns the chosen quantity and the remaining accessible
 * amount.
 */
namespace ralraRex.ARMCasherNew
{
    using ralraRex.ARMBusinessLogic.Caches.BarcodesCaches;
    using ralraRex.ARMCacheManager;
    using ralraRex.ARMCacheManager.Interfaces;
    using ralraRex.ARMCasher.BusinessObjects;
    using ralraRex.Kiz.Extensions.Markings;
    using ralraRex.KKMWrapper;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.Caching;
    using System.Text;
    using System.Windows.Forms;

    public class FrmKizLot : BaseFocusedForm
    {
        /// <summary>
        /// The receipt line being edited: InitData reads its lot and existing marks, and Enter adds
        /// marks to its Kiz collection and sets IS_KIZ.
        /// </summary>
        private CHEQUE_ITEM _chequeItem;
        private IContainer components;
        private CheckedListBox checkedListBox1;

        public decimal Accessible { get; protected set; }
        public decimal Quantity { get; protected set; }

        /// <summary>
        /// Creates no controls, so InitData and the key handler need the constructor that takes a
        /// receipt line.
        /// </summary>
        public FrmKizLot()
        {
        }

        public FrmKizLot(CHEQUE_ITEM chequeItem)
        {
            _chequeItem = chequeItem;
            InitializeComponent();
        }

        public void InitData()
        {
            var memoryCacheManager =
                new MemoryCacheManager(
                        System.Runtime.Caching.MemoryCache.Default);

            var kizCash = new KizBarcodesCache(memoryCacheManager).GetCache();

            // проверяем по кешу
            var kizOnChequeItem = new List<KizLot>();
            // Cache values are groups of lots, and every group is scanned, so the cost grows with
            // the whole cache and not just with this lot.
            foreach (var kizItem in kizCash.Values)
            {
                foreach (var kizLot in kizItem)
                {
                    if (kizLot.ID_LOT_GLOBAL == _chequeItem.ID_LOT_GLOBAL)
                    {
                        if (kizLot.STATE == "PROC" || kizLot.STATE == "PART")
                        {
                            kizOnChequeItem.Add(kizLot);
                        }
                    }
                }
            }
            // убираем те, которые уже есть в позиции чека
            IList<KizLot> free = new List<KizLot>();
            // Example: 5 cached marks for the lot, 3 of them in PROC or PART, and 1 of those
            // already on the line by ID_KIZ_GLOBAL leaves 2 free, so Accessible becomes 2.
            var kizOnCheckItems = _chequeItem.Kiz.ToList();
            foreach (var kizlot in kizOnChequeItem)
            {
                if (!kizOnCheckItems.Exists(k => k.ID_KIZ_GLOBAL == kizlot.ID_KIZ_GLOBAL))
                    free.Add(kizlot);
            }
            var availableLots = new BindingList<KizLot>(free);
            checkedListBox1.DataSource = availableLots;
            checkedListBox1.DisplayMember = "GTIN_SGTIN";
            checkedListBox1.ValueMember = "ID_KIZ_GLOBAL";

            // Provisional: after Enter it is replaced by the line's ACCESSIBLE minus its mark
            // count.
            Accessible = free.Count;
        }

        public static Tuple<decimal?, decimal> ShowForm(CHEQUE_ITEM chequeItem)
        {
            decimal? result = null;
            // On cancel the line's own ACCESSIBLE is returned and the quantity stays null, which
            // tells the caller that nothing was chosen.
            decimal accessible = chequeItem.ACCESSIBLE;

            using (var frm = new FrmKizLot(chequeItem))
            {
                frm.InitData();
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    result = frm.Quantity;
                    accessible = frm.Accessible;
                }
            }

            return new Tuple<decimal?, decimal>(result, accessible);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Enter:
                    
                    // Overwritten after the loop by the line's full mark count.
                    Quantity = checkedListBox1.CheckedItems.Count;
                    // Set even when no item is checked.
                    _chequeItem.IS_KIZ = true;
                    foreach (KizLot item in checkedListBox1.CheckedItems)
                    {
                        var barcode = item.BARCODE;

                        // Barcodes with this prefix are stored as Base64 and are decoded to UTF-8
                        // text before use.
                        if (barcode.StartsWith("MDE")) // штрихкод хранится в Base64 - декодируем
                        {
                            byte[] data = Convert.FromBase64String(barcode);
                            barcode = Encoding.UTF8.GetString(data);
                        }

                        var kiz = new KizItem(barcode)
                        {
                            QUANTITY = 1M,
                            IS_READY = item.IS_READY,
                            NUMERATOR = item.NUMERATOR,
                            DENOMINATOR = item.DENOMINATOR,
                            ID_LOT_GLOBAL = item.ID_LOT_GLOBAL,
                            ID_KIZ_GLOBAL = item.ID_KIZ_GLOBAL,
                            ID_PARENT = item.ID_KIZ_PARENT
                        };

                        // Checks the mark as a sale, using its numerator and denominator and the
                        // line quantity, before the mark is added to the line.
                        ChequeManager.CheckKizMark(barcode, item.NUMERATOR, item.DENOMINATOR, _chequeItem.QUANTITY, KMProcessType.Sale);

                        _chequeItem.Kiz.Add(kiz);
                    }
                    // Counts every mark on the line, including those present before the form
                    // opened. Example: ACCESSIBLE 10, 1 earlier mark and 2 checked gives Quantity
                    // 3 and Accessible 7.
                    Quantity = _chequeItem.Kiz.Count;
                    Accessible = _chequeItem.ACCESSIBLE - Quantity;          

                    // Setting DialogResult on the modal form closes it and ends ShowDialog in
                    // ShowForm.
                    DialogResult = DialogResult.OK;
                    break;
                case Keys.Escape:
                    DialogResult = DialogResult.Cancel;
                    break;
            }

            // The base handler runs for every key, Enter and Escape included.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.SuspendLayout();
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.Location = new System.Drawing.Point(4, 5);
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new System.Drawing.Size(337, 199);
            this.checkedListBox1.TabIndex = 0;
            // 
            // FrmKizLot
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 208);
            this.Controls.Add(this.checkedListBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmKizLot";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Неизрасходованные КИЗы";
            this.Controls.SetChildIndex(this.checkedListBox1, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
