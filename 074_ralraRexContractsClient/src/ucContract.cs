/*
 * A contract selection control built on the dictionary selector, with an extra Info button that
 * shows full details of the chosen contract. When the value changes it loads the contract with its
 * goods and keeps it in Contract, and restores the previous one if the base class cancels the
 * change. Before the picker opens, subscribers to BeforePluginShow fill a
 * ContractsBeforePluginShowCancelEventArgs, and its non-default values are written as grid filter
 * parameters. The document type set on the control is mapped to a code string by
 * ContractsDocumentTypeDescription and sent as @DOC_TYPE.
 */
using System;
using System.Data.SqlTypes;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Client.PluginFilter;
using ralraRex.MetaData.Controls;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.TabOrder;

namespace ralraRex.Contracts.Client
{
    /// <summary>
    /// Контроль выбора договора. 
    /// Нужно использовать событие BeforePluginShow, 
    /// чтобы выставить параметры фильтра (@ID_SUPPLIER, @ID_PAYER, @ID_CONSIGNEE, @ID_STORE, @DOC_DATE)
    /// </summary>
    public class ucContract : MetaPluginDictionarySelectControl
    {
        // Класс для панели инфо
        protected class ButtonExInfo : ButtonEx
        {
            /// <summary>
            /// When the button is of the Info type, draws a 1.5-pixel dot above a 1.5 by 5 pixel
            /// bar, 12 pixels from the right edge, in black when enabled and gray when disabled, on
            /// top of the base drawing.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);

                if (ButtonType == ButtonType.Info)
                {
                    Color color = Enabled ? Color.Black : Color.Gray;
                    using (SolidBrush brush = new SolidBrush(color))
                    {
                        e.Graphics.FillRectangle(brush, Width - 12, 4, 1.5f, 1.5f);
                        e.Graphics.FillRectangle(brush, Width - 12, 7, 1.5f, 5);
                    }
                }
            }
        }

        [ControlName("Кнопка: Инфо")]
        private ButtonExInfo buttonInfo;

        private CONTRACTS_WITH_GOODS contract;

        /// <summary>
        /// The Info button is docked right and 22 pixels wide; it is added after the base
        /// constructor has built the control's own children.
        /// </summary>
        public ucContract()
            : base()
        {
            this.buttonInfo = new ButtonExInfo();

            this.buttonInfo.Dock = DockStyle.Right;
            this.buttonInfo.BackColor = System.Drawing.SystemColors.Control;
            this.buttonInfo.Width = 22;
            this.buttonInfo.ButtonType = DictionarySelectControl.ButtonType.Info;
            this.buttonInfo.Text = "";
            this.buttonInfo.TabIndex = 0;
            this.buttonInfo.Click += new System.EventHandler(this.buttonInfo_Click);

            this.Controls.Add(this.buttonInfo);
        }

        public override string PluginMnemocode
        {
            get
            {
                return "CONTRACTS";
            }
        }

        /// <summary>
        /// Does nothing while no contract is selected (empty Guid). Otherwise it loads the complete
        /// info for the current Guid and shows it in a modal form that is disposed on close.
        /// </summary>
        private void buttonInfo_Click(object sender, EventArgs e)
        {
            if (Guid == Guid.Empty)
                return;

            using (ContractsInfoForm frm = new ContractsInfoForm())
            {
                CONTRACTS_BL bl = new CONTRACTS_BL();
                frm.INFO = bl.LoadContractsCompleteInfo(this.Guid);
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// Holds the contract loaded at the last accepted value change, or null when the value was
        /// cleared.
        /// </summary>
        public CONTRACTS_WITH_GOODS Contract
        {
            get { return contract; }
        }

        //тип документа, по которому формируется список договоров для данного ContractsControl
        public ContractsDocumentType DocumentType { get; set; }

        /// <summary>
        /// The new contract is loaded before the base call, so Contract already holds the candidate
        /// while the base decides. If the base returns true (change cancelled), the old contract is
        /// put back, so Contract stays in step with the unchanged id.
        /// </summary>
        protected override bool OnCancelValueChanging(DataRowItem value)
        {
            //сохрание пятна на случай проверки
            CONTRACTS_WITH_GOODS oldContract = contract;

            CONTRACTS_BL bl = new CONTRACTS_BL();
            contract = (value == null) ? null : bl.LoadWithGoods(value.Guid);

            if (base.OnCancelValueChanging(value))
            {
                //восстановдение пятна
                contract = oldContract;
                //идентификатор договора не изменился
                return true;
            }
            return false;
        }

        /// <summary>
        /// With no BeforePluginShow subscribers, no filter parameters are set and the picker is
        /// allowed to open. A subscriber that sets Cancel stops the picker. Ids are only sent when
        /// positive, so zero means no filter.
        /// </summary>
        protected override bool OnBeforePluginShow()
        {
            if (this.BeforePluginShow != null)
            {
                ContractsBeforePluginShowCancelEventArgs args = new ContractsBeforePluginShowCancelEventArgs();
                BeforePluginShow(this, args);
                if (args.Cancel)
                    return false;

                //выставить обязательные параметры фильтра
                if (args.IdSupplier > 0)
                    this.PluginForm.Grid().SetParameterValue("@ID_SUPPLIER", args.IdSupplier);

                if (args.IdPayer > 0)
                    this.PluginForm.Grid().SetParameterValue("@ID_PAYER", args.IdPayer);

                if (args.IdConsignee > 0)
                    this.PluginForm.Grid().SetParameterValue("@ID_CONSIGNEE", args.IdConsignee);

                //выставить необязательные параметры фильтра
                if (SqlDateTime.MinValue.Value < args.DocDate && args.DocDate < SqlDateTime.MaxValue.Value)
                    this.PluginForm.Grid().SetParameterValue("@DOC_DATE", args.DocDate);

                if (args.IdGoods > 0)
                    this.PluginForm.Grid().SetParameterValue("@ID_GOODS", args.IdGoods);

                //выставить параметр: тип документа оформления договора
                ContractsDocumentTypeDescription documentTypeDescription = new ContractsDocumentTypeDescription(DocumentType);
                // The code comes from this control's DocumentType property, not from the event
                // args; for types with no mapped code this sends null.
                this.PluginForm.Grid().SetParameterValue("@DOC_TYPE", documentTypeDescription.DocumentTypeCode);

                if (!string.IsNullOrEmpty(args.RestrictLotNum))
                    this.PluginForm.Grid().SetParameterValue("@RESTRICT_LOT_NUM", args.RestrictLotNum);

                if (args.IdStore > 0)
                    this.PluginForm.Grid().SetParameterValue("@ID_STORE", args.IdStore);
                // Always sent, as false unless a subscriber set it.
                this.PluginForm.Grid().SetParameterValue("@IS_HIDE_PERFORMED", args.IsHidePerformed);
            }
            return true;
        }

        /// <summary>
        /// Событие перед отображением панели выбора договоров
        /// </summary>
        public event ContractsBeforePluginShowCancelEventHandler BeforePluginShow;

        /// <summary>
        /// Sets both ends of the first period control found in the picker's simple filter to the
        /// same date, giving a one-day range; it stops after that control. If the picker has no
        /// simple filter, nothing changes.
        /// </summary>
        public void SetPeriodDate(DateTime date)
        {
            SimpleFilter sFilter = this.PluginForm.FindControl(typeof(SimpleFilter)) as SimpleFilter;
            if (sFilter != null && sFilter.Controls != null)
            {
                UCPeriod ucPeriod;
                foreach (Control control in sFilter.Controls)
                {
                    if (control is UCPeriod)
                    {
                        ucPeriod = control as UCPeriod;
                        if (control == null)
                            break;
                        ucPeriod.DateFrom = ucPeriod.DateTo = date;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Leaves the choice of the default to CONTRACTS_BL using the same filter values as the
        /// picker.
        /// </summary>
        public Guid GetDefaultContract(ContractsBeforePluginShowCancelEventArgs args)
        {
            CONTRACTS_BL bl = new CONTRACTS_BL();
            return bl.GetDefaultContract(args);
        }

        /// <summary>
        /// Assigns the default guid straight to the control's Guid.
        /// </summary>
        public void SetDefaultContract(ContractsBeforePluginShowCancelEventArgs args)
        {
            this.Guid = GetDefaultContract(args);
        }
    }

    public class ContractsDocumentTypeDescription
    {
        private ContractsDocumentType documentType;
        private string documentTypeCode;

        public ContractsDocumentType DocumentType
        {
            get { return documentType; }
        }

        public string DocumentTypeCode
        {
            get { return documentTypeCode; }
        }

        public ContractsDocumentTypeDescription(ContractsDocumentType documentType)
        {
            this.documentType = documentType;

            switch (documentType)
            {
                case ContractsDocumentType.Invoice:
                    documentTypeCode = "INVOICE";
                    break;
                case ContractsDocumentType.ImportRemains:
                    documentTypeCode = "IMPORT_REMAINS";
                    break;
                case ContractsDocumentType.ReturnFromBuyerLot:
                    documentTypeCode = "RETURN_FROM_BUYER_LOT";
                    break;
                case ContractsDocumentType.PurshaseContractsRebind:
                    documentTypeCode = "PURCHASE_CONTRACT_REBIND";
                    break;
                case ContractsDocumentType.Return2Contractor:
                    documentTypeCode = "RETURN_TO_CONTRACTOR";
                    break;
                case ContractsDocumentType.InvoiceOut:
                    documentTypeCode = "INVOICE_OUT";
                    break;
                case ContractsDocumentType.Bill:
                    documentTypeCode = "BILL";
                    break;
                case ContractsDocumentType.ReturnFromBuyer:
                    documentTypeCode = "RETURN_FROM_BUYER";
                    break;
                case ContractsDocumentType.Movement:
                    documentTypeCode = "MOVEMENT";
                    break;
                case ContractsDocumentType.Production:
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Filter values for the contract picker; each id left at zero, the date left at its default
    /// and an empty RestrictLotNum are not sent by OnBeforePluginShow. Cancel comes from
    /// CancelEventArgs and starts as false.
    /// </summary>
    public class ContractsBeforePluginShowCancelEventArgs : System.ComponentModel.CancelEventArgs
    {
        private long idSupplier;
        private long idPayer;
        private long idConsignee;
        private long idStore;
        private DateTime docDate;
        private ContractsDocumentType documentType;
        private long idGoods;
        private string restrictLotNum;

        public long IdSupplier
        {
            get { return idSupplier; }
            set { idSupplier = value; }
        }

        public long IdPayer
        {
            get { return idPayer; }
            set { idPayer = value; }
        }

        public long IdConsignee
        {
            get { return idConsignee; }
            set { idConsignee = value; }
        }

        public long IdStore
        {
            get { return idStore; }
            set { idStore = value; }
        }

        public ContractsDocumentType DocumentType
        {
            get { return documentType; }
            set { documentType = value; }
        }

        public DateTime DocDate
        {
            get { return docDate; }
            set { docDate = value; }
        }

        public long IdGoods
        {
            get { return idGoods; }
            set { idGoods = value; }
        }

        public string RestrictLotNum
        {
            get { return restrictLotNum; }
            set { restrictLotNum = value; }
        }

        public bool IsHidePerformed { get; set; }

        public ContractsBeforePluginShowCancelEventArgs()
            : base()
        { }

        public ContractsBeforePluginShowCancelEventArgs(IContractsDoc doc)
            : this()
        {
            CopyFromDoc(doc);
        }

        /// <summary>
        /// Copies supplier, payer, store, consignee, date and document type from the document;
        /// IdGoods, RestrictLotNum and IsHidePerformed are not touched, so they keep their current
        /// values.
        /// </summary>
        public void CopyFromDoc(IContractsDoc doc)
        {
            this.idSupplier = doc.IdSupplier;
            this.idPayer = doc.IdPayer;
            this.IdStore = doc.IdStore;
            this.idConsignee = doc.IdConsignee;
            this.docDate = doc.DocDate;
            this.documentType = doc.DocumentType;
        }
    }
}
