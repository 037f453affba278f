/*
 * Lets an operator check off the items of an assembly document by scanning codes, moving them from
 * an upper grid of uncontrolled items to a lower grid of controlled ones. Scans arrive from the
 * text box (Enter or the check button) or from the shared serial port manager, which is attached
 * only while the form is active. CheckBarcode sends marked codes to MoveItemByKizcode and plain
 * barcodes to MoveItemByBarcode, and both end in EndMove to refresh the grids. Links between items
 * and marked codes are written through the data manager as items move. Once nothing is left
 * uncontrolled, the finish button records the control and closes the form with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using ralraRex.Assembler.Interfaces.DataManagers;
using ralraRex.Assembler.Interfaces.Enums;
using ralraRex.Assembler.Interfaces.Models;
using ralraRex.CommonEx.Controls;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Parsers;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.SerialPortStuff;

namespace ralraRex.Assembler.Views
{
    public class ControllingForm : Form
    {
        private readonly Guid _idDocument;
        private readonly AssemblyDocumentsType _typeDocument;
        private readonly Guid _idEmployeeController;
        /// <summary>
        /// Signature used to marshal serial port data from the listener's thread onto the UI thread
        /// through Invoke.
        /// </summary>
        private delegate void OnDataReceived(byte[] barcodes);
        /// <summary>
        /// Both lists are bound to the grids through bsControlled and bsNonControlled, and items
        /// move between them in place. The grids show changes only after RefreshGrids resets the
        /// bindings.
        /// </summary>
        private IList<IAssemblyDocumentItem> _controlledItems;
        private IList<IAssemblyDocumentItem> _nonControlledItems;
        private readonly IAssemblerDataManager _dm;

        /// <summary>
        /// Set while the form is active and cleared on deactivation, so a null value makes late
        /// serial data be dropped rather than invoked.
        /// </summary>
        private OnDataReceived _dataReceivedDelegate;

        private IContainer components;
        private CueTextBox txtBarcode;
        private Button bCheckBarcode;
        private Panel panel1;
        private SplitContainer splitContainer;
        private GridControl grdNonControlled;
        private BindingSource bsNonControlled;
        private BindingSource bsControlled;
        private BandedGridView bandedGridView1;
        private GridBand gridBand0;
        private BandedGridColumn bandedGridColumn1;
        private BandedGridColumn bandedGridColumn2;
        private BandedGridColumn bandedGridColumn3;
        private BandedGridColumn bandedGridColumn4;
        private BandedGridColumn bandedGridColumn5;
        private BandedGridColumn bandedGridColumn6;
        private BandedGridColumn bandedGridColumn7;
        private BandedGridColumn bandedGridColumn15;
        private GridControl grdControlled;
        private BandedGridView bandedGridView2;
        private BandedGridColumn bandedGridColumn8;
        private BandedGridColumn bandedGridColumn9;
        private BandedGridColumn bandedGridColumn10;
        private BandedGridColumn bandedGridColumn11;
        private BandedGridColumn bandedGridColumn12;
        private BandedGridColumn bandedGridColumn13;
        private BandedGridColumn bandedGridColumn14;
        private BandedGridColumn bandedGridColumn16;
        private Button bControl;
        private System.Windows.Forms.ToolTip toolTip1;
        private GridBand gridBand1;
        private BandedGridColumn colNctrlRowNum;
        private BandedGridColumn colCtrlRowNum;

        /// <summary>
        /// Sealing the override lets the constructor assign Text without calling into an override
        /// from a derived class.
        /// </summary>
        public sealed override string Text
        {
            get { return base.Text; } 
            set { base.Text = value; }
        }

        /// <summary>
        /// InitializeControlledItems must run before the binding sources get their DataSource,
        /// because it creates both lists. The serial listener is attached on Activated rather than
        /// here.
        /// </summary>
        public ControllingForm(string docName, Guid idDocument, AssemblyDocumentsType typeDocument, Guid idEmployeeController, IList<IAssemblyDocumentItem> items, 
            IAssemblerDataManager dm)
        {
            InitializeComponent();
            _idDocument = idDocument;
            _typeDocument = typeDocument;
            _idEmployeeController = idEmployeeController;
            _dm = dm;
            InitializeControlledItems(items);

            Text = docName;
            bsNonControlled.DataSource = _nonControlledItems;
            bsControlled.DataSource = _controlledItems;
            Activated += ControllingForm_Activated;
            Deactivate += ControllingForm_Deactivate;
        }

        /// <summary>
        /// Subscribing only while active means only the foreground form reacts to scanner input.
        /// </summary>
        private void ControllingForm_Activated(object sender, EventArgs e)
        {
            InitializeSerialPortListener();
        }

        private void ControllingForm_Deactivate(object sender, EventArgs e)
        {
            DeinitializeSerialPortListener();
        }

        /// <summary>
        /// For SupplierReturn every item starts uncontrolled, stored code links are cleared for
        /// each item that has codes, and the method returns without EndMove. For other types, items
        /// are split by their Controlled flag, all links for the document are cleared, and they are
        /// then re-created for each code of each controlled item. EndMove may enable the finish
        /// button at once if nothing is uncontrolled.
        /// </summary>
        private void InitializeControlledItems(IList<IAssemblyDocumentItem> items)
        {
            if (_typeDocument == AssemblyDocumentsType.SupplierReturn)
            {
                _nonControlledItems = items;
                _controlledItems = new List<IAssemblyDocumentItem>();
                foreach (var i in _nonControlledItems.Where(a => a.KizLots.Any()))
                {
                    _dm.ClearKiz2DocumentItems(i.IdDocItem);
                }
                return;
            }
            _nonControlledItems = items.Where(a => a.Controlled == false).ToList();
            _controlledItems = items.Where(a => a.Controlled).ToList();
            _dm.ClearKiz2EshopOrderItems(_idDocument);
            foreach (var item in _controlledItems.Where(a => a.KizLots.Any()))
            {
                foreach (var kiz in item.KizLots)
                {
                    _dm.NewKiz2DocumentItem(item.IdDocItem, kiz.Key, item.IdLot, (int) _typeDocument);
                }
            }
            EndMove();
        }

        /// <summary>
        /// Activated and Deactivate alternate, so each added handler is removed before the next one
        /// is added.
        /// </summary>
        private void InitializeSerialPortListener()
        {
            SerialPortManager.Instance.DataReceived += SerialPortListenerOnDataReceived;
            _dataReceivedDelegate = OnSerialPortListenerOnDataReceived;
        }

        private void DeinitializeSerialPortListener()
        {
            SerialPortManager.Instance.DataReceived -= SerialPortListenerOnDataReceived;
            _dataReceivedDelegate = null;
        }

        /// <summary>
        /// Enter on the upper grid moves the whole current row, except rows from marked lots, which
        /// must be scanned code by code.
        /// </summary>
        private void grdNonControlled_KeyDown(object sender, KeyEventArgs e)
        {
            if (bsNonControlled == null || bsNonControlled.Current == null)
                return;
            IAssemblyDocumentItem item = bsNonControlled.Current as IAssemblyDocumentItem;
            if (e.KeyData == Keys.Return)
            {
                if(!item.IsKizLot)
                    MoveItem();
            }
        }

        /// <summary>
        /// Moves the full quantity of the current row, merging it by lot into the controlled list.
        /// </summary>
        private void MoveItem()
        {
            IAssemblyDocumentItem item = bsNonControlled.Current as IAssemblyDocumentItem;
            if (item == null)
                return;
            AddItemToControlled(item);
            _nonControlledItems.Remove(item);
            EndMove();
        }

        /// <summary>
        /// Rows are merged by IdLot. For example, a controlled row for lot L with quantity 2 plus a
        /// moved row of quantity 3 gives 5, and the moved object itself is not added.
        /// </summary>
        private void AddItemToControlled(IAssemblyDocumentItem movedItem)
        {
            IAssemblyDocumentItem findItem = _controlledItems.FirstOrDefault(x => x.IdLot == movedItem.IdLot);
            if (findItem == null)
            {
                _controlledItems.Add(movedItem);
            }
            else
            {
                findItem.ChangeQuantityAndRecalc(findItem.Quantity + movedItem.Quantity);
            }
        }

        /// <summary>
        /// The code link is stored before the lists change. If no controlled row has this lot, the
        /// clone becomes a new row holding the code. Otherwise the code is added to the existing
        /// row and its quantity grows by the moved quantity, which is 1 when called from
        /// MoveItemByKizcode.
        /// </summary>
        private void AddKizItemToControlled(IAssemblyDocumentItem movedItem, Guid idKizGlobal, string barcode)
        {
            _dm.NewKiz2DocumentItem(movedItem.IdDocItem, idKizGlobal, movedItem.IdLot, (int)_typeDocument);
            if (_controlledItems.All(x => x.IdLot != movedItem.IdLot))
            {
                movedItem.KizLots.Add(idKizGlobal, barcode);
                _controlledItems.Add(movedItem);
                return;
            }
            IAssemblyDocumentItem findItem = _controlledItems.FirstOrDefault(x => x.IdLot == movedItem.IdLot);
            findItem.KizLots.Add(idKizGlobal, barcode);
            findItem.ChangeQuantityAndRecalc(findItem.Quantity + movedItem.Quantity);
        }

        /// <summary>
        /// Takes one unit carrying this code out of its uncontrolled row: the code is removed, and
        /// the row is dropped at quantity 1 or reduced by one. The clone is taken after that
        /// reduction, so its codes are cleared and its quantity is forced to 1. For example, a row
        /// of 3 leaves 2 behind and moves 1.
        /// </summary>
        private void MoveItemByKizcode(string barcode)
        {
            IAssemblyDocumentItem nonControlledItem =
                _nonControlledItems.FirstOrDefault(x => x.KizLots.Any(a => a.Value == barcode));
            if (nonControlledItem == null)
                return;

            KeyValuePair<Guid, string> kiz = nonControlledItem.KizLots.FirstOrDefault(a => a.Value == barcode);
            nonControlledItem.KizLots.Remove(kiz.Key);
            if(nonControlledItem.Quantity == 1)
                _nonControlledItems.Remove(nonControlledItem);
            else
                nonControlledItem.ChangeQuantityAndRecalc(nonControlledItem.Quantity - 1);
            IAssemblyDocumentItem cloneKizItem = (IAssemblyDocumentItem) nonControlledItem.Clone();
            cloneKizItem.KizLots.Clear();
            cloneKizItem.ChangeQuantityAndRecalc(1);
            AddKizItemToControlled(cloneKizItem, kiz.Key, barcode);

            txtBarcode.Text = string.Empty;
            EndMove();
        }

        /// <summary>
        /// Considers only rows that do not require a marked-code scan (NeedKiz false). For
        /// quantities above 1 a dialog asks how many to move, and cancelling returns with nothing
        /// changed and the text left in the box. For example, a row of 5 with 2 chosen moves a
        /// clone of 2 and leaves 3.
        /// </summary>
        private void MoveItemByBarcode(string barcode)
        {
            IAssemblyDocumentItem nonControlledItem;
            nonControlledItem = _nonControlledItems.FirstOrDefault(x => x.Barcodes.Contains(barcode) && !x.NeedKiz);
            if (nonControlledItem == null)
                return;
            int quantityMoved = 1;
            if (nonControlledItem.Quantity > 1)
            {
                ControllingQuantityForm cForm = new ControllingQuantityForm(nonControlledItem);
                if (cForm.ShowDialog() == DialogResult.OK)
                {
                    quantityMoved = cForm.Quantity;
                }
                else
                {
                    return;
                }
            }
            IAssemblyDocumentItem movedItem = (IAssemblyDocumentItem)nonControlledItem.Clone();
            movedItem.ChangeQuantityAndRecalc(quantityMoved);

            AddItemToControlled(movedItem);
            if (nonControlledItem.Quantity == quantityMoved)
            {
                _nonControlledItems.Remove(nonControlledItem);
            }
            else
            {
                nonControlledItem.ChangeQuantityAndRecalc(nonControlledItem.Quantity - quantityMoved);
            }
            txtBarcode.Text = string.Empty;
            EndMove();
        }

        /// <summary>
        /// The scan inputs are disabled and the finish button is enabled only once the uncontrolled
        /// list is empty. Nothing here turns them back.
        /// </summary>
        private void EndMove()
        {
            if (_nonControlledItems.Count == 0)
            {
                bCheckBarcode.Enabled = false;
                txtBarcode.Enabled = false;
                bControl.Enabled = true;
            }
            RefreshGrids();
        }

        /// <summary>
        /// Passing false tells the binding sources that only the list contents changed, not the
        /// item properties' schema.
        /// </summary>
        private void RefreshGrids()
        {
            bsNonControlled.ResetBindings(false);
            bsControlled.ResetBindings(false);
        }

        /// <summary>
        /// Marked codes are parsed with KizItem and matched by GTIN_SGTIN against the KizLots
        /// values. The checks run in order: document complete, code already controlled, code in an
        /// uncontrolled row, and finally a lot-replacement lookup. Plain barcodes go to the else
        /// branch.
        /// </summary>
        private void CheckBarcode(string barcode)
        {
            if (KizParser.IsKiz(barcode))
            {
                KizItem kizMark = new KizItem(barcode);
                string barcodeMark = kizMark.GTIN_SGTIN;
                if (!_nonControlledItems.Any() && _controlledItems.Any())
                {
                    MessageBoxEx.ShowExc("Документ проконтролированн полностью.");
                    return;
                }
                if (_controlledItems.Any(x => x.KizLots.Any(a => a.Value == barcodeMark)))
                {
                    MessageBoxEx.ShowExc("Данный товар уже проконтролирован.");
                    return;
                }
                if (_nonControlledItems.Any(i => i.KizLots.Any(a => a.Value == barcodeMark)))
                {
                    MoveItemByKizcode(barcodeMark);
                    return;
                }
                var originalReplaceLot = _dm.CheckKizLot(_idDocument, barcodeMark, (int)_typeDocument);
                var replaceLots = originalReplaceLot.Where(a => a.IdLotNew != a.IdLotOld);
                // A replacement swaps one unit of the old lot row for one unit of the new lot in
                // the uncontrolled list, then re-runs this method with the same barcode against
                // the updated list.
                if (replaceLots.Any())
                {
                    // Работа с подменой документарок ставим определенную?! рваную?! позицию в НЕ проконтролированные
                    var replaceLot = replaceLots.FirstOrDefault();
                    Guid oldDocumentItemId = replaceLot.IdDocItem;
                    // For Kiz2Documents only replacements whose old lot is still uncontrolled
                    // count, and the old row id is taken from that uncontrolled row instead of the
                    // replacement record.
                    if (_typeDocument == AssemblyDocumentsType.Kiz2Documents)
                    {
                        replaceLot = replaceLots.Join(
                                _nonControlledItems,
                                rl => rl.IdLotOld,
                                ncl => ncl.IdLot,
                                (rl, ncl) => new { rl, ncl })
                            .Where(a => a.ncl != null)
                            .Select(a => a.rl)
                            .FirstOrDefault();
                        if (replaceLot == null)
                        {
                            MessageBoxEx.ShowExc("Товар не найден.");
                            txtBarcode.Text = "";
                            return;
                        }
                        oldDocumentItemId = _nonControlledItems.FirstOrDefault(a => replaceLot != null && a.IdLot == replaceLot.IdLotOld).IdDocItem;
                    }
                    // базовый запрос, добавляем строку в документ с новой рваной партией
                    Guid newDocumentItemId = _dm.NewDocumentItem(_idDocument, replaceLot.IdDocItem, replaceLot.IdLotNew, _typeDocument);
                    // A fresh read of the document's rows supplies the row objects that are not
                    // yet in the local list.
                    var newNonControlledItems = _dm.GetDocumentItems(_idDocument, _typeDocument);
                    // выбираем все строки документа с рваной партией которая предлагается к замене
                    var dels = _nonControlledItems.FirstOrDefault(a => a.IdDocItem == oldDocumentItemId);
                    // если она одна то просто убираем ее - меняем на новую
                    if (dels.Quantity <= 1)
                        _nonControlledItems.Remove(dels);
                    else // если их несколько то уменьшаем одну в количестве и выводим новую
                        dels.ChangeQuantityAndRecalc(dels.Quantity - 1);
                    if (newDocumentItemId == Guid.Empty)
                    {
                        // если мы выбрали замену  на существующую строку то выбариевм все строки с рваной партией и выбираем нужное нам количество
                        if (_nonControlledItems.Any(a => a.IdLot == replaceLot.IdLotNew))
                        {
                            var rl = _nonControlledItems.FirstOrDefault(a => a.IdLot == replaceLot.IdLotNew);
                            rl.ChangeQuantityAndRecalc(rl.Quantity + 1);
                        }
                        else
                        {
                            var rl = newNonControlledItems.FirstOrDefault(a => a.IdLot == replaceLot.IdLotNew);
                            rl.ChangeQuantityAndRecalc(1);
                            _nonControlledItems.Add(rl);
                        }
                    }
                    else
                    {
                        // если добавили новая партия то выбириаем все строки с ней и выбираем новую
                        var rl = newNonControlledItems.FirstOrDefault(a => a.IdDocItem == newDocumentItemId);
                        _nonControlledItems.Add(rl);
                    }
                    // Suspending and resuming re-syncs the binding source with the edited list
                    // before the repeat check.
                    bsNonControlled.SuspendBinding();
                    bsNonControlled.ResumeBinding();
                    CheckBarcode(barcode);
                }
                else
                {
                    MessageBoxEx.ShowExc("Товар не найден.");
                }
            }
            else
            {
                // The already-controlled message appears only when no uncontrolled row still
                // carries this barcode. Otherwise the remaining units can still be moved.
                if (!_nonControlledItems.Any(x => x.Barcodes.Contains(barcode)) && _controlledItems.Any(x => x.Barcodes.Contains(barcode)))
                {
                    MessageBoxEx.ShowExc("Данный товар уже проконтролирован.");
                    return;
                }
                // Rows with NeedKiz false that belong to a marked lot are still refused, and the
                // operator is asked to scan the QR code instead.
                var datq = _nonControlledItems.Where(i => i.Barcodes.Contains(barcode) && !i.NeedKiz);
                if (datq.Any(x => x.IsKizLot))
                {
                    bsNonControlled.ResetBindings(true);
                    MessageBoxEx.ShowExc("Данный товар из маркированной партии, отсканируйте QR-код.");
                }
                else if (datq.Any())
                {
                    MoveItemByBarcode(barcode);
                }
                else
                {
                    MessageBoxEx.ShowExc("Данный товар не найден среди НЕ маркированных партий.");
                }
            }
            // Early returns in the marked-code branch skip this line; on the move path
            // MoveItemByKizcode clears the box itself.
            txtBarcode.Text = "";
        }

        /// <summary>
        /// Raised on the serial listener's thread. Empty data is ignored, and off the UI thread the
        /// stored delegate is invoked only while the form is active.
        /// </summary>
        private void SerialPortListenerOnDataReceived(object sender, SerialPortListenerDataReceivedEventArgs e)
        {
            if (e.Bytes == null || !e.Bytes.Any())
                return;

            if (InvokeRequired)
            {
                if (_dataReceivedDelegate != null)
                {
                    Invoke(_dataReceivedDelegate, e.Bytes);
                }
            }
            else
            {
                OnSerialPortListenerOnDataReceived(e.Bytes);
            }
        }

        private void OnSerialPortListenerOnDataReceived(byte[] barcodes)
        {
            // Encoding.Default turns the bytes into text, so the result follows the platform's
            // default encoding.
            var barcode = System.Text.Encoding.Default.GetString(barcodes);
            CheckBarcode(barcode);
        }

        /// <summary>
        /// Wired as the check button's Click handler and also called with null arguments from
        /// txtBarcode_KeyDown. The arguments are not used.
        /// </summary>
        private void CheckBarcode(object sender, EventArgs e)
        {
            string barcode = txtBarcode.Text;
            CheckBarcode(barcode);
        }

        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                CheckBarcode(null, null);
            }
        }

        /// <summary>
        /// Reachable only after EndMove enables the button. It records the control under the
        /// controlling employee and closes with OK.
        /// </summary>
        private void bControl_Click(object sender, EventArgs e)
        {
            _dm.ControlDocument(_idDocument, _idEmployeeController);
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Shared by both views. It shows the row handle plus one, so handle 0 displays "1".
        /// </summary>
        private void DrawRowNumColumn(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.Column == colNctrlRowNum || e.Column == colCtrlRowNum)
            {
                e.DisplayText = (e.RowHandle + 1).ToString();
            }
        }

        /// <summary>
        /// The given control stays disabled for the whole modal session and is enabled again when
        /// ShowDialog returns.
        /// </summary>
        public void ShowDialogEx(Control topLevelControl)
        {
            topLevelControl.Enabled = false;
            ShowDialog();
            topLevelControl.Enabled = true;
        }

        /// <summary>
        /// Only the uncheck of NeedKiz is watched. For a row from a marked lot the flag is set back
        /// to true, the grid is refreshed and a message explains that a QR scan is required.
        /// </summary>
        private void bandedGridView1_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            if (e.Column.FieldName == "NeedKiz" && e.Value is bool && !(bool)e.Value)
            {
                IAssemblyDocumentItem item = bsNonControlled.Current as IAssemblyDocumentItem;
                if(item.IsKizLot)
                {
                    item.NeedKiz = true;
                    bsNonControlled.ResetBindings(true);
                    MessageBoxEx.ShowExc("Данный товар нельзя проконтролировать без сканирования QR-кода.");
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only the upper view is editable, and in it only the NeedKiz column allows edits. Columns
        /// bind to item properties by FieldName, Quantity and Sum show footer totals, and the
        /// finish button starts disabled.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ControllingForm));
            txtBarcode = new CueTextBox();
            bCheckBarcode = new Button();
            panel1 = new Panel();
            bControl = new Button();
            splitContainer = new SplitContainer();
            grdNonControlled = new GridControl();
            bsNonControlled = new BindingSource(components);
            bandedGridView1 = new BandedGridView();
            gridBand0 = new GridBand();
            colNctrlRowNum = new BandedGridColumn();
            bandedGridColumn1 = new BandedGridColumn();
            bandedGridColumn2 = new BandedGridColumn();
            bandedGridColumn3 = new BandedGridColumn();
            bandedGridColumn4 = new BandedGridColumn();
            bandedGridColumn5 = new BandedGridColumn();
            bandedGridColumn6 = new BandedGridColumn();
            bandedGridColumn7 = new BandedGridColumn();
            bandedGridColumn15 = new BandedGridColumn();
            grdControlled = new GridControl();
            bsControlled = new BindingSource(components);
            bandedGridView2 = new BandedGridView();
            gridBand1 = new GridBand();
            colCtrlRowNum = new BandedGridColumn();
            bandedGridColumn8 = new BandedGridColumn();
            bandedGridColumn9 = new BandedGridColumn();
            bandedGridColumn10 = new BandedGridColumn();
            bandedGridColumn11 = new BandedGridColumn();
            bandedGridColumn12 = new BandedGridColumn();
            bandedGridColumn13 = new BandedGridColumn();
            bandedGridColumn14 = new BandedGridColumn();
            bandedGridColumn16 = new BandedGridColumn();
            toolTip1 = new System.Windows.Forms.ToolTip(components);
            panel1.SuspendLayout();
            ((ISupportInitialize)splitContainer).BeginInit();
            splitContainer.Panel1.SuspendLayout();
            splitContainer.Panel2.SuspendLayout();
            splitContainer.SuspendLayout();
            ((ISupportInitialize)grdNonControlled).BeginInit();
            ((ISupportInitialize)bsNonControlled).BeginInit();
            ((ISupportInitialize)bandedGridView1).BeginInit();
            ((ISupportInitialize)grdControlled).BeginInit();
            ((ISupportInitialize)bsControlled).BeginInit();
            ((ISupportInitialize)bandedGridView2).BeginInit();
            SuspendLayout();
            // 
            // txtBarcode
            // 
            txtBarcode.Cue = "Штрихкод товара...";
            txtBarcode.Location = new Point(12, 6);
            txtBarcode.Name = "txtBarcode";
            txtBarcode.Size = new Size(233, 20);
            txtBarcode.TabIndex = 1;
            txtBarcode.KeyDown += txtBarcode_KeyDown;
            // 
            // bCheckBarcode
            // 
            bCheckBarcode.FlatAppearance.BorderSize = 0;
            bCheckBarcode.FlatStyle = FlatStyle.Flat;
            bCheckBarcode.Image = (Image)resources.GetObject("bCheckBarcode.Image");
            bCheckBarcode.Location = new Point(251, 6);
            bCheckBarcode.Name = "bCheckBarcode";
            bCheckBarcode.Size = new Size(20, 20);
            bCheckBarcode.TabIndex = 2;
            toolTip1.SetToolTip(bCheckBarcode, "Проверить по штрихкоду");
            bCheckBarcode.UseVisualStyleBackColor = true;
            bCheckBarcode.Click += CheckBarcode;
            // 
            // panel1
            // 
            panel1.Controls.Add(bControl);
            panel1.Controls.Add(txtBarcode);
            panel1.Controls.Add(bCheckBarcode);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(700, 32);
            panel1.TabIndex = 24;
            // 
            // bControl
            // 
            bControl.Enabled = false;
            bControl.FlatAppearance.BorderSize = 0;
            bControl.FlatStyle = FlatStyle.Flat;
            bControl.Image = (Image)resources.GetObject("bControl.Image");
            bControl.Location = new Point(281, 6);
            bControl.Name = "bControl";
            bControl.Size = new Size(20, 20);
            bControl.TabIndex = 3;
            toolTip1.SetToolTip(bControl, "Закончить контроль");
            bControl.UseVisualStyleBackColor = true;
            bControl.Click += bControl_Click;
            // 
            // splitContainer
            // 
            splitContainer.Dock = DockStyle.Fill;
            splitContainer.Location = new Point(0, 32);
            splitContainer.Name = "splitContainer";
            splitContainer.Orientation = Orientation.Horizontal;
            splitContainer.Panel1.Controls.Add(grdNonControlled);
            splitContainer.Panel2.Controls.Add(grdControlled);
            splitContainer.Size = new Size(700, 420);
            splitContainer.SplitterDistance = 210;
            splitContainer.TabIndex = 25;
            // 
            // grdNonControlled
            // 
            grdNonControlled.DataSource = bsNonControlled;
            grdNonControlled.Dock = DockStyle.Fill;
            grdNonControlled.Location = new Point(0, 0);
            grdNonControlled.MainView = bandedGridView1;
            grdNonControlled.Name = "grdNonControlled";
            grdNonControlled.Size = new Size(700, 210);
            grdNonControlled.TabIndex = 4;
            grdNonControlled.ViewCollection.AddRange(new BaseView[] { bandedGridView1 });
            grdNonControlled.KeyDown += grdNonControlled_KeyDown;
            // 
            // bandedGridView1
            // 
            bandedGridView1.Bands.AddRange(new GridBand[] { gridBand0 });
            bandedGridView1.Columns.AddRange(new BandedGridColumn[] { colNctrlRowNum, bandedGridColumn1, bandedGridColumn2, bandedGridColumn3, bandedGridColumn4, bandedGridColumn5, bandedGridColumn6, bandedGridColumn7, bandedGridColumn15 });
            bandedGridView1.GridControl = grdNonControlled;
            bandedGridView1.Name = "bandedGridView1";
            bandedGridView1.OptionsBehavior.Editable = true;
            bandedGridView1.OptionsView.GroupFooterShowMode = GroupFooterShowMode.VisibleAlways;
            bandedGridView1.OptionsView.ShowFooter = true;
            bandedGridView1.OptionsView.ShowGroupPanel = false;
            bandedGridView1.CustomDrawCell += DrawRowNumColumn;
            bandedGridView1.OptionsDetail.EnableMasterViewMode = false;
            bandedGridView1.CellValueChanging += bandedGridView1_CellValueChanging;
            // 
            // gridBand0
            // 
            gridBand0.Caption = "Позиции для контроля";
            gridBand0.Columns.Add(colNctrlRowNum);
            gridBand0.Columns.Add(bandedGridColumn1);
            gridBand0.Columns.Add(bandedGridColumn2);
            gridBand0.Columns.Add(bandedGridColumn3);
            gridBand0.Columns.Add(bandedGridColumn4);
            gridBand0.Columns.Add(bandedGridColumn5);
            gridBand0.Columns.Add(bandedGridColumn6);
            gridBand0.Columns.Add(bandedGridColumn7);
            gridBand0.Columns.Add(bandedGridColumn15);
            gridBand0.Name = "gridBand0";
            gridBand0.VisibleIndex = 0;
            gridBand0.Width = 682;
            // 
            // colNctrlRowNum
            // 
            colNctrlRowNum.Caption = "№";
            colNctrlRowNum.Name = "colNctrlRowNum";
            colNctrlRowNum.Visible = true;
            colNctrlRowNum.Width = 25;
            // 
            // bandedGridColumn1
            // 
            bandedGridColumn1.Caption = "Товар";
            bandedGridColumn1.FieldName = "Name";
            bandedGridColumn1.Name = "bandedGridColumn1";
            bandedGridColumn1.Visible = true;
            bandedGridColumn1.Width = 214;
            bandedGridColumn1.OptionsColumn.AllowEdit = false;
            // 
            // bandedGridColumn2
            // 
            bandedGridColumn2.Caption = "Изготовитель";
            bandedGridColumn2.FieldName = "Producer";
            bandedGridColumn2.Name = "bandedGridColumn2";
            bandedGridColumn2.Visible = true;
            bandedGridColumn2.Width = 122;
            bandedGridColumn2.OptionsColumn.AllowEdit = false;
            // 
            // bandedGridColumn3
            // 
            bandedGridColumn3.Caption = "Серия";
            bandedGridColumn3.FieldName = "Series";
            bandedGridColumn3.Name = "bandedGridColumn3";
            bandedGridColumn3.Visible = true;
            bandedGridColumn3.Width = 58;
            bandedGridColumn3.OptionsColumn.AllowEdit = false;
            // 
            // bandedGridColumn4
            // 
            bandedGridColumn4.Caption = "Ед.";
            bandedGridColumn4.FieldName = "Unit";
            bandedGridColumn4.Name = "bandedGridColumn4";
            bandedGridColumn4.Visible = true;
            bandedGridColumn4.Width = 43;
            bandedGridColumn4.OptionsColumn.AllowEdit = false;
            // 
            // bandedGridColumn5
            // 
            bandedGridColumn5.Caption = "Кол-во";
            bandedGridColumn5.FieldName = "Quantity";
            bandedGridColumn5.Name = "bandedGridColumn5";
            bandedGridColumn5.Summary.AddRange(new GridSummaryItem[] { new GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Quantity", "{0}") });
            bandedGridColumn5.Visible = true;
            bandedGridColumn5.Width = 67;
            bandedGridColumn5.OptionsColumn.AllowEdit = false;
            // 
            // bandedGridColumn6
            // 
            bandedGridColumn6.Caption = "Цена";
            bandedGridColumn6.DisplayFormat.FormatString = "F";
            bandedGridColumn6.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            bandedGridColumn6.FieldName = "Price";
            bandedGridColumn6.Name = "bandedGridColumn6";
            bandedGridColumn6.Visible = true;
            bandedGridColumn6.Width = 61;
            bandedGridColumn6.OptionsColumn.AllowEdit = false;
            // 
            // bandedGridColumn7
            // 
            bandedGridColumn7.Caption = "Сумма";
            bandedGridColumn7.DisplayFormat.FormatString = "F";
            bandedGridColumn7.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            bandedGridColumn7.FieldName = "Sum";
            bandedGridColumn7.Name = "bandedGridColumn7";
            bandedGridColumn7.OptionsColumn.AllowEdit = false;
            bandedGridColumn7.Summary.AddRange(new GridSummaryItem[] { new GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Sum", "{0:F}") });
            bandedGridColumn7.Visible = true;
            bandedGridColumn7.Width = 92;
            // 
            // bandedGridColumn15
            // 
            bandedGridColumn15.Caption = "Ввод КИЗ";
            bandedGridColumn15.FieldName = "NeedKiz";
            bandedGridColumn15.Name = "bandedGridColumn15";
            bandedGridColumn15.OptionsColumn.AllowEdit = true;
            bandedGridColumn15.Visible = true;
            bandedGridColumn15.Width = 122;
            // 
            // grdControlled
            // 
            grdControlled.DataSource = bsControlled;
            grdControlled.Dock = DockStyle.Fill;
            grdControlled.Location = new Point(0, 0);
            grdControlled.MainView = bandedGridView2;
            grdControlled.Name = "grdControlled";
            grdControlled.Size = new Size(700, 206);
            grdControlled.TabIndex = 5;
            grdControlled.ViewCollection.AddRange(new BaseView[] { bandedGridView2 });
            // 
            // bandedGridView2
            // 
            bandedGridView2.Bands.AddRange(new GridBand[] { gridBand1 });
            bandedGridView2.Columns.AddRange(new BandedGridColumn[] { colCtrlRowNum, bandedGridColumn8, bandedGridColumn9, bandedGridColumn10, bandedGridColumn11, bandedGridColumn12, bandedGridColumn13, bandedGridColumn14, bandedGridColumn16 });
            bandedGridView2.GridControl = grdControlled;
            bandedGridView2.Name = "bandedGridView2";
            bandedGridView2.OptionsBehavior.Editable = false;
            bandedGridView2.OptionsView.GroupFooterShowMode = GroupFooterShowMode.VisibleAlways;
            bandedGridView2.OptionsView.ShowFooter = true;
            bandedGridView2.OptionsView.ShowGroupPanel = false;
            bandedGridView2.CustomDrawCell += DrawRowNumColumn;
            bandedGridView2.OptionsDetail.EnableMasterViewMode = false;
            // 
            // gridBand1
            // 
            gridBand1.Caption = "Проконтролированные позиции";
            gridBand1.Columns.Add(colCtrlRowNum);
            gridBand1.Columns.Add(bandedGridColumn8);
            gridBand1.Columns.Add(bandedGridColumn9);
            gridBand1.Columns.Add(bandedGridColumn10);
            gridBand1.Columns.Add(bandedGridColumn11);
            gridBand1.Columns.Add(bandedGridColumn12);
            gridBand1.Columns.Add(bandedGridColumn13);
            gridBand1.Columns.Add(bandedGridColumn14);
            gridBand1.Columns.Add(bandedGridColumn16);
            gridBand1.Name = "gridBand1";
            gridBand1.VisibleIndex = 0;
            gridBand1.Width = 682;
            // 
            // colCtrlRowNum
            // 
            colCtrlRowNum.Caption = "№";
            colCtrlRowNum.Name = "colCtrlRowNum";
            colCtrlRowNum.Visible = true;
            colCtrlRowNum.Width = 25;
            // 
            // bandedGridColumn8
            // 
            bandedGridColumn8.Caption = "Товар";
            bandedGridColumn8.FieldName = "Name";
            bandedGridColumn8.Name = "bandedGridColumn8";
            bandedGridColumn8.Visible = true;
            bandedGridColumn8.Width = 212;
            // 
            // bandedGridColumn9
            // 
            bandedGridColumn9.Caption = "Изготовитель";
            bandedGridColumn9.FieldName = "Producer";
            bandedGridColumn9.Name = "bandedGridColumn9";
            bandedGridColumn9.Visible = true;
            bandedGridColumn9.Width = 121;
            // 
            // bandedGridColumn10
            // 
            bandedGridColumn10.Caption = "Серия";
            bandedGridColumn10.FieldName = "Series";
            bandedGridColumn10.Name = "bandedGridColumn10";
            bandedGridColumn10.Visible = true;
            bandedGridColumn10.Width = 59;
            // 
            // bandedGridColumn11
            // 
            bandedGridColumn11.Caption = "Ед.";
            bandedGridColumn11.FieldName = "Unit";
            bandedGridColumn11.Name = "bandedGridColumn11";
            bandedGridColumn11.Visible = true;
            bandedGridColumn11.Width = 43;
            // 
            // bandedGridColumn12
            // 
            bandedGridColumn12.Caption = "Кол-во";
            bandedGridColumn12.FieldName = "Quantity";
            bandedGridColumn12.Name = "bandedGridColumn12";
            bandedGridColumn12.Summary.AddRange(new GridSummaryItem[] { new GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Quantity", "{0}") });
            bandedGridColumn12.Visible = true;
            bandedGridColumn12.Width = 67;
            // 
            // bandedGridColumn13
            // 
            bandedGridColumn13.Caption = "Цена";
            bandedGridColumn13.DisplayFormat.FormatString = "F";
            bandedGridColumn13.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            bandedGridColumn13.FieldName = "Price";
            bandedGridColumn13.Name = "bandedGridColumn13";
            bandedGridColumn13.Visible = true;
            bandedGridColumn13.Width = 60;
            // 
            // bandedGridColumn14
            // 
            bandedGridColumn14.Caption = "Сумма";
            bandedGridColumn14.DisplayFormat.FormatString = "F";
            bandedGridColumn14.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            bandedGridColumn14.FieldName = "Sum";
            bandedGridColumn14.Name = "bandedGridColumn14";
            bandedGridColumn14.Summary.AddRange(new GridSummaryItem[] { new GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Sum", "{0:F}") });
            bandedGridColumn14.Visible = true;
            bandedGridColumn14.Width = 95;
            // 
            // bandedGridColumn16
            // 
            bandedGridColumn16.Caption = "Ввод КИЗ";
            bandedGridColumn16.FieldName = "NeedKiz";
            bandedGridColumn16.Name = "bandedGridColumn16";
            bandedGridColumn16.Visible = true;
            bandedGridColumn16.Width = 95;
            // 
            // ControllingForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(700, 452);
            Controls.Add(splitContainer);
            Controls.Add(panel1);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "ControllingForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "[Наименование документа]";
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            splitContainer.Panel1.ResumeLayout(false);
            splitContainer.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainer).EndInit();
            splitContainer.ResumeLayout(false);
            ((ISupportInitialize)grdNonControlled).EndInit();
            ((ISupportInitialize)bsNonControlled).EndInit();
            ((ISupportInitialize)bandedGridView1).EndInit();
            ((ISupportInitialize)grdControlled).EndInit();
            ((ISupportInitialize)bsControlled).EndInit();
            ((ISupportInitialize)bandedGridView2).EndInit();
            ResumeLayout(false);
        }
    }
}
