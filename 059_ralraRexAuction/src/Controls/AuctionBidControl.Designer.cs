using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Auction.BusinessObjects;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Core;

namespace ralraRex.Auction.Controls
{
    public partial class AuctionBidControl
    {
        /// <summary>
        /// Вызывает когда юзер нажимает на крестик
        /// </summary>
        public event EventHandler Remove;

        private System.ComponentModel.IContainer components = null;
        private ralraRexNumericBox editQuanity;
        private ralraRex.Dictionary.Client.DictionaryControl.ucContractorSelect editSupplier;
        private Button buttonDelete;
        private ralraRexNumericBox editPrice;
        private ralraRex.Contracts.Client.ucContract editContract;
        private BindingSource bindingSource;
        private AUCTION_BID _bid;
        private bool loading;

        public AUCTION_BID Bid
        {
            get { return _bid; }
        }


        /// <summary>
        /// Clean up any resources being used.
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
        /// Выводит объект на экран
        /// </summary>
        /// <param name="bid"></param>
        public void Object2Control(AUCTION_BID bid)
        {
            try
            {
                loading = true;
                _bid = bid;
                bindingSource.DataSource = _bid;

                editSupplier.IdContractor = bid.ID_SUPPLIER;
                editContract.Guid = bid.ID_CONTRACTS_GLOBAL;
                editContract.Refresh();

                if (bid.ID_SUPPLIER != 0)
                {
                    editSupplier.Enabled = false;
                }
            }
            finally
            {
                loading = false;
            }
        }


        /// <summary>
        /// Возвращает фокус на цену
        /// </summary>
        public void SetPriceFocus()
        {
            editPrice.SelectAll();
            editPrice.Focus();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.editQuanity = new ralraRexNumericBox();
            this.buttonDelete = new Button();
            this.editPrice = new ralraRexNumericBox();
            this.editContract = new ralraRex.Contracts.Client.ucContract();
            this.editSupplier = new ralraRex.Dictionary.Client.DictionaryControl.ucContractorSelect();
            this.bindingSource = new BindingSource(this.components);
            ((ISupportInitialize)(this.bindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // editQuanity
            // 
            this.editQuanity.BackColor = SystemColors.Window;
            this.editQuanity.DataBindings.Add(new Binding("Value", this.bindingSource, "SUPPLIER_QUANTITY", true, DataSourceUpdateMode.OnValidation, "0"));
            this.editQuanity.DecimalPlaces = 0;
            this.editQuanity.DecimalSeparator = ',';
            this.editQuanity.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.editQuanity.Location = new Point(12, 3);
            this.editQuanity.MaxLength = 18;
            this.editQuanity.Name = "editQuanity";
            this.editQuanity.Positive = true;
            this.editQuanity.Size = new Size(33, 21);
            this.editQuanity.TabIndex = 0;
            this.editQuanity.Text = "0";
            this.editQuanity.TextAlign = HorizontalAlignment.Right;
            this.editQuanity.ThousandSeparator = ' ';
            this.editQuanity.TypingMode = TypingMode.Normal;
            this.editQuanity.Value = new decimal(new int[] { 0, 0, 0, 0 });
            // 
            // buttonDelete
            // 
            this.buttonDelete.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.buttonDelete.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.buttonDelete.Location = new Point(661, 4);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new Size(24, 20);
            this.buttonDelete.TabIndex = 4;
            this.buttonDelete.Text = "X";
            this.buttonDelete.TextAlign = ContentAlignment.BottomRight;
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new EventHandler(this.buttonDelete_Click);
            // 
            // editPrice
            // 
            this.editPrice.BackColor = SystemColors.Window;
            this.editPrice.DataBindings.Add(new Binding("Value", this.bindingSource, "SUPPLIER_PRICE", true, DataSourceUpdateMode.OnValidation, "0"));
            this.editPrice.DecimalPlaces = 2;
            this.editPrice.DecimalSeparator = ',';
            this.editPrice.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.editPrice.Location = new Point(51, 3);
            this.editPrice.MaxLength = 18;
            this.editPrice.Name = "editPrice";
            this.editPrice.Positive = true;
            this.editPrice.Size = new Size(75, 21);
            this.editPrice.TabIndex = 1;
            this.editPrice.Text = "0,00";
            this.editPrice.TextAlign = HorizontalAlignment.Right;
            this.editPrice.ThousandSeparator = ' ';
            this.editPrice.TypingMode = TypingMode.Normal;
            this.editPrice.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // editContract
            // 
            this.editContract.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.editContract.ClearTextOnValidatingIfValueIsEmpty = true;
            this.editContract.ELikeTextOption = ELikeTextOption.None;
            this.editContract.FocusAfterSelectEntity = true;
            this.editContract.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic);
            this.editContract.Location = new Point(377, 4);
            this.editContract.Name = "editContract";
            this.editContract.PluginMnemocode = "CONTRACTS";
            this.editContract.SelectNextControlAfterSelectEntity = false;
            this.editContract.Size = new Size(278, 20);
            this.editContract.TabIndex = 3;
            this.editContract.UseEnterToOpenPlugin = true;
            this.editContract.UseSpaceToOpenPlugin = true;
            this.editContract.BeforePluginShow += new ralraRex.Contracts.Client.ContractsBeforePluginShowCancelEventHandler(this.ucContract_BeforePluginShow);
            this.editContract.ValueChanged += new EventHandler(this.editContract_ValueChanged);
            // 
            // editSupplier
            // 
            this.editSupplier.BackColor = Color.Yellow;
            this.editSupplier.ContractorName = "";
            this.editSupplier.ELikeTextOption = ELikeTextOption.Contains;
            this.editSupplier.FocusAfterSelectEntity = true;
            this.editSupplier.IdContractor = 0L;
            this.editSupplier.Location = new Point(132, 3);
            this.editSupplier.Multiline = true;
            this.editSupplier.Name = "editSupplier";
            this.editSupplier.Size = new Size(239, 21);
            this.editSupplier.TabIndex = 2;
            this.editSupplier.UseEnterToOpenPlugin = true;
            this.editSupplier.UseSpaceToOpenPlugin = true;
            this.editSupplier.OnValueChanged += new EventHandler(this.editSupplier_OnValueChanged);
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(AUCTION_BID);
            // 
            // AuctionBidControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.editContract);
            this.Controls.Add(this.editPrice);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.editSupplier);
            this.Controls.Add(this.editQuanity);
            this.Name = "AuctionBidControl";
            this.Size = new Size(690, 27);
            ((ISupportInitialize)(this.bindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
