/*
 * Modal editor for one ACCOUNT record. InitForm must be called after construction and before
 * showing; it loads, copies or creates the account and fills the name, description and subconto
 * boxes. The subconto is held as its NAME text: it is picked through the read-only field's button
 * and turned back into an id by name on save. OK validates that the name is filled, copies the
 * controls into the object, saves it through ACCOUNT_BL and closes with DialogResult.OK. An error
 * shows a message box and keeps the form open.
 */
using System;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using Ea = ralraRex.Export1c.BusinessObjects;

namespace ralraRex.Export1c.Client
{
    /// <summary>
    /// AccountForm is the editor for data class ACCOUNT
    /// </summary>
    public class AccountForm : ralraRex.Controls.Windows.WindowBase
    {
        private System.ComponentModel.IContainer components;
        private ralraRex.Controls.NewControls.ralraRexButton buttonOk;
        private ralraRex.Controls.NewControls.ralraRexButton buttonCancel;
        private System.Windows.Forms.GroupBox groupBox;
        private System.Windows.Forms.Label labelSubconto;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.Label labelName;
        private ralraRex.Controls.NewControls.ralraRexButtonEdit textName;
        private ralraRex.Controls.NewControls.ralraRexButtonEdit textSubconto;
        private ralraRex.Controls.NewControls.ralraRexButtonEdit textDescription;

        /// <summary>
        /// Assigned only in InitForm; the handlers assume it is set.
        /// </summary>
        private Ea.ACCOUNT account;
        /// <summary>
        /// One instance serves both loading in InitForm and saving in ButtonOk_Click.
        /// </summary>
        private Server.ACCOUNT_BL account_bl = new Server.ACCOUNT_BL();

        /// <summary>
        /// Constructor default
        /// </summary>
        public AccountForm()
        {
            InitializeComponent();
            this.Shown += new System.EventHandler(this.AccountForm_Shown);
            //
            buttonOk.Click += new System.EventHandler(ButtonOk_Click);
            buttonCancel.Click += new System.EventHandler(ButtonCancel_Click);
            this.textSubconto.ButtonClick += new EventHandler(TextSubconto_ButtonClick);
        }

        public void InitForm(Int64 itemId, EEditMode editMode)
        {
            // Add and any other mode fall to the default branch and create a blank account.
            switch (editMode)
            {
                case EEditMode.Edit:
                    account = account_bl.Load(itemId);
                    break;
                case EEditMode.Copy:
                    account = account_bl.Load(itemId);
                    // The copy keeps every loaded value except the global GUID, which is replaced
                    // with a fresh one.
                    account.ID_ACCOUNT_GLOBAL = Guid.NewGuid();
                    break;
                default:
                    account = new Ea.ACCOUNT();
                    break;
            }
            // Guards edit and copy when Load returns null for the given id.
            if (account == null)
                throw new Exception(string.Format("Не найден объект {0} для редактирования", itemId));
            Object2Control();
        }

        private void AccountForm_Shown(object sender, EventArgs e)
        {
            // Focus is set on Shown, once the form is visible.
            textName.Focus();
        }

        // для выпадающего списка
        private void TextSubconto_ButtonClick(object sender, System.EventArgs e)
        {
            using (PluginFormView form = AppManager.GetPluginView("SUBCONTO"))
            {
                // If no view is returned, the field is left unchanged.
                if (form == null)
                    return;
                form.Grid(0).SetParameterValue("@WHERE", "");
                form.SelectMode = ESelectMode.SingleSelect;    // single selection mode
                form.StartPosition = FormStartPosition.CenterScreen;
                form.ShowDialog();
                // Only a confirmed selection overwrites the text; the row's NAME is stored, not
                // its id.
                if (form.SelectResult == true)
                {
                    textSubconto.Text = Utils.GetString(form.Grid(0).SelectedRow()["NAME"]);
                }
            }
        }
        /// <summary>
        /// Object2Control data transfer from Object to input controls
        /// </summary>
        private void Object2Control()
        {
            // textSubconto
            if (account.ID_SUBCONTO>0)
            {
                // Only a positive id is looked up; otherwise the field keeps its empty designer
                // value.
                Server.SUBCONTO_BL subconto_bl=new Server.SUBCONTO_BL();
                textSubconto.Text = subconto_bl.Load(account.ID_SUBCONTO).NAME;
            }
            textName.Text = account.NAME;
            textDescription.Text = account.DESCRIPTION;
            
        }

        /// <summary>
        /// Control2Object transfer from control to data object
        /// </summary>
        private void Control2Object()
        {
            // textSubconto
            if (textSubconto.Text != null && textSubconto.Text.Trim() != "")
            {
                Server.SUBCONTO_BL subconto_bl = new Server.SUBCONTO_BL();
                // A blank field leaves the current ID_SUBCONTO untouched.
                account.ID_SUBCONTO = subconto_bl.GetIdByName(textSubconto.Text.Trim());
            }
            account.NAME = textName.Text;
            account.DESCRIPTION = textDescription.Text;
        }

        /// <summary>
        /// Validate the input form
        /// </summary>
        private bool ValidControl()
        {
            // textName
            if (textName.Text == null || textName.Text.Trim() == "")
            {
                // Only the name is required; description and subconto may be empty.
                Raiserror("Не заполнено поле \"Наименование\" !");
                return false;
            }

             return true;
        }

        private void ButtonOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Validation, copying, saving and closing happen in that order; if Save throws,
                // DialogResult stays unset and the form remains open with the message.
                if (ValidControl())
                {
                    // save to server
                    Control2Object();
                    account_bl.Save(account);
                    // close modal form, set ok result
                    this.DialogResult = DialogResult.OK;
                    Close();
                }
            }
            catch (Exception ex)
            {
                Raiserror(ex.Message);
            }
        }

        /// <summary>
        /// Control2Object is not called, so edits in the boxes never reach the account object.
        /// </summary>
        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            // close modal form, set cancel result
            this.DialogResult = DialogResult.Cancel;
            Close();
        }
        /// <summary>
        /// Обработчик ошибок
        /// </summary>
        /// <param name="message">message</param>
        private void Raiserror(string message)
        {
            MessageBox.Show(message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonOk = new ralraRex.Controls.NewControls.ralraRexButton(this.components);
            this.buttonCancel = new ralraRex.Controls.NewControls.ralraRexButton(this.components);
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.textDescription = new ralraRex.Controls.NewControls.ralraRexButtonEdit(this.components);
            this.labelSubconto = new System.Windows.Forms.Label();
            this.labelDescription = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.textName = new ralraRex.Controls.NewControls.ralraRexButtonEdit(this.components);
            this.textSubconto = new ralraRex.Controls.NewControls.ralraRexButtonEdit(this.components);
            this.groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(324, 152);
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
            this.buttonCancel.Location = new System.Drawing.Point(405, 152);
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
            this.groupBox.Controls.Add(this.textDescription);
            this.groupBox.Controls.Add(this.labelSubconto);
            this.groupBox.Controls.Add(this.labelDescription);
            this.groupBox.Controls.Add(this.labelName);
            this.groupBox.Controls.Add(this.textName);
            this.groupBox.Controls.Add(this.textSubconto);
            this.groupBox.Location = new System.Drawing.Point(12, 12);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(468, 127);
            this.groupBox.TabIndex = 23;
            this.groupBox.TabStop = false;
            // 
            // textDescription
            // 
            this.textDescription.BackColor = System.Drawing.SystemColors.Window;
            // 
            // textDescription.Button
            // 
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
            this.textDescription.Location = new System.Drawing.Point(104, 53);
            this.textDescription.Name = "textDescription";
            this.textDescription.NumericOnly = false;
            this.textDescription.SetFromTemplate = false;
            this.textDescription.Size = new System.Drawing.Size(349, 20);
            this.textDescription.TabIndex = 23;
            this.textDescription.Value = "";
            // 
            // labelSubconto
            // 
            this.labelSubconto.AutoSize = true;
            this.labelSubconto.Location = new System.Drawing.Point(6, 91);
            this.labelSubconto.Name = "labelSubconto";
            this.labelSubconto.Size = new System.Drawing.Size(63, 13);
            this.labelSubconto.TabIndex = 22;
            this.labelSubconto.Text = "Субконто : ";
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
            this.labelName.Location = new System.Drawing.Point(6, 22);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(92, 13);
            this.labelName.TabIndex = 20;
            this.labelName.Text = "Наименование : ";
            // 
            // textName
            // 
            this.textName.BackColor = System.Drawing.SystemColors.Window;
            // 
            // textName.Button
            // 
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
            this.textName.Location = new System.Drawing.Point(104, 21);
            this.textName.Name = "textName";
            this.textName.NumericOnly = false;
            this.textName.SetFromTemplate = false;
            this.textName.Size = new System.Drawing.Size(349, 20);
            this.textName.TabIndex = 19;
            this.textName.Value = "";
            // 
            // textSubconto
            // 
            this.textSubconto.BackColor = System.Drawing.SystemColors.Window;
            // 
            // textSubconto.Button
            // 
            this.textSubconto.Button.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.textSubconto.Button.Dock = System.Windows.Forms.DockStyle.Right;
            this.textSubconto.Button.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.textSubconto.Button.Location = new System.Drawing.Point(328, 0);
            this.textSubconto.Button.Name = "internalBtn";
            this.textSubconto.Button.Size = new System.Drawing.Size(17, 16);
            this.textSubconto.Button.TabIndex = 0;
            this.textSubconto.Button.TabStop = false;
            this.textSubconto.Button.Text = "...";
            this.textSubconto.Button.UseCompatibleTextRendering = true;
            this.textSubconto.ButtonShortcut = System.Windows.Forms.Keys.Space;
            this.textSubconto.DataMember = null;
            this.textSubconto.EnterMoveNextControl = true;
            this.textSubconto.LastSearchString = "";
            this.textSubconto.Location = new System.Drawing.Point(104, 91);
            this.textSubconto.Name = "textSubconto";
            this.textSubconto.NumericOnly = false;
            this.textSubconto.ReadOnly = true;
            this.textSubconto.SetFromTemplate = false;
            this.textSubconto.Size = new System.Drawing.Size(349, 20);
            this.textSubconto.TabIndex = 17;
            this.textSubconto.Value = "";
            // 
            // AccountForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 187);
            this.Controls.Add(this.groupBox);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AccountForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Счет";
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
