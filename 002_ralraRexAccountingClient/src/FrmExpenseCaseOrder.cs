/*
 * Windows Forms editor for a cash order of type EXPENSE_CASH_ORDER, built on FrmInvoiceCashOrder,
 * which supplies the shared controls, the _cashOrder object and the copying between them. It adds
 * a PO text box that Object2Control and Control2Object copy to and from _cashOrder.PO after the
 * base copy. InitForm must run first, because it creates a new order when given null and then
 * pushes the object into the controls. SetDocumentBase lets the user pick base documents from a
 * plugin grid and fills the client, base text, sums and contract from the chosen rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.CommonEx.Document;
using ralraRex.Dictionary.Client;
using ralraRex.Accounting.BusinessObjects;

namespace ralraRex.Accounting.Client
{
	/// <summary>
	/// Reuses the base form's layout and logic, changes the client caption and print codes, and
	/// replaces how base documents are chosen.
	/// </summary>
	public class FrmExpenseCaseOrder : FrmInvoiceCashOrder
	{
        /// <summary>
        /// Edits _cashOrder.PO; the designer places it on the tpInvoiceOrder tab next to label6.
        /// </summary>
        private TextBox txtPo;
        private Label label6;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public FrmExpenseCaseOrder()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            DocumentBase item = new DocumentBase("EXPENSE_CASH_ORDER");
            // The base form's client label caption is replaced for this order type.
            lClient.Text = "Кому:";
            // These codes select which print action and document template bPrint uses.
            bPrint.ActionsMnemocode = "PRINT";
            bPrint.Mnemocode = "EXPENCE_CASH_ORDER";
        }

        public override void InitForm(CASH_ORDER cashOrder)
        {
            _cashOrder = cashOrder;

            // A null order means a new document, so one is built with a fresh global id, folder 1,
            // this order type, state "SAVE" and the number currently shown in txtNumber.
            if (_cashOrder == null)
            {
                _cashOrder = new CASH_ORDER();
                _cashOrder.ID_CASH_ORDER_GLOBAL = Guid.NewGuid();
                _cashOrder.ID_FOLDER = 1;
                _cashOrder.DOC_TYPE = "EXPENSE_CASH_ORDER";
                _cashOrder.DOCUMENT_STATE = "SAVE";
                _cashOrder.MNEMOCODE = txtNumber.Text;
            }

            // The controls are filled before SetControlState runs, so the control state is
            // computed from the loaded values.
            Object2Control();
            SetControlState();
        }

        public override void InitForm(GridController controller, CASH_ORDER cashOrder)
        {
            base.InitForm(controller, cashOrder);
            // bPrint is bound only after the base initialisation, with the same grid controller
            // and this form.
            bPrint.Init(controller, this);
        }
        #region Set control data

        protected override void Object2Control()
        {
            base.Object2Control();
            // The base fills the shared fields first; only PO is copied here.
            txtPo.Text = _cashOrder.PO;
        }
        #endregion

        #region Get control data
        protected override void Control2Object()
        {
            base.Control2Object();
            // Reads PO back after the base fields so the whole object is updated in one call.
            _cashOrder.PO = txtPo.Text;
        }

        #endregion
        protected override void SetDocumentBase()
        {
            //Выбор типа документа
            using (BaseDocumentTypeSelectForm form = new BaseDocumentTypeSelectForm())
            {
                // Only invoices, movements and returns to the buyer are offered as a base.
                form.Init(BaseDocumentType.Invoice | BaseDocumentType.Movement |
                    BaseDocumentType.ActReturnToBuyer);
                if (form.ShowDialog(this) == DialogResult.Cancel)
                {
                    return;
                }
                BaseDocumentTypeDescription description =
                    new BaseDocumentTypeDescription(form.DocumentType);
                if (description == BaseDocumentTypeDescription.Empty)
                {
                    return;
                }
                // Movement rows keep the supplier in ID_CONTRACTOR_FROM, so the supplier field is
                // switched before it is used in the filter and the supplier checks below.
                if (description.Type == BaseDocumentType.Movement)
                {
                    description.FieldSupplier = "ID_CONTRACTOR_FROM";
                }
                using (PluginFormView view = AppManager.GetPluginView(description.PluginCode))
                {
                    // Builds a filter that keeps only documents in state 'PROC' and, when a client
                    // is already set, only that client's documents; with client 42 it reads
                    // "<state field> = 'PROC' AND <supplier field>=42".
                    string filter =
                        string.Format("{0} = 'PROC'{1}", description.FieldDocState,
                            txtClientNew.IdContractor == 0
                                ? string.Empty
                                : string.Format(" AND {0}={1}", description.FieldSupplier,
                                    txtClientNew.IdContractor));
                    // Movements are never filtered by contract; other types are narrowed to the
                    // selected contract when one is set.
                    if (description.Type != BaseDocumentType.Movement)
                    {
                        if (Contracts_GUID != null)
                        {
                            filter += string.Format(" AND ID_CONTRACTS_GLOBAL = '{0}'", Contracts_GUID.Value);
                        }
                    }

                    view.Grid().SetParameterValue(description.NameAdvFilter, filter);
                    view.Show(ESelectMode.MutiSelect);
                    if (!view.SelectResult)
                    {
                        return;
                    }
                    List<DataRow> rows = view.Grid().SelectedRows();
                    long idClient = 0;
                    //Если вариант ActReturnToBuyer, то стоимость запрашиваем у пользователя
                    ralraRex.ActReturnBuyerPlugin.BusinessObjects.MV_ACT_RETURN_TO_BUYER actReturnToBuyer = null;
                    // For a return to the buyer, the act is loaded from the first selected row and
                    // its ID_CONTRACTOR_FROM becomes the client.
                    if (description.Type == BaseDocumentType.ActReturnToBuyer)
                    {
                        ralraRex.ActReturnBuyerPlugin.Server.MV_ACT_RETURN_TO_BUYER_BL bl =
                            new ralraRex.ActReturnBuyerPlugin.Server.MV_ACT_RETURN_TO_BUYER_BL();
                        actReturnToBuyer = bl.Load((long) rows[0]["ID_ACT_RETURN_TO_BUYER"]);
                        idClient = actReturnToBuyer.ID_CONTRACTOR_FROM;
                    }
                        //Если не ActReturnToBuyer(накладная или перемещение), обрабатываем список документов
                    else
                    {
                        // The first non-zero supplier becomes idClient, and any later row with a
                        // different supplier, including zero, stops the loop. Suppliers 0,5,5 give
                        // 5; suppliers 5,7 or 5,0 cancel; all zero also cancels.
                        bool singleSupplier = true;
                        foreach (DataRow row in rows)
                        {
                            if (idClient == 0)
                            {
                                idClient = Utils.GetLong(row, description.FieldSupplier);
                            }
                            if (idClient != Utils.GetLong(row, description.FieldSupplier))
                            {
                                if (idClient != 0)
                                {
                                    singleSupplier = false;
                                    break;
                                }
                            }
                        }
                        if (!singleSupplier || idClient == 0)
                        {
                            return;
                        }
                    }

                    #region Заполнение полей

                    // Joins the text of each selected document with ";" and no trailing separator,
                    // so three rows give "t1;t2;t3".
                    StringBuilder suplBuilder = new StringBuilder(rows.Count);
                    for (int i = 0; i < rows.Count; i++)
                    {
                        DataRow row = rows[i];
                        suplBuilder.AppendFormat("{0}{1}", GetDocText(description, row),
                            i < rows.Count - 1 ? ";" : string.Empty);
                    }
                    // A client the user already chose is kept; the filter above already limited
                    // the rows to that client.
                    if (txtClientNew.IdContractor == 0)
                    {
                        txtClientNew.IdContractor = idClient;
                    }

                    // Only a single selection is stored as the base document with its row GUID;
                    // for several rows the field is cleared and the tag set to Guid.Empty, while
                    // txtBase keeps the full list.
                    txtBaseDocument.Text = rows.Count > 1 ? string.Empty : suplBuilder.ToString();
                    txtBaseDocument.Tag = rows.Count > 1 ? Guid.Empty : view.Grid().RowGuid(rows[0]);
                    txtBase.Text = suplBuilder.ToString();
                    txtTaxType.Text = string.Empty;
                    txtTaxType.Tag = null;

                    decimal totalWithVat = 0, total = 0;
                    if (description.Type == BaseDocumentType.ActReturnToBuyer)
                    {
                        // The user chooses sale or supplier prices for the return; if the dialog
                        // is not confirmed, nothing below is filled.
                        FrmTakingPrice frmTakingPrice = new FrmTakingPrice(ETakingPrice.Supplier);
                        if (frmTakingPrice.ShowDialog() != DialogResult.OK)
                        {
                            return;
                        }
                        switch (frmTakingPrice.TakingPrice)
                        {
                            case ETakingPrice.Sale:
                                totalWithVat = actReturnToBuyer.TOTAL_WITH_VAT;
                                total = actReturnToBuyer.TOTAL;
                                break;
                            case ETakingPrice.Supplier:
                                totalWithVat = actReturnToBuyer.TOTAL_WITH_VAT_SUPPLIER;
                                total = actReturnToBuyer.TOTAL_SUPPLIER;
                                break;
                        }
                    }
                    // The change handlers are detached so that setting the values from code does
                    // not run them.
                    numSum.ValueChanged -= numSum_ValueChanged;
                    numSum.Value = description.Type != BaseDocumentType.ActReturnToBuyer
                        ? GetSum(description.FieldSumSup, rows)
                        : totalWithVat;
                    numSum.ValueChanged += numSum_ValueChanged;
                    txtTaxValue.ValueChanged -= txtTaxValue_ValueChanged;
                    // For a return, tax is the difference of the totals, so 1200 with VAT and 1000
                    // without gives 200.
                    txtTaxValue.Value = description.Type != BaseDocumentType.ActReturnToBuyer
                        ? GetSum(description.FieldSvatSup, rows)
                        : totalWithVat - total;
                    txtTaxValue.ValueChanged += txtTaxValue_ValueChanged;
                    Guid idCotnracts = Guid.Empty;
                    // A contract is taken only if every row has the same non-empty contract; A,A
                    // gives A, while A,B or A with an empty one gives Guid.Empty.
                    foreach (DataRow row in rows)
                    {
                        Guid idCurCotnracts = Utils.GetGuid(row, "ID_CONTRACTS_GLOBAL");
                        if (idCotnracts == Guid.Empty && idCurCotnracts != Guid.Empty)
                        {
                            idCotnracts = idCurCotnracts;
                        }
                        else if (idCotnracts != idCurCotnracts || idCurCotnracts == Guid.Empty)
                        {
                            idCotnracts = Guid.Empty;
                            break;
                        }
                    }
                    // The contract selector is updated with its events detached, and the order's
                    // contract id is set to the same value.
                    if (idCotnracts != contractsSelect.Guid)
                    {
                        contractsSelect.ValueChanged -= contractsSelect_ValueChanged;
                        contractsSelect.ValueChanging -= contractsSelect_ValueChanging;
                        contractsSelect.Guid = idCotnracts;
                        contractsSelect.ValueChanged += contractsSelect_ValueChanged;
                        contractsSelect.ValueChanging += contractsSelect_ValueChanging;
                        _cashOrder.ID_CONTRACTS_GLOBAL = idCotnracts;
                    }
                    #endregion
                }
            }
        }

		private void numSum_ValueChanged(object sender, EventArgs e)
		{
			
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is disposed only on an explicit dispose, not during
			// finalisation.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

        /// <summary>
        /// Designer layout: adds txtPo and label6 to the order tab, moves the inherited controls
        /// around them and attaches numSum_ValueChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtPo = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tpInvoiceOrder.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Size = new System.Drawing.Size(687, 255);
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(395, 163);
            this.groupBox2.Size = new System.Drawing.Size(281, 62);
            // 
            // btnSetDocBase
            // 
            this.btnSetDocBase.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(3, 165);
            this.groupBox1.Size = new System.Drawing.Size(391, 60);
            // 
            // btnSelectTaxType
            // 
            this.btnSelectTaxType.Location = new System.Drawing.Point(166, 32);
            this.btnSelectTaxType.TabIndex = 1;
            // 
            // txtTaxType
            // 
            this.txtTaxType.Location = new System.Drawing.Point(95, 32);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(317, 18);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(92, 16);
            // 
            // lblSumm
            // 
            this.lblSumm.Location = new System.Drawing.Point(0, 16);
            // 
            // btnClearDocBase
            // 
            this.btnClearDocBase.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(602, 263);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(440, 263);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(521, 263);
            // 
            // tpInvoiceOrder
            // 
            this.tpInvoiceOrder.Controls.Add(this.txtPo);
            this.tpInvoiceOrder.Controls.Add(this.label6);
            this.tpInvoiceOrder.Size = new System.Drawing.Size(679, 229);
            this.tpInvoiceOrder.Text = "Расходный кассовый ордер";
            this.tpInvoiceOrder.Controls.SetChildIndex(this.groupBox2, 0);
            this.tpInvoiceOrder.Controls.SetChildIndex(this.txtClientNew, 0);
            this.tpInvoiceOrder.Controls.SetChildIndex(this.label6, 0);
            this.tpInvoiceOrder.Controls.SetChildIndex(this.txtPo, 0);
            this.tpInvoiceOrder.Controls.SetChildIndex(this.groupBox1, 0);
            this.tpInvoiceOrder.Controls.SetChildIndex(this.lClient, 0);
            this.tpInvoiceOrder.Controls.SetChildIndex(this.label3, 0);
            this.tpInvoiceOrder.Controls.SetChildIndex(this.label4, 0);
            this.tpInvoiceOrder.Controls.SetChildIndex(this.txtBase, 0);
            this.tpInvoiceOrder.Controls.SetChildIndex(this.txtSupplement, 0);
            // 
            // contractsSelect
            // 
            this.contractsSelect.Location = new System.Drawing.Point(6, 17);
            // 
            // txtTaxValue
            // 
            this.txtTaxValue.Location = new System.Drawing.Point(317, 33);
            // 
            // numSum
            // 
            this.numSum.Location = new System.Drawing.Point(3, 32);
            this.numSum.TabIndex = 0;
            this.numSum.ValueChanged += new System.EventHandler(this.numSum_ValueChanged);
            // 
            // bPrint
            // 
            this.bPrint.Location = new System.Drawing.Point(359, 263);
            // 
            // bBack
            // 
            this.bBack.Location = new System.Drawing.Point(191, 32);
            // 
            // txtPo
            // 
            this.txtPo.Location = new System.Drawing.Point(87, 140);
            this.txtPo.Name = "txtPo";
            this.txtPo.Size = new System.Drawing.Size(272, 20);
            this.txtPo.TabIndex = 8;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(7, 143);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(24, 13);
            this.label6.TabIndex = 33;
            this.label6.Text = "По:";
            // 
            // FrmExpenseCaseOrder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(689, 298);
            this.Name = "FrmExpenseCaseOrder";
            this.Text = "Расходный кассовый ордер";
            this.tabControl1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tpInvoiceOrder.ResumeLayout(false);
            this.tpInvoiceOrder.PerformLayout();
            this.ResumeLayout(false);

        }
	}
}
