/*
 * Edits a link between a contractor and an external-system contractor, along with a grid of store
 * codes whose external code can be typed in. Item2Controls and Controls2Item copy the provider id
 * and name between EditedItem and seContractorOut. LoadDetails binds the pair's store codes to
 * bindingSource1 and keeps clones in storeCodeListInited. BeforeSave compares those clones with
 * the bound list and sets mHasChanges when an external code differs. Picking a provider binds a
 * list from GetListEmpty and assigns a new global id. Clearing the provider unbinds the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.Controls.NewControls;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.DictionaryBaseForms.DetailsForms;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.StoreCodeContractor
{
    public class StoreCodeContractorFormDict : StoreCodeContractorBaseForm
    {
        /// <summary>
        /// Both BL objects are created in the constructor rather than taken from BLProvider.
        /// </summary>
        private STORE_CODE_BL storeCodeBl;
        private STORE_CODE_CONTRACTOR_BL storeCodeContractorBl;
        /// <summary>
        /// Snapshot filled by LoadDetails and read by BeforeSave to detect edited external codes.
        /// </summary>
        private List<STORE_CODE> storeCodeListInited;

        private System.ComponentModel.IContainer components;
        private ralraRexLabel lblContractorOut;
        private ralraRexSelectEdit seContractorOut;
        private DevExpress.XtraGrid.GridControl gridControllerStore2Code;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewStore2Code;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnStoreName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnStoreCodeExt;
        private System.Windows.Forms.BindingSource bindingSource1;

        public StoreCodeContractorFormDict()
            : base()
        {
            InitializeComponent();

            this.storeCodeBl = new STORE_CODE_BL();
            this.storeCodeContractorBl = new STORE_CODE_CONTRACTOR_BL();
            this.storeCodeListInited = new List<STORE_CODE>();
        }

        #region Базовые методы - переопределение от родительской формы

        /// <summary>
        /// Adds tooltips for the provider editor's select and clear buttons after the base
        /// tooltips.
        /// </summary>
        protected override void SetToolTips()
        {
            base.SetToolTips();
            this.toolTipMain.SetToolTip(seContractorOut.SelectButton, "Выбрать контрагента");
            this.toolTipMain.SetToolTip(seContractorOut.CloseButton, "Удалить текущий выбор");
        }

        /// <summary>
        /// Runs the base checks first. A provider ValueId of 0 means none is chosen, which fails
        /// validation and moves focus to the editor when it can take focus.
        /// </summary>
        protected override bool ValidateControls(out string pMessage)
        {
            if (!base.ValidateControls(out pMessage))
                return false;

            if (seContractorOut.ValueId == 0)
            {
                if (seContractorOut.CanFocus)
                    seContractorOut.Focus();

                pMessage = "Не выбран контрагент (вн. система).";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fills the provider editor from EditedItem after the base fields are loaded.
        /// </summary>
        protected override void Item2Controls()
        {
            base.Item2Controls();
            this.seContractorOut.Value = this.EditedItem.CONTRACTOR_PROVIDER_NAME;
            this.seContractorOut.ValueId = this.EditedItem.ID_CONTRACTOR_PROVIDER;
        }

        /// <summary>
        /// Converts the editor's ValueId with GetLong before storing it as the provider id.
        /// </summary>
        protected override void Controls2Item()
        {
            base.Controls2Item();
            this.EditedItem.ID_CONTRACTOR_PROVIDER = ralraRex.Interfaces.Utils.GetLong(this.seContractorOut.ValueId);
            this.EditedItem.CONTRACTOR_PROVIDER_NAME = this.seContractorOut.Value;
        }

        #endregion

        #region Новый метод - очистка выбора поставщика

        /// <summary>
        /// Does nothing unless an item has a non-zero provider. The item and the editor are reset
        /// together, and the change flag is set only when mIsCanChangeSysFlags allows it.
        /// </summary>
        private void seContractorOut_CloseButtonClick(object sender, EventArgs e)
        {
            try
            {
                if (this.EditedItem != null && this.EditedItem.ID_CONTRACTOR_PROVIDER != 0)
                {
                    this.EditedItem.CONTRACTOR_PROVIDER_NAME = string.Empty;
                    this.EditedItem.ID_CONTRACTOR_PROVIDER = 0;
                    this.seContractorOut.Value = string.Empty;
                    this.seContractorOut.ValueId = 0;

                    if (this.mIsCanChangeSysFlags)
                        mHasChanges = true;
                    // Passing null leaves the grid with no rows.
                    this.SetDataSource(null);
                }
            }
            catch (Exception err)
            {
                ralraRex.MetaData.Core.Logger.Exception(err);
            }
        }

        #endregion

        #region Новый - выбор поставщика

        /// <summary>
        /// Opens the contractor picker preset to the current provider id. An OK result with a null
        /// contractor changes nothing.
        /// </summary>
        private void seContractorOut_SelectButtonClick(object sender, EventArgs e)
        {
            try
            {
                using (ContractorSelectWrapper wrapp = new ContractorSelectWrapper())
                {
                    wrapp.IdContractor = this.seContractorOut.ValueId;

                    if (wrapp.Show() == EChooseResult.OK)
                    {
                        CONTRACTOR contr = wrapp.Contractor;
                        if(contr == null)
                            return;

                        // The change flag is raised only when a different contractor is picked, so
                        // re-picking the same one leaves it unset.
                        if (contr.ID_CONTRACTOR != this.EditedItem.ID_CONTRACTOR_PROVIDER)
                        {
                            if (this.mIsCanChangeSysFlags)
                                mHasChanges = true;
                        }

                        this.EditedItem.ID_CONTRACTOR_PROVIDER = contr.ID_CONTRACTOR;
                        this.EditedItem.CONTRACTOR_PROVIDER_NAME = contr.NAME;

                        this.seContractorOut.Value = this.EditedItem.CONTRACTOR_PROVIDER_NAME;
                        this.seContractorOut.ValueId = this.EditedItem.ID_CONTRACTOR_PROVIDER;

                        // загружаем еще и список складов
                        var storeCodeList = storeCodeBl.GetListEmpty(this.EditedItem.ID_CONTRACTOR);
                        // The list comes from GetListEmpty, keyed by the item's ID_CONTRACTOR
                        // rather than the provider. It is bound and also stored on the item as
                        // STORE_CODE_LIST.
                        SetDataSource(storeCodeList);

                        EditedItem.STORE_CODE_LIST = storeCodeList;
                        // Every successful pick assigns a fresh global id.
                        EditedItem.ID_STORE_CODE_CONTRACTOR_GLOBAL = Guid.NewGuid();
                    }
                }
            }
            catch (Exception err)
            {
                ralraRex.MetaData.Core.Logger.Exception(err);
            }
        }

        #endregion

        #region Новые методы для работы со списками, таблицами и т.п.
        /// <summary>
        /// Создаем список складов
        /// </summary>
        private IList<STORE_CODE> GetStoreCodeList(long idContractor, long idContractorProvider)
        {
            // Builds the filter text from the two long ids. For example, 5 and 7 give "
            // ID_CONTRACTOR = 5 AND ID_CONTRACTOR_PROVIDER = 7 AND DATE_DELETED IS NULL ", so only
            // store codes with no deletion date are returned.
            var where = string.Format(" ID_CONTRACTOR = {0} AND ID_CONTRACTOR_PROVIDER = {1} AND DATE_DELETED IS NULL ", 
                idContractor, idContractorProvider);
            var list = storeCodeBl.List(where);

            return list;
        }

        /// <summary>
        /// Получаем список соотвествий
        /// </summary>
        private IList<STORE_CODE> GetStoreCodeContractorList(long idContractor, long idContractorProvider)
        {
            // Builds the same filter and runs the same query as GetStoreCodeList.
            var where = string.Format(" ID_CONTRACTOR = {0} AND ID_CONTRACTOR_PROVIDER = {1} AND DATE_DELETED IS NULL ", 
                idContractor, idContractorProvider);
            var list = storeCodeBl.List(where);

            return list;
        }

        /// <summary>
        /// bindingSource1 is the grid's data source, so this replaces every row shown.
        /// </summary>
        private void SetDataSource(IList<STORE_CODE> list)
        {
            this.bindingSource1.DataSource = list;
        }

        private IList<STORE_CODE> GetDataSourceList()
        {
            // Returns null when nothing is bound or the bound object is not an IList<STORE_CODE>,
            // for example after SetDataSource(null).
            return this.bindingSource1.DataSource as IList<STORE_CODE>;
        }

        #endregion

        #region Переопределение методов
        /// <summary>
        /// Загружаем детали
        /// </summary>
        protected override void LoadDetails(ref STORE_CODE_CONTRACTOR pItem)
        {
            // Loads the store codes for the item's contractor and provider pair.
            var storeCodeList = GetStoreCodeList(pItem.ID_CONTRACTOR, pItem.ID_CONTRACTOR_PROVIDER);

            // The item and the binding source hold the same list object, so grid edits act on the
            // objects that STORE_CODE_LIST refers to.
            pItem.STORE_CODE_LIST = storeCodeList;

            SetDataSource(storeCodeList);

            //now clone it for future use
            foreach (var sc in storeCodeList)
            {
                var cloned = ((DomainObject)sc).Clone() as STORE_CODE;

                storeCodeListInited.Add(cloned);
            }
        }

        /// <summary>
        /// Actions before save
        /// </summary>
        protected override void BeforeSave()
        {
            // Joins the snapshot with the bound list on ID_STORE_GLOBAL, so only stores present in
            // both are compared. A snapshot code "A1" against a current "B2" sets mHasChanges; the
            // flag is never cleared here.
            var dataSource = GetDataSourceList();

            var innerJoin = from li in storeCodeListInited
                            join l in dataSource
                            on li.ID_STORE_GLOBAL equals l.ID_STORE_GLOBAL
                            select (new
                            {
                                initInner = li,
                                current = l
                            });

            innerJoin.ToList().ForEach(m =>
            {
                if (m.initInner.STORE_CODE_EXT != m.current.STORE_CODE_EXT)
                    mHasChanges = true;
            });
        }
        #endregion

        /// <summary>
        /// Disposes the designer component container before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the provider label, the select editor and the grid. It wires the editor's
        /// select and clear buttons to their handlers and binds the grid to bindingSource1, with
        /// STORE_NAME read-only and STORE_CODE_EXT editable.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblContractorOut = new ralraRexLabel(this.components);
            this.seContractorOut = new ralraRexSelectEdit(this.components);
            this.gridControllerStore2Code = new DevExpress.XtraGrid.GridControl();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.gridViewStore2Code = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnStoreName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnStoreCodeExt = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gridControllerStore2Code)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewStore2Code)).BeginInit();
            this.SuspendLayout();
            // 
            // seContractor
            // 
            this.seContractor.Location = new System.Drawing.Point(97, 6);
            this.seContractor.Size = new System.Drawing.Size(436, 20);
            this.toolTipMain.SetToolTip(this.seContractor, "Контрагент (обязательно для заполнения)");
            // 
            // panelButtons
            // 
            this.panelButtons.Location = new System.Drawing.Point(0, 407);
            this.panelButtons.Size = new System.Drawing.Size(547, 36);
            this.panelButtons.TabIndex = 8;
            // 
            // lblContractorOut
            // 
            this.lblContractorOut.Location = new System.Drawing.Point(12, 28);
            this.lblContractorOut.Name = "lblContractorOut";
            this.lblContractorOut.Size = new System.Drawing.Size(77, 30);
            this.lblContractorOut.TabIndex = 2;
            this.lblContractorOut.Text = "Контрагент (вн. система):";
            // 
            // seContractorOut
            // 
            this.seContractorOut.BackColor = System.Drawing.SystemColors.Window;
            this.seContractorOut.CloseButtonShortcut = System.Windows.Forms.Keys.Delete;
            this.seContractorOut.DataMember = null;
            this.seContractorOut.DataMemberId = null;
            this.seContractorOut.EnterMoveNextControl = true;
            this.seContractorOut.Location = new System.Drawing.Point(97, 32);
            this.seContractorOut.Name = "seContractorOut";
            this.seContractorOut.NumericOnly = false;
            this.seContractorOut.ReadOnly = true;
            this.seContractorOut.SelectButtonShortcut = System.Windows.Forms.Keys.Space;
            this.seContractorOut.Size = new System.Drawing.Size(436, 20);
            this.seContractorOut.TabIndex = 3;
            this.toolTipMain.SetToolTip(this.seContractorOut, "Контрагент (вн. система) (обязательно для заполнения)");
            this.seContractorOut.Value = "";
            this.seContractorOut.ValueId = 0;
            this.seContractorOut.ValueRequired = true;
            this.seContractorOut.SelectButtonClick += new System.EventHandler(this.seContractorOut_SelectButtonClick);
            this.seContractorOut.CloseButtonClick += new System.EventHandler(this.seContractorOut_CloseButtonClick);
            // 
            // gridControllerStore2Code
            // 
            this.gridControllerStore2Code.DataSource = this.bindingSource1;
            this.gridControllerStore2Code.Location = new System.Drawing.Point(15, 72);
            this.gridControllerStore2Code.MainView = this.gridViewStore2Code;
            this.gridControllerStore2Code.Name = "gridControllerStore2Code";
            this.gridControllerStore2Code.Size = new System.Drawing.Size(518, 329);
            this.gridControllerStore2Code.TabIndex = 9;
            this.gridControllerStore2Code.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewStore2Code});
            // 
            // gridViewStore2Code
            // 
            this.gridViewStore2Code.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnStoreName,
            this.gridColumnStoreCodeExt});
            this.gridViewStore2Code.GridControl = this.gridControllerStore2Code;
            this.gridViewStore2Code.Name = "gridViewStore2Code";
            // 
            // gridColumnStoreName
            // 
            this.gridColumnStoreName.Caption = "Склад";
            this.gridColumnStoreName.FieldName = "STORE_NAME";
            this.gridColumnStoreName.Name = "gridColumnStoreName";
            this.gridColumnStoreName.OptionsColumn.AllowEdit = false;
            this.gridColumnStoreName.Visible = true;
            this.gridColumnStoreName.VisibleIndex = 0;
            // 
            // gridColumnStoreCodeExt
            // 
            this.gridColumnStoreCodeExt.Caption = "Код склада (внешн.)";
            this.gridColumnStoreCodeExt.FieldName = "STORE_CODE_EXT";
            this.gridColumnStoreCodeExt.Name = "gridColumnStoreCodeExt";
            this.gridColumnStoreCodeExt.Visible = true;
            this.gridColumnStoreCodeExt.VisibleIndex = 1;
            // 
            // StoreCodeContractorFormDict
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(547, 443);
            this.Controls.Add(this.gridControllerStore2Code);
            this.Controls.Add(this.seContractorOut);
            this.Controls.Add(this.lblContractorOut);
            this.Name = "StoreCodeContractorFormDict";
            this.Text = "Связки складов с внешними кодами";
            this.Controls.SetChildIndex(this.lblContractor, 0);
            this.Controls.SetChildIndex(this.lblContractorOut, 0);
            this.Controls.SetChildIndex(this.seContractor, 0);
            this.Controls.SetChildIndex(this.panelButtons, 0);
            this.Controls.SetChildIndex(this.seContractorOut, 0);
            this.Controls.SetChildIndex(this.gridControllerStore2Code, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gridControllerStore2Code)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewStore2Code)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
