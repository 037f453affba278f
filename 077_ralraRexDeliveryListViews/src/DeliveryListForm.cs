/*
 * A WinForms editor for one delivery list. The form holds the list object and fills it from the
 * base data manager by id, or from a given set of documents and a delivery date, then shows its
 * items in a grid. Items are added through a plugin selection view, by a typed barcode, or by
 * barcode bytes from the shared serial port manager. They are removed by grid selection, and every
 * change resets the grid binding. Saving validates the list, copies courier and date from the
 * controls into the object, then hands it to the base data manager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Controls;
using ralraRex.DeliveryList.Interfaces.DataManagers;
using ralraRex.DeliveryList.Interfaces.Enums;
using ralraRex.DeliveryList.Interfaces.Models;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.SerialPortStuff;

namespace ralraRex.DeliveryList.Views
{
	public class DeliveryListForm : BaseForm
	{
		readonly IDeliveryListBaseDataManager _dmBase;
		readonly IDeliveryListDocumentsDataManager _dmDoc;
		readonly ToolStripMenuItem _tsmiAdd;
		readonly ToolStripMenuItem _tsmiDel;

		/// <summary>
		/// The list being edited; its Items collection is the grid's data source, and courier and
		/// date reach it only through Control2Object.
		/// </summary>
		IDeliveryList _editObject;

		IContainer components;
		Label label2;
		Label label3;
		GroupBox gbItems;
		TableEditorControl tecItems;
		ToolStrip tsConditions;
		ToolStripButton tsbAddItem;
		ToolStripButton tsbDelItem;
		DateTimePicker dtpDelivery;
		MetaPluginDictionarySelectControl ucCourier;
		Button bAddItemByBarcode;
		CueTextBox ctxtBarcode;

		public DeliveryListForm(IDeliveryListDocumentsDataManager documentsDataManager, IDeliveryListBaseDataManager baseDataManager)
		{
			InitializeComponent();
            InitializeSerialPortListener();

			DisableNextPrevButtons();

			_dmDoc = documentsDataManager;
			_dmBase = baseDataManager;

			// The field is still unassigned here, so a fresh list is always loaded with an empty
			// id and given the document manager's type; the other constructors then reload it or
			// fill it through Init.
			if (_editObject == null)
			{
				_editObject = _dmBase.Load(Guid.Empty);
				_editObject.Type = _dmDoc.Type;
			}

			tecItems.DataSource = _editObject.Items;

			// These context menu entries reuse the toolbar handlers and are put into the grid's
			// menu in tecItems_Load.
			_tsmiAdd = new ToolStripMenuItem("Добавить", Properties.Resources.plus_32x32, tsbAddItem_Click, Keys.Insert);
			_tsmiDel = new ToolStripMenuItem("Удалить", Properties.Resources.Удалить_32x32, tsbDelItem_Click, Keys.Delete);
		}

		public DeliveryListForm(IDeliveryListDocumentsDataManager documentsDataManager, IDeliveryListBaseDataManager baseDataManager, Guid idDeliveryList)
			: this(documentsDataManager, baseDataManager)
		{
			Init(idDeliveryList);
		}

		public DeliveryListForm(IDeliveryListDocumentsDataManager documentsDataManager, IDeliveryListBaseDataManager baseDataManager, IList<IDeliveryListDocument> documents, DateTime deliveryDate)
			: this(documentsDataManager, baseDataManager)
		{
			Init(documents, deliveryDate);
		}

        private void InitializeSerialPortListener()
        {
            // The manager is a shared instance, so this handler must be removed in Dispose or it
            // would keep the form reachable and keep calling into disposed controls.
            SerialPortManager.Instance.DataReceived += SerialPortListenerOnDataReceived;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                SerialPortManager.Instance.DataReceived -= SerialPortListenerOnDataReceived;
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        private void SerialPortListenerOnDataReceived(object sender, SerialPortListenerDataReceivedEventArgs e)
        {
            // Bytes are decoded with the system default code page, and the event may come from a
            // non-UI thread, so control access is marshalled through Invoke.
            var barcode = Encoding.Default.GetString(e.Bytes);
            if (ctxtBarcode.InvokeRequired)
            {
                ctxtBarcode.Invoke(new Action(() =>
                                    {
                                        ctxtBarcode.Text = barcode;
                                        bAddItemByBarcode_Click(sender, e);
                                    }));
                return;
            }
            ctxtBarcode.Text = barcode;
            bAddItemByBarcode_Click(sender, e);
        }

		void Init(Guid idDeliveryList)
		{
			_editObject = _dmBase.Load(idDeliveryList);
			// The header and its items are loaded separately, so the loaded item list replaces
			// whatever Items the header carried.
			_editObject.Items = _dmDoc.LoadItems(idDeliveryList).ToList();

			Text = string.Format("Экспедиционный лист №{0} ({1})", _editObject.Number, _dmDoc.TypeName);

			Object2Control();
		}

		void Init(IList<IDeliveryListDocument> documents, DateTime deliveryDate)
		{
			_editObject.DeliveryDate = deliveryDate;
			_editObject.Items = documents;

			Object2Control();
		}

		void Object2Control()
		{
			// Items may now be a different list instance, so the data source is set again before
			// the bindings are reset.
			tecItems.DataSource = _editObject.Items;
			ucCourier.Guid = _editObject.IdCurier;
			dtpDelivery.Value = _editObject.DeliveryDate;

			tecItems.BindingSource.ResetBindings(false);

			SetControlState();
		}

		void Control2Object()
		{
			_editObject.IdCurier = ucCourier.Guid;
			_editObject.DeliveryDate = dtpDelivery.Value;
		}

		void SetControlState()
		{
			// Any status other than Open makes the form read-only, including OK and Save.
			bool val = _editObject.Status == DeliveryListStatus.Open;

			tsConditions.Enabled = val;
			ucCourier.Enabled = val;
			dtpDelivery.Enabled = val;
			bOK.Enabled = val;
			bSave.Enabled = val;
			bAddItemByBarcode.Enabled = val;
			ctxtBarcode.Enabled = val;
		}

		void tsbAddItem_Click(object sender, EventArgs e)
		{
            using (var pluginView = AppManager.GetPluginView(_dmDoc.PluginMnemocode))
			{
				pluginView.Pinnable = true;

				pluginView.Grid().SetParameterValue("ralraRex.EShop.Actions.Order.ChangeStatusToIssued.DisableAction", true);
				pluginView.Grid().SetParameterValue("@FOR_DELIVERY", true);

                // The current list id is passed only for a list that already exists, that is, one
                // whose id is not empty.
                if (_editObject.IdDeliveryList != Guid.Empty)
                {
                    pluginView.Grid().SetParameterValue("@ID_DELIVERY_LIST", _editObject.IdDeliveryList);
                }

				pluginView.Selected += (plugin, selectedEventArgs) =>
				{
					var gridController = ((PluginFormView)plugin).Grid();
					AddItems(gridController);
				};

				pluginView.Show(ESelectMode.SelectSingleRow);
			}
		}

		/// <summary>
		/// Rows picked in the plugin grid are converted to documents; ones already present by
		/// Contains equality are skipped, so picking the same order twice adds it once.
		/// </summary>
		public void AddItems(IGridController gridController)
		{
			var newItems = _dmDoc.ConvertFromDataRows(gridController.SelectedRows());

			foreach (IDeliveryListDocument item in newItems)
			{
				if (!_editObject.Items.Contains(item))
				{
					_editObject.Items.Add(item);
				}
			}

			tecItems.BindingSource.ResetBindings(false);
		}

		void tsbDelItem_Click(object sender, EventArgs e)
		{
			// The selected documents are collected into a list first, so the removals do not run
			// while the selected rows are still being enumerated.
			var items = tecItems.DataGridView.SelectedRows.Cast<DataGridViewRow>().Select(
				selectedRow => (IDeliveryListDocument)selectedRow.DataBoundItem).ToList();

			foreach (var deliveryDocument in items)
			{
				_editObject.Items.Remove(deliveryDocument);
			}

			tecItems.BindingSource.ResetBindings(false);
		}

		/// <summary>
		/// The checks run in order and the first failure shows its message and stops. A document
		/// whose DeliveryDate equals DateTime.MinValue counts as having no valid date, and all such
		/// names are listed at once.
		/// </summary>
		protected bool ValidateItem()
		{
			if (!_editObject.Items.Any())
			{
				MessageBoxEx.ShowErr("Необходимо выбрать заказы для доставки.");
				return false;
			}

			if (ucCourier.Guid == Guid.Empty)
			{
				MessageBoxEx.ShowErr("Необходимо выбрать курьера.");
				return false;
			}

			var badDocuments = _editObject.Items.Where(x => x.DeliveryDate == DateTime.MinValue).ToList();

			if (badDocuments.Any())
			{
				var s = new StringBuilder();
				s.AppendLine("Для следующих заказов некорректно указана дата/период доставки:");

				foreach (var doc in badDocuments)
				{
					s.AppendLine(string.Format(@"- {0}", doc.Name));
				}

				MessageBoxEx.ShowErr(s.ToString());
				return false;
			}

			return true;
		}

		protected override bool Save()
		{
			// Validation reads the courier straight from the control, so it must run before
			// Control2Object; otherwise an invalid list would still have its object updated.
			if (!ValidateItem()) return false;
			Control2Object();
			_dmBase.Save(_editObject);
			return true;
		}

		protected override void bSave_Click(object sender, EventArgs e)
		{
			Save();
		}

		private void bAddItemByBarcode_Click(object sender, EventArgs e)
		{
			var deliveryListDocument = _dmDoc.GetDocumentByBarcode(ctxtBarcode.Text);
			// On an unknown or duplicate barcode the text is left in the box; it is cleared only
			// after a document is actually added.
			if (deliveryListDocument == null || _editObject.Items.Contains(deliveryListDocument)) return;
			
			_editObject.Items.Add(deliveryListDocument);
			tecItems.BindingSource.ResetBindings(false);
			ctxtBarcode.Text = string.Empty;
		}

		private void ctxtBarcode_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter adds by barcode, and the key press is suppressed so the text box does not also
			// process it.
			if (e.KeyCode == Keys.Return)
			{
				bAddItemByBarcode_Click(sender, e);
				e.Handled = true;
				e.SuppressKeyPress = true;
			}
		}

		private void tecItems_Load(object sender, EventArgs e)
		{
			// Full-row multi-select lets tsbDelItem_Click read DataBoundItem from each selected
			// row.
			tecItems.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			tecItems.DataGridView.MultiSelect = true;
		    tecItems.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
			tecItems.ContextMenuGrid.Items.Clear();
			tecItems.ContextMenuGrid.Items.AddRange(new ToolStripItem[] { _tsmiAdd, _tsmiDel });
			tecItems.ContextMenuGrid.Enabled = true;
		}

		/// <summary>
		/// The base form's buttons and bottom panel are only repositioned here. Each
		/// SetChildIndex(…, 0) moves that control to the front, so ctxtBarcode, set last, ends up
		/// frontmost.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(DeliveryListForm));
			label2 = new Label();
			label3 = new Label();
			gbItems = new GroupBox();
			tecItems = new TableEditorControl();
			tsConditions = new ToolStrip();
			tsbAddItem = new ToolStripButton();
			tsbDelItem = new ToolStripButton();
			dtpDelivery = new DateTimePicker();
			ucCourier = new MetaPluginDictionarySelectControl();
			bAddItemByBarcode = new Button();
			ctxtBarcode = new CueTextBox();
			pBottom.SuspendLayout();
			gbItems.SuspendLayout();
			tsConditions.SuspendLayout();
			SuspendLayout();
			// 
			// bOK
			// 
			bOK.Location = new Point(504, 3);
			// 
			// bCancel
			// 
			bCancel.Location = new Point(579, 3);
			// 
			// bSave
			// 
			bSave.Location = new Point(429, 3);
			// 
			// pBottom
			// 
			pBottom.Location = new Point(0, 363);
			pBottom.Size = new Size(657, 29);
			// 
			// bPrev
			// 
			bPrev.Location = new Point(261, 3);
			// 
			// bNext
			// 
			bNext.Location = new Point(345, 3);
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new Point(255, 16);
			label2.Name = "label2";
			label2.Size = new Size(46, 13);
			label2.TabIndex = 2;
			label2.Text = "Курьер:";
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new Point(13, 16);
			label3.Name = "label3";
			label3.Size = new Size(86, 13);
			label3.TabIndex = 4;
			label3.Text = "Дата доставки:";
			// 
			// gbItems
			// 
			gbItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			gbItems.Controls.Add(tecItems);
			gbItems.Controls.Add(tsConditions);
			gbItems.Location = new Point(12, 62);
			gbItems.Name = "gbItems";
			gbItems.Size = new Size(633, 298);
			gbItems.TabIndex = 6;
			gbItems.TabStop = false;
			gbItems.Text = "Документы";
			// 
			// tecItems
			// 
			tecItems.ColumnHeaderCharacterCasing = CharacterCasing.Normal;
			tecItems.DataSource = null;
			tecItems.Dock = DockStyle.Fill;
			tecItems.Location = new Point(3, 41);
			tecItems.Mnemocode = "DELIVERY_LIST_DOCS_TAB";
			tecItems.Name = "tecItems";
			tecItems.ObjectList = null;
			tecItems.SearchingEnabled = true;
			tecItems.Size = new Size(627, 254);
			tecItems.TabIndex = 3;
			tecItems.Load += tecItems_Load;
			// 
			// tsConditions
			// 
			tsConditions.BackColor = SystemColors.Control;
			tsConditions.Items.AddRange(new ToolStripItem[] { tsbAddItem, tsbDelItem });
			tsConditions.Location = new Point(3, 16);
			tsConditions.Name = "tsConditions";
			tsConditions.Size = new Size(627, 25);
			tsConditions.TabIndex = 2;
			tsConditions.Text = "toolStrip4";
			// 
			// tsbAddItem
			// 
			tsbAddItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
			tsbAddItem.Image = Properties.Resources.plus_32x32;
			tsbAddItem.ImageTransparentColor = Color.Magenta;
			tsbAddItem.Name = "tsbAddItem";
			tsbAddItem.Size = new Size(23, 22);
			tsbAddItem.Text = "Добавить заказ";
			tsbAddItem.Click += tsbAddItem_Click;
			// 
			// tsbDelItem
			// 
			tsbDelItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
			tsbDelItem.Image = Properties.Resources.Удалить_32x32;
			tsbDelItem.ImageTransparentColor = Color.Magenta;
			tsbDelItem.Name = "tsbDelItem";
			tsbDelItem.Size = new Size(23, 22);
			tsbDelItem.Text = "Удалить заказ";
			tsbDelItem.Click += tsbDelItem_Click;
			// 
			// dtpDelivery
			// 
			dtpDelivery.Location = new Point(105, 12);
			dtpDelivery.Name = "dtpDelivery";
			dtpDelivery.Size = new Size(140, 20);
			dtpDelivery.TabIndex = 7;
			// 
			// ucCourier
			// 
			ucCourier.ClearTextOnValidatingIfValueIsEmpty = true;
			ucCourier.ELikeTextOption = default(ELikeTextOption);
			ucCourier.FocusAfterSelectEntity = true;
			ucCourier.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic);
			ucCourier.Location = new Point(301, 13);
			ucCourier.Name = "ucCourier";
			ucCourier.PluginMnemocode = "EMPLOYEE";
			ucCourier.SelectNextControlAfterSelectEntity = false;
			ucCourier.Size = new Size(341, 20);
			ucCourier.TabIndex = 13;
			ucCourier.UseEnterToOpenPlugin = true;
			ucCourier.UseSpaceToOpenPlugin = true;
			// 
			// bAddItemByBarcode
			// 
			bAddItemByBarcode.Location = new Point(251, 36);
			bAddItemByBarcode.Name = "bAddItemByBarcode";
			bAddItemByBarcode.Size = new Size(197, 20);
			bAddItemByBarcode.TabIndex = 15;
			bAddItemByBarcode.Text = "Добавить документ по штрихкоду";
			bAddItemByBarcode.UseVisualStyleBackColor = true;
			bAddItemByBarcode.Click += bAddItemByBarcode_Click;
			// 
			// ctxtBarcode
			// 
			ctxtBarcode.Cue = "Штрихкод...";
			ctxtBarcode.Location = new Point(12, 36);
			ctxtBarcode.Name = "ctxtBarcode";
			ctxtBarcode.Size = new Size(233, 20);
			ctxtBarcode.TabIndex = 16;
			ctxtBarcode.KeyDown += ctxtBarcode_KeyDown;
			// 
			// DeliveryListForm
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(657, 392);
			Controls.Add(ctxtBarcode);
			Controls.Add(bAddItemByBarcode);
			Controls.Add(ucCourier);
			Controls.Add(dtpDelivery);
			Controls.Add(gbItems);
			Controls.Add(label3);
			Controls.Add(label2);
			Icon = (Icon)resources.GetObject("$this.Icon");
			Name = "DeliveryListForm";
			ShowInTaskbar = true;
			Text = "Новый экспедиционный лист";
			Controls.SetChildIndex(label2, 0);
			Controls.SetChildIndex(label3, 0);
			Controls.SetChildIndex(pBottom, 0);
			Controls.SetChildIndex(gbItems, 0);
			Controls.SetChildIndex(dtpDelivery, 0);
			Controls.SetChildIndex(ucCourier, 0);
			Controls.SetChildIndex(bAddItemByBarcode, 0);
			Controls.SetChildIndex(ctxtBarcode, 0);
			pBottom.ResumeLayout(false);
			gbItems.ResumeLayout(false);
			gbItems.PerformLayout();
			tsConditions.ResumeLayout(false);
			tsConditions.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
