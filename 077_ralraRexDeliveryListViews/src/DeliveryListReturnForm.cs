/*
 * Shows the documents of one delivery list that can be returned and lets the user mark them,
 * either by typing a barcode or through scans arriving from the shared serial port manager. The
 * constructor subscribes to the scanner, and Init loads the list and its return candidates into
 * _items, which the grid shows. Each scan or Enter calls bCheckItemByBarcode_Click to flag a
 * matching item. OK asks for confirmation, moves the list to the intermediate returning status and
 * then sends the flagged documents to the base data manager's Return. The scanner subscription is
 * dropped in OnClosed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;
using ralraRex.DeliveryList.Interfaces.DataManagers;
using ralraRex.DeliveryList.Interfaces.Enums;
using ralraRex.DeliveryList.Interfaces.Models;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.SerialPortStuff;

namespace ralraRex.DeliveryList.Views
{
    public class DeliveryListReturnForm : Form
    {
        #region Поля

        private readonly IDeliveryListBaseDataManager _dmBase;
        private IDeliveryList _editObject;
        /// <summary>
        /// Return candidates bound to tecItems; items are flagged in place through IsReturn, and
        /// the grid is refreshed by resetting its bindings after each change.
        /// </summary>
        private IList<IDeliveryListDocumentForReturn> _items;

        private IContainer components;
        private GroupBox gbItems;
        private TableEditorControl tecItems;
        private CueTextBox ctxtBarcode;
        private Button bCheckItemByBarcode;
        private Button bCancel;
        private Button bOk;
        private Panel panel1;

        #endregion


        #region Конструкторы

        public DeliveryListReturnForm(IDeliveryListDocumentsDataManager documentsDataManager,
            IDeliveryListBaseDataManager baseDataManager, Guid idDeliveryList)
        {
            InitializeComponent();
            InitializeSerialPortListener();

            // _dmBase has to be set before Init, because Init loads the delivery list through it.
            _dmBase = baseDataManager;
            tecItems.DataSource = _items;
            Init(idDeliveryList, documentsDataManager);
        }

        #endregion

        #region Методы

        private void Init(Guid idDeliveryList, IDeliveryListDocumentsDataManager documentsDataManager)
        {
            // Основные сведения
            _editObject = _dmBase.Load(idDeliveryList);

            _items = documentsDataManager.GetDocumentsForReturn(idDeliveryList).ToList();

            Text = string.Format("Возврат по экспедиционному листу №{0} ({1})", _editObject.Number, documentsDataManager.TypeName);
            tecItems.DataSource = _items;
            tecItems.BindingSource.ResetBindings(false);
        }

        public void InitializeSerialPortListener()
        {
            SerialPortManager.Instance.DataReceived += SerialPortListenerOnDataReceived;
        }

        #endregion


        #region Обработчики событий

        private void SerialPortListenerOnDataReceived(object sender, SerialPortListenerDataReceivedEventArgs e)
        {
            // Raw bytes, when present, are decoded with the system default code page; otherwise
            // the already decoded text is used.
            var scannedString =
                e.Bytes != null
                    ? Encoding.Default.GetString(e.Bytes)
                    : e.Text;

            // Scanner events may arrive off the UI thread, so the text box update and the lookup
            // are marshalled onto the control's thread with Invoke.
            if (ctxtBarcode.InvokeRequired)
            {
                ctxtBarcode.Invoke(new Action(() =>
                {
                    ctxtBarcode.Text = scannedString;
                    bCheckItemByBarcode_Click(sender, EventArgs.Empty);
                }));
                return;
            }

            ctxtBarcode.Text = scannedString;
            bCheckItemByBarcode_Click(sender, EventArgs.Empty);            
        }


        private void ctxtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                bCheckItemByBarcode_Click(sender, EventArgs.Empty);
        }

        private void bCheckItemByBarcode_Click(object sender, EventArgs e)
        {
            // Exact, case-sensitive match on the first document with that barcode. An unknown
            // barcode leaves the text in the box and changes nothing. Scanning a document twice
            // keeps it flagged; it is never unflagged here.
            var item = _items.FirstOrDefault(x => x.Barcode == ctxtBarcode.Text);
            if (item == null)
                return;

            var index = _items.IndexOf(item);
            _items[index].IsReturn = true;

            tecItems.BindingSource.ResetBindings(false);
            ctxtBarcode.Text = string.Empty;
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            var countItemsForReturn = _items.Count(x => x.IsReturn);
            // Nothing flagged: close without asking and without setting DialogResult to OK.
            if (countItemsForReturn <= 0)
            {
                Close();
                return;
            }

            var itemsForReturn = _items.Where(x => x.IsReturn).Select(x => (IDeliveryListDocument)x).ToArray();
            var docLabel = countItemsForReturn == 1
                ? string.Format("Вы действительно хотите оформить возврат для документа \"{0}\"?",
                                itemsForReturn.First().Name)
                : string.Format("Вы действительно хотите оформить возврат {0} документов?", countItemsForReturn);

            // No is the default button, so pressing Enter on the prompt does not start the return.
            var result = MessageBox.Show(docLabel + "\nДанное действие необратимо.", Text,
                                         MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                         MessageBoxDefaultButton.Button2);
            if (result == DialogResult.Yes)
            {
                // Промежуточный статус возврата
                _dmBase.ChangeStatus(_editObject.IdDeliveryList, DeliveryListStatus.IsReturning);

                _dmBase.Return(itemsForReturn);

                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void OnClosed(EventArgs e)
        {
            // SerialPortManager is a singleton, so without this unsubscription it would keep
            // calling into this closed form on later scans.
            SerialPortManager.Instance.DataReceived -= SerialPortListenerOnDataReceived;
            base.OnClosed(e);
        }

        #endregion

        #region Код конструктора форм

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(DeliveryListReturnForm));
            gbItems = new GroupBox();
            tecItems = new TableEditorControl();
            ctxtBarcode = new CueTextBox();
            bCheckItemByBarcode = new Button();
            bCancel = new Button();
            bOk = new Button();
            panel1 = new Panel();
            gbItems.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // gbItems
            // 
            gbItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gbItems.Controls.Add(tecItems);
            gbItems.Location = new Point(15, 38);
            gbItems.Name = "gbItems";
            gbItems.Size = new Size(577, 232);
            gbItems.TabIndex = 7;
            gbItems.TabStop = false;
            gbItems.Text = "Документы";
            // 
            // tecItems
            // 
            tecItems.ColumnHeaderCharacterCasing = CharacterCasing.Normal;
            tecItems.DataSource = null;
            tecItems.Dock = DockStyle.Fill;
            tecItems.Location = new Point(3, 16);
            tecItems.Mnemocode = "DELIVERY_LIST_DOCS_RETURN_TAB";
            tecItems.Name = "tecItems";
            tecItems.ObjectList = null;
            tecItems.SearchingEnabled = true;
            tecItems.Size = new Size(571, 213);
            tecItems.TabIndex = 3;
            // 
            // ctxtBarcode
            // 
            ctxtBarcode.Cue = "Штрихкод...";
            ctxtBarcode.Location = new Point(15, 12);
            ctxtBarcode.Name = "ctxtBarcode";
            ctxtBarcode.Size = new Size(233, 20);
            ctxtBarcode.TabIndex = 18;
            ctxtBarcode.KeyDown += ctxtBarcode_KeyDown;
            // 
            // bCheckItemByBarcode
            // 
            bCheckItemByBarcode.Location = new Point(254, 12);
            bCheckItemByBarcode.Name = "bCheckItemByBarcode";
            bCheckItemByBarcode.Size = new Size(197, 20);
            bCheckItemByBarcode.TabIndex = 17;
            bCheckItemByBarcode.Text = "Выбрать документ по штрихкоду";
            bCheckItemByBarcode.UseVisualStyleBackColor = true;
            bCheckItemByBarcode.Click += bCheckItemByBarcode_Click;
            // 
            // bCancel
            // 
            bCancel.DialogResult = DialogResult.Cancel;
            bCancel.Dock = DockStyle.Right;
            bCancel.Location = new Point(512, 2);
            bCancel.Name = "bCancel";
            bCancel.Size = new Size(75, 25);
            bCancel.TabIndex = 19;
            bCancel.Text = "Отмена";
            bCancel.UseVisualStyleBackColor = true;
            bCancel.Click += bCancel_Click;
            // 
            // bOk
            // 
            bOk.Dock = DockStyle.Right;
            bOk.Location = new Point(437, 2);
            bOk.Name = "bOk";
            bOk.Size = new Size(75, 25);
            bOk.TabIndex = 20;
            bOk.Text = "ОК";
            bOk.UseVisualStyleBackColor = true;
            bOk.Click += bOk_Click;
            // 
            // panel1
            // 
            panel1.Controls.Add(bOk);
            panel1.Controls.Add(bCancel);
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new Point(0, 273);
            panel1.Name = "panel1";
            panel1.Padding = new Padding(2, 2, 17, 2);
            panel1.Size = new Size(604, 29);
            panel1.TabIndex = 21;
            // 
            // DeliveryListReturnForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = bCancel;
            ClientSize = new Size(604, 302);
            Controls.Add(panel1);
            Controls.Add(ctxtBarcode);
            Controls.Add(bCheckItemByBarcode);
            Controls.Add(gbItems);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "DeliveryListReturnForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Возврат экспедиционного листа";
            gbItems.ResumeLayout(false);
            panel1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
