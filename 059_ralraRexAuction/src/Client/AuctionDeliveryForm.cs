/*
 * Edit dialog for one AUCTION_DELIVERY_SCHEDULE entry, holding its delivery date, quantity and
 * supplier. Object2Control first reloads the supplier list for the entry's auction bid through
 * AuctionBl, then selects a supplier and fills the other fields. Control2Object copies the
 * controls back and stores 0 when no supplier is chosen. ValidateObject defers to
 * AuctionDeliveryScheduleController's checks when that controller owns the form.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ralraRex.Auction.BusinessObjects;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;

namespace ralraRex.Auction.Client
{
    public class AuctionDeliveryForm : BaseForm, IBaseFormMethods
    {
        private IContainer components = null;
		
		private Label labelNumber;
        private Label label1;
        private ralraRex.MetaData.Controls.DateControl editDeliveryDate;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit editQuantity;
        private Label label2;
        private ComboBox editSupplier;
        private BindingSource supplierBindingSource;
        /// <summary>
        /// A single list instance, bound once in the constructor; FillSuppliers changes its
        /// contents in place so the binding stays attached.
        /// </summary>
        private List<AUCTION_SUPPLIER> _suppliers = new List<AUCTION_SUPPLIER>();

        public AuctionDeliveryForm()
        {
            InitializeComponent();
            // Replaces the designer's type-only data source with the live list.
            supplierBindingSource.DataSource = _suppliers;
        }

        private void FillSuppliers(long auctionBidId)
        {
            _suppliers.Clear();
            _suppliers.AddRange(AuctionBl.Instance.ListAuctionSelectedSupplier(auctionBidId));
            // Makes the combo box re-read the list after it was cleared and refilled.
            supplierBindingSource.ResetBindings(false);
        }

        #region IBaseFormMethods Members

        public void Control2Object(IBusinessObject editObject)
        {
            var obj = (AUCTION_DELIVERY_SCHEDULE)editObject;
            // No selection leaves SelectedValue null, which is recorded as supplier 0, and
            // EmptySupplierValidationError treats 0 as missing.
            obj.ID_SUPPLIER = null == editSupplier.SelectedValue ? 0 : (long)editSupplier.SelectedValue;
            // The cast from the control's decimal value truncates any fraction, so 2.7 would be
            // stored as 2.
            obj.QUANTITY = (int)editQuantity.Value;
            obj.DELIVERY_DATE = editDeliveryDate.Value;
        }

        public string DocumentType
        {
            get { return "График поставки"; }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            var obj = (AUCTION_DELIVERY_SCHEDULE) editObject;

            // Suppliers are loaded before SelectedValue is set, so that the value can match an
            // item already in the list.
            FillSuppliers(obj.ID_AUCTION_BID);
            // On insert with no supplier yet and exactly one candidate, that one is preselected; a
            // bid with a single selected supplier therefore fills the box automatically.
            if (EditMode == EEditMode.Insert && obj.ID_SUPPLIER == 0 && _suppliers.Count == 1)
            {
                editSupplier.SelectedValue = _suppliers[0].ID_SUPPLIER;
            }
            else
            {
                editSupplier.SelectedValue = obj.ID_SUPPLIER;
            }

            editQuantity.Value = obj.QUANTITY;
            editDeliveryDate.Value = obj.DELIVERY_DATE;
        }

        public void SetControlsState(bool canModify)
        {
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            // Passes when the controller is not the delivery schedule controller or the object is
            // not a schedule; only when both match do the controller's checks run.
            return !(_controller is AuctionDeliveryScheduleController) ||
                   !(editObject is AUCTION_DELIVERY_SCHEDULE) ||
                   ((AuctionDeliveryScheduleController)_controller).ValidateObject(
                       (AUCTION_DELIVERY_SCHEDULE)editObject);
        }

        #endregion

        #region VS generated code
        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container owns editQuantity and supplierBindingSource, so disposing it
			// releases them too.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.labelNumber = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.editDeliveryDate = new ralraRex.MetaData.Controls.DateControl();
            this.editQuantity = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.editSupplier = new System.Windows.Forms.ComboBox();
            this.supplierBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.pBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.editQuantity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.supplierBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(326, 3);
            // 
            // bCancel
            // 
            this.bCancel.Location = new System.Drawing.Point(401, 3);
            // 
            // bSave
            // 
            this.bSave.Location = new System.Drawing.Point(251, 3);
            // 
            // pBottom
            // 
            this.pBottom.Location = new System.Drawing.Point(0, 101);
            this.pBottom.Size = new System.Drawing.Size(479, 29);
            // 
            // bPrev
            // 
            this.bPrev.Location = new System.Drawing.Point(83, 3);
            // 
            // bNext
            // 
            this.bNext.Location = new System.Drawing.Point(167, 3);
            // 
            // labelNumber
            // 
            this.labelNumber.AutoSize = true;
            this.labelNumber.Location = new System.Drawing.Point(55, 15);
            this.labelNumber.Name = "labelNumber";
            this.labelNumber.Size = new System.Drawing.Size(36, 13);
            this.labelNumber.TabIndex = 49;
            this.labelNumber.Text = "Дата:";
            this.labelNumber.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(247, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 13);
            this.label1.TabIndex = 51;
            this.label1.Text = "Количество:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(23, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 13);
            this.label2.TabIndex = 53;
            this.label2.Text = "Поставщик:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // editDeliveryDate
            // 
            this.editDeliveryDate.BackColor = System.Drawing.SystemColors.Window;
            this.editDeliveryDate.Checked = false;
            this.editDeliveryDate.DefaultDay = 10;
            this.editDeliveryDate.DefaultMonth = 1;
            this.editDeliveryDate.DefaultYear = 2008;
            this.editDeliveryDate.ErrorColor = System.Drawing.Color.Red;
            this.editDeliveryDate.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.editDeliveryDate.Location = new System.Drawing.Point(97, 12);
            this.editDeliveryDate.Mask = "00/00/0000";
            this.editDeliveryDate.MaxDate = new System.DateTime(0L);
            this.editDeliveryDate.MinDate = new System.DateTime(0L);
            this.editDeliveryDate.Name = "editDeliveryDate";
            this.editDeliveryDate.NormalColor = System.Drawing.SystemColors.Window;
            this.editDeliveryDate.Size = new System.Drawing.Size(121, 20);
            this.editDeliveryDate.TabIndex = 54;
            this.editDeliveryDate.Value = new System.DateTime(0L);
            // 
            // editQuantity
            // 
            this.editQuantity.DataMember = "DENOMINATOR";
            this.editQuantity.EnterMoveNextControl = false;
            this.editQuantity.Location = new System.Drawing.Point(322, 12);
            this.editQuantity.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.editQuantity.Name = "editQuantity";
            this.editQuantity.Size = new System.Drawing.Size(121, 20);
            this.editQuantity.TabIndex = 60;
            this.editQuantity.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // editSupplier
            // 
            this.editSupplier.DataSource = this.supplierBindingSource;
            this.editSupplier.DisplayMember = "BID_SUPPLIER_NAME";
            this.editSupplier.FormattingEnabled = true;
            this.editSupplier.Location = new System.Drawing.Point(97, 61);
            this.editSupplier.Name = "editSupplier";
            this.editSupplier.Size = new System.Drawing.Size(346, 21);
            this.editSupplier.TabIndex = 61;
            this.editSupplier.ValueMember = "ID_SUPPLIER";
            // 
            // supplierBindingSource
            // 
            this.supplierBindingSource.AllowNew = false;
            this.supplierBindingSource.DataSource = typeof(ralraRex.Auction.BusinessObjects.AUCTION_SUPPLIER);
            // 
            // AuctionDeliveryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(479, 130);
            this.Controls.Add(this.editSupplier);
            this.Controls.Add(this.editQuantity);
            this.Controls.Add(this.editDeliveryDate);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelNumber);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AuctionDeliveryForm";
            this.ShowInTaskbar = true;
            this.Text = "AuctionDeliveryForm";
            this.Controls.SetChildIndex(this.labelNumber, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.editDeliveryDate, 0);
            this.Controls.SetChildIndex(this.editQuantity, 0);
            this.Controls.SetChildIndex(this.editSupplier, 0);
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.pBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.editQuantity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.supplierBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
		#endregion
    }
}
