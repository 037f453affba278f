using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Client.Core.Controls;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.InterfirmMoving.Server;
using ralraRex.MetaData.Controls;
using ralraRex.MetaData.Core;
using ralraRex.Client.Core.Store;
using ralraRex.MetaData.Client;

namespace ralraRex.InterfirmMoving.Client
{
	/// <summary>
	/// Форма заявки на перемещение
	/// </summary>
	public partial class MovementRequestForm : BaseForm, IBaseFormMethods
	{
		private const string filter = " C.ID_CONTRACTOR IN \r\n                                    (\r\n\t                                    SELECT C2C.ID_CONTRACTOR \r\n\t                                    FROM CONTRACTOR_2_CONTRACTOR_GROUP C2C\r\n\t                                    INNER JOIN\r\n\t                                    (\r\n\t\t                                    SELECT CG.ID_CONTRACTOR_GROUP \r\n\t\t                                    FROM CONTRACTOR_GROUP CG\r\n\t\t                                    INNER JOIN\r\n\t\t                                    (\r\n\t\t\t                                    SELECT DISTINCT ID_CONTRACTOR_GROUP \r\n\t\t\t                                    FROM DBO.FN_CONTRACTOR_GROUP_CHILD_GROUPS(NULL) T\r\n\t\t                                    ) T ON T.ID_CONTRACTOR_GROUP = CG.ID_CONTRACTOR_GROUP\r\n\t\t                                    WHERE CG.MNEMOCODE = 'CLIENT'\r\n\t                                    ) AS T ON T.ID_CONTRACTOR_GROUP = C2C.ID_CONTRACTOR_GROUP\r\n\t                                    WHERE {0}\r\n                                    )";

        public MovementRequestForm()
        {
            InitializeComponent();
            searchPanel.IdTable = 47;
            searchPanel.ValuesChanged += searchPanel_ValuesChanged;
            lotSearchPanel.BeforePluginShow += lotSearchPanel_BeforePluginShow;
            lotSearchPanel.ValuesChanged += lotSearchPanel_ValuesChanged;
        }

        private MOVEMENT_REQUEST _request;
        private MOVEMENT_REQUEST Request
        {
            get { return _request ?? (_request = (MOVEMENT_REQUEST)EditObject); }
        }

        public void Control2Object(IBusinessObject editObject)
        {
            MOVEMENT_REQUEST req = (MOVEMENT_REQUEST)editObject;
            req.ID_CONTRACTOR_TO = mpsContractorTo.Id;
            req.ID_CONTRACTOR_FROM = mpsContractorFrom.Id;

            req.DOC_DATE = dtpDocDate.Value;
            req.BEST_BEFORE = dtpBestBefore.Value;

            req.COMMENT = txtComment.Text;

            req.REQUEST_NUM = txtRequestNum.Text;
            req.BASE_DOC_NUM = txtBaseDocNum.Text;
        }

        public string DocumentType
        {
            get { return "Заявка на перемещение"; }
        }
        public void Object2Control(IBusinessObject editObject)
        {
            MOVEMENT_REQUEST req = (MOVEMENT_REQUEST)editObject;
            mpsContractorFrom.Id = req.ID_CONTRACTOR_FROM;
            mpsContractorTo.Id = req.ID_CONTRACTOR_TO;

            txtDocNum.Text = req.DOC_NUM;
            txtDocType.Text = req.MOVEMENT_REQUEST_TYPE_NAME;

            dtpDocDate.Value = req.DOC_DATE;
            dtpBestBefore.Value = req.BEST_BEFORE;

            txtComment.Text = req.COMMENT;

            txtRequestNum.Text = req.REQUEST_NUM;
            txtBaseDocNum.Text = req.BASE_DOC_NUM;

            tecItems.DataSource = req.Items;
            tecLotItems.DataSource = req.LotItems;
        }


        public void SetControlsState(bool canModify)
        {
            if (SysOption.IsSelfContractorCO &&
                (EditMode == EEditMode.Insert ||
                    ((MOVEMENT_REQUEST)EditObject).DOC_STATE == "SAVE"))
                mpsContractorTo.Enabled = true;
            else
                mpsContractorTo.Enabled = false;

            mpsContractorFrom.Enabled = canModify && CanWorkItem;

            dtpDocDate.Enabled = false;
            dtpBestBefore.Enabled = canModify && CanWorkItem;
            txtBaseDocNum.Enabled = canModify && CanWorkItem;
            txtRequestNum.Enabled = canModify && CanWorkItem;

            txtComment.Enabled = canModify && CanWorkItem;

            searchPanel.Enabled = canModify && CanWorkItem;
            searchPanel.SearchPluginControl.Enabled = canModify && !(Request.ID_CONTRACTOR_FROM == Request.ID_CONTRACTOR_SELF);
            tsmiAdd.Enabled = canModify && CanWorkItem;
            tsmiDel.Enabled = canModify && CanWorkItem;

            lotSearchPanel.Enabled = canModify && CanWorkLot;
            lotSearchPanel.SearchPluginControl.Enabled = canModify && CanWorkLot;
            tsmiDelLot.Enabled = canModify && CanWorkLot;
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            return ((MovementRequestController)_controller).Validate(editObject);
        }

        private bool CanWorkItem
        {
            get { return Request.DOC_STATE == "SAVE" && Request.ID_CONTRACTOR_TO == Request.ID_CONTRACTOR_SELF; }
        }

        private bool CanWorkLot
        {
            get { return Request.DOC_STATE == "PREP" && Request.ID_CONTRACTOR_FROM == Request.ID_CONTRACTOR_SELF; }
        }

        #region AddItem

        void searchPanel_ValuesChanged(object sender, ValuesChangedEventArgs e)
        {
            if (!CanModify)
                return;
            List<long> ids = new List<long>();
            foreach (DataRowItem item in e.Goods)
            {
                ids.Add(item.Id);
            }

            List<MOVEMENT_REQUEST_ITEM> goods = ((MovementRequestController)_controller).LoadItems(ids);
            AddItems(goods, e);
        }

        			private void AddItems(List<MOVEMENT_REQUEST_ITEM> items, ValuesChangedEventArgs e)
		{
			if (items.Count == 0)
				return;
			
			MOVEMENT_REQUEST req = (MOVEMENT_REQUEST)EditObject;
			AddItemsHelper<MOVEMENT_REQUEST_ITEM> helper = new AddItemsHelperMovementRequest(e);

			List<MOVEMENT_REQUEST_ITEM> addedItems;
			helper.AddItems(req.Items, items, out addedItems);
			ralraRexSearchPanel.RefreshGrid(tecItems, addedItems);
		}

        private void AddItems(List<MOVEMENT_REQUEST_ITEM_LOT> items, ValuesChangedEventArgs e)
        {
            if (items.Count == 0)
                return;

            MOVEMENT_REQUEST req = (MOVEMENT_REQUEST)EditObject;
            AddItemsHelper<MOVEMENT_REQUEST_ITEM_LOT> helper = new AddItemsHelperMovementRequestLot(this, e);

            List<MOVEMENT_REQUEST_ITEM_LOT> addedItems;
            helper.AddItems(req.LotItems, items, out addedItems);
            ralraRexSearchPanel.RefreshGrid(tecLotItems, addedItems);
        }

        private class AddItemsHelperMovementRequest : AddItemsHelper<MOVEMENT_REQUEST_ITEM>
        {
            private readonly ValuesChangedEventArgs _valuesChangedEventArgs;
            public AddItemsHelperMovementRequest(ValuesChangedEventArgs valuesChangedEventArgs)
            {
                _valuesChangedEventArgs = valuesChangedEventArgs;
            }

            protected override bool IsDuplicate(MOVEMENT_REQUEST_ITEM sourceItem, MOVEMENT_REQUEST_ITEM newItem)
            {
                return sourceItem.ID_GOODS == newItem.ID_GOODS;
            }

            protected override decimal GetItemQuantity(MOVEMENT_REQUEST_ITEM item)
            {
                return item.QUANTITY;
            }

            protected override void SetItemQuantity(MOVEMENT_REQUEST_ITEM item, decimal quantity)
            {
                item.QUANTITY = quantity;
            }

            protected override void CalculateItem(MOVEMENT_REQUEST_ITEM editingItem, MOVEMENT_REQUEST_ITEM newItem, EEditMode itemEditMode)
            {
            }

            protected override ValuesChangedEventArgs ValuesChangedArgs
            {
                get { return _valuesChangedEventArgs; }
            }
        }

        private class AddItemsHelperMovementRequestLot : AddItemsHelper<MOVEMENT_REQUEST_ITEM_LOT>
        {
            private readonly MovementRequestForm _form;
            private readonly ValuesChangedEventArgs _valuesChangedEventArgs;

            public AddItemsHelperMovementRequestLot(MovementRequestForm form, ValuesChangedEventArgs valuesChangedEventArgs)
            {
                _form = form;
                _valuesChangedEventArgs = valuesChangedEventArgs;
            }

            protected override bool IsDuplicate(MOVEMENT_REQUEST_ITEM_LOT sourceItem, MOVEMENT_REQUEST_ITEM_LOT newItem)
            {
                return sourceItem.ID_LOT == newItem.ID_LOT;
            }

            protected override decimal GetItemQuantity(MOVEMENT_REQUEST_ITEM_LOT item)
            {
                return item.QUANTITY;
            }

            protected override void SetItemQuantity(MOVEMENT_REQUEST_ITEM_LOT item, decimal quantity)
            {
                item.QUANTITY = quantity;
            }

            protected override void CalculateItem(MOVEMENT_REQUEST_ITEM_LOT editingItem, MOVEMENT_REQUEST_ITEM_LOT newItem, EEditMode itemEditMode)
            {
                MovementRequestController ctrl = (MovementRequestController)_form._controller;
                MOVEMENT_REQUEST req = (MOVEMENT_REQUEST)_form.EditObject;
                editingItem.QUANTITY_REM = ctrl.Reserve.UpdReserve(req, editingItem);
            }

            protected override ValuesChangedEventArgs ValuesChangedArgs
            {
                get { return _valuesChangedEventArgs; }
            }
        }

        #endregion

        MovementRequestController Controller
        {
            get { return (MovementRequestController)_controller; }
        }

        #region ContextMenuForGrid

        #region GridItems

        ToolStripMenuItem tsmiAdd = new ToolStripMenuItem("Подобрать");
        ToolStripMenuItem tsmiDel = new ToolStripMenuItem("Удалить");

        private void MovementRequestForm_Load(object sender, EventArgs e)
        {
            tecItems.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            tecLotItems.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;

            tecItems.ContextMenuGrid.Items.Clear();

            tecItems.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tecItems.BindingSource.PositionChanged += tecItems_PositionChanged;
            tecItems.DataGridView.MultiSelect = true;

            tecItems.DataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(OnCellFormatting);
            tecItems.DataGridView.CellBeginEdit += Item_CellBeginEdit;

            tecLotItems.ContextMenuGrid.Items.Clear();
            tecLotItems.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tecLotItems.DataGridView.MultiSelect = true;
            tecLotItems.DataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(OnCellFormatting);
            tecLotItems.DataGridView.CellBeginEdit += Lot_CellBeginEdit;
            tecLotItems.DataGridView.CellEndEdit += Lot_CellEndEdit;

            tsmiAdd.Click += new EventHandler(OnAddItem);
            tecItems.ContextMenuGrid.Items.Add(tsmiAdd);

            tsmiDel.ShortcutKeys = Keys.Delete;
            tsmiDel.Click += new EventHandler(OnDeleteItems);
            tecItems.ContextMenuGrid.Items.Add(tsmiDel);

            tsmiDelLot.ShortcutKeys = Keys.Delete;
            tsmiDelLot.Click += new EventHandler(OnDeleteLotItems);
            tecLotItems.ContextMenuGrid.Items.Add(tsmiDelLot);
        }

        void Lot_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            tecLotItems.BindingSource.ResetItem(e.RowIndex);
            MOVEMENT_REQUEST_ITEM_LOT lotItem = tecLotItems.BindingSource.Current as MOVEMENT_REQUEST_ITEM_LOT;
            if (lotItem != null)
            {
                MOVEMENT_REQUEST req = (MOVEMENT_REQUEST)EditObject;
                lotItem.QUANTITY_REM = Controller.Reserve.UpdReserve(req, lotItem);
            }
            tecItems.DataGridView.Refresh();
        }

        void Item_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (!CanWorkItem || !CanModify)
                e.Cancel = true;
        }

        void Lot_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (!CanWorkLot || !CanModify)
                e.Cancel = true;
        }

        void tecItems_PositionChanged(object sender, EventArgs e)
        {
            MOVEMENT_REQUEST req = (MOVEMENT_REQUEST)EditObject;
            MOVEMENT_REQUEST_ITEM item = tecItems.BindingSource.Current as MOVEMENT_REQUEST_ITEM;
            if (item == null || req.LotItems.Count == 0)
                return;

            List<MOVEMENT_REQUEST_ITEM_LOT> items = req.LotItems.FindAll(a => a.ID_GOODS_GLOBAL == item.ID_GOODS_GLOBAL);
            foreach (DataGridViewRow row in tecLotItems.DataGridView.Rows)
                row.Selected = false;
            if (items.Count != 0)
            {
                tecLotItems.BindingSource.Position = tecLotItems.BindingSource.IndexOf(items[0]);
                foreach (DataGridViewRow row in tecLotItems.DataGridView.Rows)
                    row.Selected = items.Contains((MOVEMENT_REQUEST_ITEM_LOT)row.DataBoundItem);
            }
        }

        void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex < 0)
                return;

            DataGridView grid = (DataGridView)sender;

            if (grid.Columns[e.ColumnIndex].ReadOnly == false)
            {
                e.CellStyle.BackColor = e.CellStyle.SelectionBackColor = Color.Yellow;
                e.CellStyle.SelectionForeColor = Color.Black;
            }
            #region ColorControlField

            if (grid == tecItems.DataGridView)
            {
                MOVEMENT_REQUEST_ITEM item = grid.Rows[e.RowIndex].DataBoundItem as MOVEMENT_REQUEST_ITEM;
                if (item != null)
                {
                    MOVEMENT_REQUEST req = (MOVEMENT_REQUEST)EditObject;
                    List<MOVEMENT_REQUEST_ITEM_LOT> itemLots = req.LotItems.FindAll(a => a.ID_GOODS_GLOBAL == item.ID_GOODS_GLOBAL);

                    decimal summaryQuantity = 0;
                    foreach (MOVEMENT_REQUEST_ITEM_LOT lot in itemLots)
                        summaryQuantity = summaryQuantity + lot.QUANTITY;

                    if (summaryQuantity == 0)
                    {
                        grid.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.FromArgb(255, 192, 192);
                        return;
                    }

                    if (summaryQuantity == item.QUANTITY)
                    {
                        grid.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.FromArgb(192, 255, 192);
                        return;
                    }

                    if (summaryQuantity < item.QUANTITY)
                    {
                        grid.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.FromArgb(255, 255, 255, 225);
                    }
                }
            }
            #endregion
        }

        private void OnAddItem(object sender, EventArgs e)
        {
            if (!CanWorkItem)
                return;
            searchPanel.ShowPlugin(SearchType.SimpleSearch, string.Empty);
        }

        private void OnDeleteItems(object sender, EventArgs e)
        {
            if (!CanWorkItem)
                return;
            if (tecItems.DataGridView.SelectedRows.Count == 0)
                return;
            MOVEMENT_REQUEST req = (MOVEMENT_REQUEST)EditObject;
            List<MOVEMENT_REQUEST_ITEM> items = new List<MOVEMENT_REQUEST_ITEM>();
            foreach (DataGridViewRow row in tecItems.DataGridView.SelectedRows)
                items.Add(row.DataBoundItem as MOVEMENT_REQUEST_ITEM);
            foreach (MOVEMENT_REQUEST_ITEM item in items)
                req.Items.Remove(item);
            tecItems.BindingSource.ResetBindings(false);
        }

        #endregion

        #region GridLots
        ToolStripMenuItem tsmiDelLot = new ToolStripMenuItem("Удалить");
        void lotSearchPanel_BeforePluginShow(object sender, BeforePluginShowEventArgs e)
        {
            MOVEMENT_REQUEST req = (MOVEMENT_REQUEST)EditObject;
            MOVEMENT_REQUEST_ITEM item = tecItems.BindingSource.Current as MOVEMENT_REQUEST_ITEM;
            if (item == null)
                return;

            StockSelectWrapper dataWrapper = (StockSelectWrapper)e.PluginWrapper;
            dataWrapper.StockFilter.DocDate = dtpDocDate.Value;
            dataWrapper.StockFilter.IdDocumentGlobal = req.ID_MOVEMENT_REQUEST_GLOBAL;
            dataWrapper.StockFilter.ContractorId = req.ID_CONTRACTOR_FROM;
            dataWrapper.StockFilter.ContractorEnabled = false;
            dataWrapper.StockFilter.SetBestBefore(FilterDateOperator.LessThanOrEquals, req.BEST_BEFORE, DateTime.MinValue);
            dataWrapper.StockFilter.BestBeforeEnabled = false;
        }

        void lotSearchPanel_ValuesChanged(object sender, ValuesChangedEventArgs e)
        {


            MOVEMENT_REQUEST req = (MOVEMENT_REQUEST)EditObject;
            MOVEMENT_REQUEST_ITEM item = tecItems.BindingSource.Current as MOVEMENT_REQUEST_ITEM;
            if (item == null)
                return;

            MOVEMENT_REQUEST_ITEM_LOT lotItem = ((MovementRequestController)_controller).LoadLotItem(e.Lots[0]);

            MOVEMENT_REQUEST_ITEM reqLot = req.Items.Find(a => a.ID_GOODS_GLOBAL == lotItem.ID_GOODS_GLOBAL);
            if (reqLot == null)
            {
                MessageBox.Show("Товар в выбранной партии отсутствует в заявке", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }


            if (lotItem.STORE_TYPE != "MAIN")
            {
                MessageBox.Show("Склад в выбранной партии - не основной", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (e.SearchType == SearchType.SimpleSearch)
                lotItem.QUANTITY = reqLot.QUANTITY;

            List<MOVEMENT_REQUEST_ITEM_LOT> lots = new List<MOVEMENT_REQUEST_ITEM_LOT>();
            lots.Add(lotItem);

            AddItems(lots, e);
            tecItems.DataGridView.Refresh();
        }

        private void OnDeleteLotItems(object sender, EventArgs e)
        {
            if (!CanWorkLot)
                return;
            if (tecLotItems.DataGridView.SelectedRows.Count == 0)
                return;
            MOVEMENT_REQUEST req = (MOVEMENT_REQUEST)EditObject;
            List<MOVEMENT_REQUEST_ITEM_LOT> items = new List<MOVEMENT_REQUEST_ITEM_LOT>();
            foreach (DataGridViewRow row in tecLotItems.DataGridView.SelectedRows)
                items.Add(row.DataBoundItem as MOVEMENT_REQUEST_ITEM_LOT);

            Controller.Reserve.DelReserve(req, items.ConvertAll(x => (IReserveDocItem)x));

            foreach (MOVEMENT_REQUEST_ITEM_LOT item in items)
                req.LotItems.Remove(item);
            tecLotItems.BindingSource.ResetBindings(false);
            tecItems.DataGridView.Refresh();
        }

        #endregion

        #endregion



        private void dtpDocDate_ValueChanged(object sender, EventArgs e)
        {
            MOVEMENT_REQUEST req = (MOVEMENT_REQUEST)EditObject;
            req.DOC_DATE = dtpDocDate.Value;
        }

        private void mpsContractorTo_BeforePluginShow(object sender, CancelEventArgs e)
        {
            mpsContractorTo.PluginForm.Grid(0).SetParameterValue("@ADV_FILTER", string.Format(filter, mpsContractorFrom.Id == 0 ? "1 = 1" : "C2C.ID_CONTRACTOR != " + mpsContractorFrom.Id));
        }

        private void mpsContractorFrom_BeforePluginShow(object sender, CancelEventArgs e)
        {
            mpsContractorFrom.PluginForm.Grid(0).SetParameterValue("@ADV_FILTER", string.Format(filter, mpsContractorTo.Id == 0 ? "1 = 1" : "C2C.ID_CONTRACTOR != " + mpsContractorTo.Id));
        }

    }
}
