/*
 * Modal editor for one SUBCONTO record with a name and a description. The caller must call
 * InitForm before showing the form; InitForm loads or creates the record according to the edit
 * mode and copies its fields into the text boxes. On OK the name is checked, the trimmed texts are
 * written back into the same object, the object is saved through the server object, and the dialog
 * closes with OK. If anything in that sequence throws, a message box shows the error and the form
 * stays open. Cancel closes the form with Cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;

using System.Windows.Forms;

using ralraRex.MetaData.Core;
using ralraRex.Controls;

using ralraRex.Controls.Windows;
using ralraRex.Controls.NewControls;

using ralraRex.Export1c.BusinessObjects;

namespace ralraRex.Export1c.Client
{
	/// <summary>
	/// Summary description for SubcontoForm.
	/// </summary>
	public class SubcontoForm : ralraRex.Controls.Windows.WindowBase
	{
		/// <summary>
		/// Record being edited; null until InitForm runs, and every method that reads or writes
		/// fields assumes it is set.
		/// </summary>
		private SUBCONTO subconto = null;
		
		private ralraRex.Controls.NewControls.ralraRexButton buttonOk;
		private ralraRex.Controls.NewControls.ralraRexButton buttonCancel;
		private System.Windows.Forms.GroupBox groupBox;
		private System.Windows.Forms.Label labelDescription;
		private System.Windows.Forms.Label labelName;
		private ralraRex.Controls.NewControls.ralraRexButtonEdit textDescription;
		private ralraRex.Controls.NewControls.ralraRexButtonEdit textName;
		
		private ralraRex.Export1c.Server.SUBCONTO_BL subconto_bl = new ralraRex.Export1c.Server.SUBCONTO_BL();
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public SubcontoForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.Shown+=new EventHandler(SubcontoForm_Shown);
			this.buttonOk.Click+=new EventHandler(ButtonOk_Click);
			this.buttonCancel.Click+=new EventHandler(ButtonCancel_Click);
		}

		public void InitForm(long itemId, EEditMode editMode)
		{
			// Edit loads by id; copy loads by id and assigns a new ID_SUBCONTO_GLOBAL so the saved
			// copy gets its own global id; any other mode, add included, builds a new SUBCONTO
			// without using itemId.
			switch (editMode)
			{
				case EEditMode.emEdit:
					this.subconto = subconto_bl.Load(itemId);
					break;
				case EEditMode.emCopy:
					this.subconto = subconto_bl.Load(itemId);
					if (this.subconto != null)
					{
						this.subconto.ID_SUBCONTO_GLOBAL = Guid.NewGuid();
					}
					break;
				default:
					this.subconto = new SUBCONTO();
					break;
			}

			// A failed load throws here, so the caller gets an exception before the dialog is ever
			// shown.
			if (this.subconto == null)
			{
				throw new Exception(string.Format("Не найден объект {0} для редактирования", itemId));
			}
			
			Object2Control();
			
		}

		private void SubcontoForm_Shown(object sender, EventArgs e)
		{
			textName.Focus();
		}

		private void Object2Control()
		{
			textName.Text = this.subconto.NAME;
			textDescription.Text = this.subconto.DESCRIPTION;
		}

		private void Control2Object()
		{
			// Values are trimmed on save, so "  Cash " is stored as "Cash".
			subconto.NAME = textName.Text.Trim();
			subconto.DESCRIPTION = textDescription.Text.Trim();
		}

		private bool ValidControl()
		{
			// A name made only of spaces also fails, because it trims to an empty string.
			if (textName.Text == null || textName.Text.Trim() == "") 
			{
				Raiserror("Не заполнено поле \"Наименование\" !");
				textName.Focus();
				return false;
			}
			return true;
		}

		private void ButtonOk_Click(object sender, EventArgs e)
		{
			try
			{
				if (ValidControl())
				{
					Control2Object();
					subconto_bl.Save(this.subconto);
					this.DialogResult = DialogResult.OK;
					this.Close();
				}

			}
			catch ( Exception ex )
			{
				// DialogResult is left unset here, so a failed validation or save keeps the dialog
				// open for correction.
				Raiserror(ex.Message);
			}
		}

		private void ButtonCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void Raiserror(string message)
		{
			MessageBox.Show(message, 
				"Ошибка" , 
				MessageBoxButtons.OK, 
				MessageBoxIcon.Error);
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.buttonOk = new ralraRex.Controls.NewControls.ralraRexButton(components);
			this.buttonCancel = new ralraRex.Controls.NewControls.ralraRexButton(components);
			this.groupBox = new System.Windows.Forms.GroupBox();
			this.labelDescription = new System.Windows.Forms.Label();
			this.labelName = new System.Windows.Forms.Label();
			this.textDescription = new ralraRex.Controls.NewControls.ralraRexButtonEdit(components);
			this.textName = new ralraRex.Controls.NewControls.ralraRexButtonEdit(components);
			this.groupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonOk
			// 
			this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOk.Location = new System.Drawing.Point(326, 115);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(75, 23);
			this.buttonOk.TabIndex = 21;
			this.buttonOk.Text = "Ok";
			this.buttonOk.UseCompatibleTextRendering = true;
			this.buttonOk.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.Location = new System.Drawing.Point(407, 115);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 22;
			this.buttonCancel.Text = "Отмена";
			this.buttonCancel.UseCompatibleTextRendering = true;
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// groupBox
			// 
			this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
																		  | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox.Controls.Add(this.labelDescription);
			this.groupBox.Controls.Add(this.labelName);
			this.groupBox.Controls.Add(this.textDescription);
			this.groupBox.Controls.Add(this.textName);
			this.groupBox.Location = new System.Drawing.Point(12, 12);
			this.groupBox.Name = "groupBox";
			this.groupBox.Size = new System.Drawing.Size(470, 90);
			this.groupBox.TabIndex = 23;
			this.groupBox.TabStop = false;
			// 
			// labelDescription
			// 
			this.labelDescription.AutoSize = true;
			this.labelDescription.Location = new System.Drawing.Point(6, 56);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(66, 13);
			this.labelDescription.TabIndex = 21;
			this.labelDescription.Text = "Описание : ";
			// 
			// labelName
			// 
			this.labelName.AutoSize = true;
			this.labelName.Location = new System.Drawing.Point(6, 21);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(92, 13);
			this.labelName.TabIndex = 20;
			this.labelName.Text = "Наименование : ";
			// 
			// textDescription
			// 
			this.textDescription.BackColor = System.Drawing.SystemColors.Window;
			this.textDescription.Button.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.textDescription.Button.Dock = System.Windows.Forms.DockStyle.Right;
			this.textDescription.Button.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.textDescription.Button.Location = new System.Drawing.Point(79, 0);
			this.textDescription.Button.Name = "internalBtn";
			this.textDescription.Button.Size = new System.Drawing.Size(17, 16);
			this.textDescription.Button.TabIndex = 0;
			this.textDescription.Button.TabStop = false;
			this.textDescription.Button.Text = "...";
			this.textDescription.Button.UseCompatibleTextRendering = true;
			this.textDescription.Button.Visible = false;
			this.textDescription.ButtonShortcut = System.Windows.Forms.Keys.Space;
			this.textDescription.DataMember = null;
			this.textDescription.EnterMoveNextControl = true;
			this.textDescription.LastSearchString = "";
			this.textDescription.Location = new System.Drawing.Point(104, 54);
			this.textDescription.Name = "textDescription";
			this.textDescription.NumericOnly = false;
			this.textDescription.SetFromTemplate = false;
			this.textDescription.Size = new System.Drawing.Size(348, 20);
			this.textDescription.TabIndex = 19;
			this.textDescription.Value = "";
			// 
			// textName
			// 
			this.textName.BackColor = System.Drawing.SystemColors.Window;
			this.textName.Button.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.textName.Button.Dock = System.Windows.Forms.DockStyle.Right;
			this.textName.Button.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.textName.Button.Location = new System.Drawing.Point(79, 0);
			this.textName.Button.Name = "internalBtn";
			this.textName.Button.Size = new System.Drawing.Size(17, 16);
			this.textName.Button.TabIndex = 0;
			this.textName.Button.TabStop = false;
			this.textName.Button.Text = "...";
			this.textName.Button.UseCompatibleTextRendering = true;
			this.textName.Button.Visible = false;
			this.textName.ButtonShortcut = System.Windows.Forms.Keys.Space;
			this.textName.DataMember = null;
			this.textName.EnterMoveNextControl = true;
			this.textName.LastSearchString = "";
			this.textName.Location = new System.Drawing.Point(104, 19);
			this.textName.Name = "textName";
			this.textName.NumericOnly = false;
			this.textName.SetFromTemplate = false;
			this.textName.Size = new System.Drawing.Size(348, 20);
			this.textName.TabIndex = 17;
			this.textName.Value = "";
			// 
			// SubcontoForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(494, 150);
			this.Controls.Add(this.groupBox);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SubcontoForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Субконто";
			this.groupBox.ResumeLayout(false);
			this.groupBox.PerformLayout();
			this.ResumeLayout(false);

		}
		
	}
}
