/*
 * Dialog for a goods barcode record that copies the record's CODE into a numeric text box of at
 * most 13 characters and back. On save it validates the text as EAN-13 through
 * EANBarcodeCRCChecker, which reports a bad code by throwing. A handler named for the cancel
 * button, also called from the scanner data handler, saves and closes when the box holds the last
 * scanned barcode and that barcode is a valid 13-character EAN-13 code; otherwise it shows an
 * error. The Cancel dialog button is hidden at construction.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ralraRex.Dictionary.Client.DictionaryBaseForms.DetailsForms;
using ralraRex.Dictionary.Server;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Controls.Windows;
using ralraRex.CommonEx.Controls;
using System.Collections.Generic;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Barcode
{
	public class BarcodeFormDict : GoodsBarcodeBaseForm
	{
        private System.ComponentModel.IContainer components;
        /// <summary>
		/// Штрихкод
		/// </summary>
		private ralraRex.Controls.NewControls.ralraRexTextEdit teBarcode;
		/// <summary>
		/// Штриход
		/// </summary>
		private ralraRex.Controls.NewControls.ralraRexLabel lblCode;


        /// <summary>
        /// Reads and writes the text box only; EditedItem.CODE changes just when Controls2Item
        /// runs.
        /// </summary>
        public string BarCodeValue {

            get { return this.teBarcode.Text; }
            set{this.teBarcode.Text=value;}
}


		/// <summary>
		/// Инициализация чалка
		/// </summary>
		public BarcodeFormDict()
		{
            InitializeComponent();
            VisibleButton(EDialogButtons.Cancel, false);
		}

		/// <summary>
		/// Провека контролов перед сохранением изменений
		/// </summary>
		protected override bool ValidateControls(out string pMessage)
		{
			// Base checks go first, so their message wins over the barcode messages.
			if (!base.ValidateControls(out pMessage))
				return false;
	
			// Empty or null text fails with focus on the box, so in the else branch the length
			// test is always true.
			if (teBarcode.Text == string.Empty || teBarcode.Text == null)
			{
                if (teBarcode.CanFocus) teBarcode.Focus();
				pMessage = "Не заполнен штрих-код.";
				return false;
			}
            else
            {
                // A checker exception counts as a failed check and its message becomes the
                // validation message.
                try
                {
                    if (teBarcode.Text.Length > 0)
                    {
                        ValidateBarcode();
                    }
                }
                catch (Exception exc)
                {
                    if (teBarcode.CanFocus) teBarcode.Focus();
                    pMessage = exc.Message;
                    return false;
                }
            }

			return true;
		}

		protected override void Item2Controls()
		{
			base.Item2Controls ();

            // Loads the record's CODE into the box after the base form has filled its own
            // controls.
            teBarcode.Text = this.EditedItem.CODE;
        }

		protected override void Controls2Item()
		{
			base.Controls2Item ();
            // Writes the box text back to CODE after the base form stores its fields.
            EditedItem.CODE = teBarcode.Text;

		}


        private void ValidateBarcode()
        {
            // The belong type output is discarded; only whether the call throws matters.
            EANBarcodeCRCChecker validator = new EANBarcodeCRCChecker(BarcodeType.EAN13);
            BarcodeBelongType barcodeBelongType;
            validator.ValidateBarcode(this.teBarcode.Text, out barcodeBelongType);
        }

		#region MyHandlers
		private void beMnemocode_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Edits count as changes only while system flags may be changed.
				if (mIsCanChangeSysFlags)
					mHasChanges = true;
			}
			catch (Exception exc)
			{
				Logger.Exception(exc);
			}
		}

		private void teBarcode_TextChanged(object sender, System.EventArgs e)
		{

		}
		#endregion
        private void teBarcode_Validated(object sender, EventArgs e)
        {
            
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (mIsCanChangeSysFlags)
                mHasChanges = true;

            // Without a previously scanned barcode the handler does nothing.
            if (!String.IsNullOrEmpty(ralraRexBarcodeTextBox.LastBarcode))
            {
                string lastBarcode = ralraRexBarcodeTextBox.LastBarcode;
                BarcodeBelongType barcodeBelongType = BarcodeBelongType.Printed;
                // Example: a 13-character scan that matches the box text and passes the EAN-13
                // check is saved; a 12-character scan, or typed text differing from the scan,
                // shows the error instead.
                if (teBarcode.Text == lastBarcode && lastBarcode.Length == 13 &&
                    ralraRexBarcodeTextBox.IsValidBarcode(lastBarcode, BarcodeType.EAN13, out barcodeBelongType)
                    )
                {
                    // LastBarcode is cleared and DialogResult set to OK only when saving succeeds;
                    // Close runs either way.
                    if (SaveCommand())
                    {
                        ralraRexBarcodeTextBox.LastBarcode_Clear();
                        DialogResult = System.Windows.Forms.DialogResult.OK;
                    }
                    Close();
                }
                else
                {
                    MessageBox.Show("Неверно задан штрихкод");
                }
            }
        }

        private void teBarcode_OnDataReceived(ScannerDataReceivedEventArgs e)
        {
            // Passing null sender and args is harmless because buttonCancel_Click reads neither.
            buttonCancel_Click(null,null);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Frees the designer container that owns the text box and label before the base form
            // disposes itself.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.teBarcode = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
			this.lblCode = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
			this.SuspendLayout();
			// 
			// lblGoods
			// 
			this.lblGoods.Location = new System.Drawing.Point(13, 12);
			// 
			// seGoods
			// 
			this.seGoods.Location = new System.Drawing.Point(103, 9);
			this.seGoods.Size = new System.Drawing.Size(362, 20);
			this.toolTipMain.SetToolTip(this.seGoods, "Номенклатура (обязательно для заполнения)");
			// 
			// panelButtons
			// 
			this.panelButtons.Size = new System.Drawing.Size(479, 36);
			this.panelButtons.TabIndex = 6;
			// 
			// teBarcode
			// 
			this.teBarcode.BackColor = System.Drawing.SystemColors.Window;
			this.teBarcode.DataMember = "CODE";
			this.teBarcode.EnterMoveNextControl = true;
			this.teBarcode.Location = new System.Drawing.Point(102, 35);
			this.teBarcode.MaxLength = 13;
			this.teBarcode.Name = "teBarcode";
			this.teBarcode.NumericOnly = true;
			this.teBarcode.Size = new System.Drawing.Size(363, 20);
			this.teBarcode.TabIndex = 5;
			this.toolTipMain.SetToolTip(this.teBarcode, "Штрих код");
			this.teBarcode.Value = "";
			this.teBarcode.ValueRequired = true;
			this.teBarcode.TextChanged += new System.EventHandler(this.teBarcode_TextChanged);
			this.teBarcode.Validated += new System.EventHandler(this.teBarcode_Validated);
			// 
			// lblCode
			// 
			this.lblCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lblCode.Location = new System.Drawing.Point(13, 28);
			this.lblCode.Name = "lblCode";
			this.lblCode.Size = new System.Drawing.Size(85, 32);
			this.lblCode.TabIndex = 4;
			this.lblCode.Text = "Штрих -  код:\r\n(только PS/2)";
			this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// BarcodeFormDict
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(479, 125);
			this.Controls.Add(this.teBarcode);
			this.Controls.Add(this.lblCode);
			this.Name = "BarcodeFormDict";
			this.Text = "Штрих-код";
			this.Controls.SetChildIndex(this.lblGoods, 0);
			this.Controls.SetChildIndex(this.lblCode, 0);
			this.Controls.SetChildIndex(this.seGoods, 0);
			this.Controls.SetChildIndex(this.panelButtons, 0);
			this.Controls.SetChildIndex(this.teBarcode, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

        }

#endregion
    }

}
