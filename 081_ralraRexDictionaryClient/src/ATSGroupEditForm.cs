/*
 * Modal dialog for editing a group's code and name: callers read and write the two text boxes
 * through GroupCode and GroupName, and carry a parent id in IdParentGroup. Pressing OK raises
 * OKClick with a CancelEventArgs, and the dialog closes with DialogResult.OK only if no handler
 * set Cancel or threw.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using ralraRex.MetaData.Core;
using ralraRex.Controls.NewControls;

namespace ralraRex.Dictionary.Client
{
    public class ATSGroupEditForm : Form
    {
        private IContainer components;
        private ralraRexLabel lblCode;
        private ralraRexTextEdit txtCode;
        private ralraRexLabel lblName;
        private ralraRexTextEdit txtName;
        private ralraRexButton btnOk;
        private ralraRexButton btnCancel;

        public ATSGroupEditForm()
        {
            InitializeComponent();
        }

        public String GroupCode
        {
            get
            {
                return this.txtCode.Text;
            }
            set
            {
                this.txtCode.Text = value;
            }
        }

        public String GroupName
        {
            get
            {
                return this.txtName.Text;
            }
            set
            {
                this.txtName.Text = value;
            }
        }

        private Int64 _idParentGroup;
        /// <summary>
        /// The form only stores this value and never uses it itself, so callers set it before
        /// showing the dialog and read it back afterwards.
        /// </summary>
        public Int64 IdParentGroup
        {
            get
            {
                return _idParentGroup;
            }
            set
            {
                _idParentGroup = value;
            }
        }

        #region OK

        /// <summary>
        /// Handlers validate or save, and set Cancel to keep the dialog open.
        /// </summary>
        public event EventHandler<CancelEventArgs> OKClick;

        /// <summary>
        /// With no subscribers the dialog simply closes as OK.
        /// </summary>
        private void OnOK(Object sender, EventArgs e)
        {
            CancelEventArgs args = new CancelEventArgs();
            if (this.OKClick != null)
            {
                try
                {
                    this.OKClick(this, args);
                }
                catch (Exception ex)
                {
                    // A handler exception is logged and treated as a cancel, so the dialog stays
                    // open with focus back on the code box.
                    Logger.Exception(ex);
                    args.Cancel = true;
                    this.txtCode.Focus();
                }
            }

            if (!args.Cancel)
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Enter fires btnOk through AcceptButton. Escape fires btnCancel, whose DialogResult
        /// closes the dialog without raising OKClick. The code is capped at 10 characters and the
        /// name at 500.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.lblCode = new ralraRexLabel(this.components);
            this.txtCode = new ralraRexTextEdit(this.components);
            this.lblName = new ralraRexLabel(this.components);
            this.txtName = new ralraRexTextEdit(this.components);
            this.btnOk = new ralraRexButton(this.components);
            this.btnCancel = new ralraRexButton(this.components);
            this.SuspendLayout();
            // 
            // lblCode
            // 
            this.lblCode.AutoSize = true;
            this.lblCode.Location = new System.Drawing.Point(12, 10);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(29, 13);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "Код:";
            this.lblCode.UseWaitCursor = true;
            // 
            // txtCode
            // 
            this.txtCode.BackColor = System.Drawing.SystemColors.Window;
            this.txtCode.DataMember = null;
            this.txtCode.EnterMoveNextControl = false;
            this.txtCode.Location = new System.Drawing.Point(103, 6);
            this.txtCode.MaxLength = 10;
            this.txtCode.Name = "txtCode";
            this.txtCode.NumericOnly = false;
            this.txtCode.Size = new System.Drawing.Size(287, 20);
            this.txtCode.TabIndex = 1;
            this.txtCode.UseWaitCursor = true;
            this.txtCode.Value = "";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(12, 36);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(86, 13);
            this.lblName.TabIndex = 2;
            this.lblName.Text = "Наименование:";
            this.lblName.UseWaitCursor = true;
            // 
            // txtName
            // 
            this.txtName.BackColor = System.Drawing.SystemColors.Window;
            this.txtName.DataMember = null;
            this.txtName.EnterMoveNextControl = false;
            this.txtName.Location = new System.Drawing.Point(103, 32);
            this.txtName.MaxLength = 500;
            this.txtName.Name = "txtName";
            this.txtName.NumericOnly = false;
            this.txtName.Size = new System.Drawing.Size(287, 20);
            this.txtName.TabIndex = 3;
            this.txtName.UseWaitCursor = true;
            this.txtName.Value = "";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(234, 58);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "ОК";
            this.btnOk.UseCompatibleTextRendering = true;
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.UseWaitCursor = true;
            this.btnOk.Click += new EventHandler(this.OnOK);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(315, 58);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.UseCompatibleTextRendering = true;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.UseWaitCursor = true;
            // 
            // ATSGroupEditForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(404, 86);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.txtCode);
            this.Controls.Add(this.lblCode);
            this.Controls.Add(this.lblName);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ATSGroupEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Группа классификатора АТХ";
            this.UseWaitCursor = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
