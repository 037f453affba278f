using System.ComponentModel;
using System.Windows.Forms;

namespace ralraRex.Controls.NewControls.MFS
{
    partial class MultiFilterString
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        //Обязательный метод для поддержки конструктора - не изменяйте
        //содержимое данного метода при помощи редактора кода.
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splcMain = new System.Windows.Forms.SplitContainer();
            this.teValue = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
            this.pnlType = new System.Windows.Forms.Panel();
            this.cbeType = new ralraRex.Controls.NewControls.ralraRexComboBoxEdit(this.components);
            this.pnlAuto = new System.Windows.Forms.Panel();
            this.chkAuto = new System.Windows.Forms.CheckBox();
            this.errProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.splcMain.Panel1.SuspendLayout();
            this.splcMain.Panel2.SuspendLayout();
            this.splcMain.SuspendLayout();
            this.pnlType.SuspendLayout();
            this.pnlAuto.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // splcMain
            // 
            this.splcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splcMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splcMain.Location = new System.Drawing.Point(0, 0);
            this.splcMain.Name = "splcMain";
            // 
            // splcMain.Panel1
            // 
            this.splcMain.Panel1.Controls.Add(this.teValue);
            // 
            // splcMain.Panel2
            // 
            this.splcMain.Panel2.Controls.Add(this.pnlType);
            this.splcMain.Panel2.Controls.Add(this.pnlAuto);
            this.splcMain.Size = new System.Drawing.Size(310, 21);
            this.splcMain.SplitterDistance = 122;
            this.splcMain.TabIndex = 0;
            this.splcMain.TabStop = false;
            // 
            // teValue
            // 
            this.teValue.BackColor = System.Drawing.SystemColors.Window;
            this.teValue.DataMember = null;
            this.teValue.Dock = System.Windows.Forms.DockStyle.Top;
            this.teValue.EnterMoveNextControl = true;
            this.errProvider.SetIconAlignment(this.teValue, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.teValue.Location = new System.Drawing.Point(0, 0);
            this.teValue.Name = "teValue";
            this.teValue.NumericOnly = false;
            this.teValue.Size = new System.Drawing.Size(122, 20);
            this.teValue.TabIndex = 0;
            this.teValue.Value = "";
            this.teValue.TextChanged += new System.EventHandler(this.teValue_TextChanged);
            this.teValue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.teValue_KeyDown);
            // 
            // pnlType
            // 
            this.pnlType.Controls.Add(this.cbeType);
            this.pnlType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlType.Location = new System.Drawing.Point(0, 0);
            this.pnlType.Name = "pnlType";
            this.pnlType.Size = new System.Drawing.Size(130, 21);
            this.pnlType.TabIndex = 0;
            // 
            // cbeType
            // 
            this.cbeType.DataMember = null;
            this.cbeType.DataMemberId = null;
            this.cbeType.DisplayMember = "Name";
            this.cbeType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbeType.FormattingEnabled = true;
            this.cbeType.Location = new System.Drawing.Point(0, 0);
            this.cbeType.Name = "cbeType";
            this.cbeType.Size = new System.Drawing.Size(130, 21);
            this.cbeType.TabIndex = 0;
            this.cbeType.ValueMember = "Code";
            this.cbeType.ValueRequired = false;
            this.cbeType.SelectedIndexChanged += new System.EventHandler(this.cbeType_SelectedIndexChanged);
            this.cbeType.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbeType_KeyDown);
            // 
            // pnlAuto
            // 
            this.pnlAuto.Controls.Add(this.chkAuto);
            this.pnlAuto.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlAuto.Location = new System.Drawing.Point(130, 0);
            this.pnlAuto.Name = "pnlAuto";
            this.pnlAuto.Size = new System.Drawing.Size(54, 21);
            this.pnlAuto.TabIndex = 1;
            // 
            // chkAuto
            // 
            this.chkAuto.AutoSize = true;
            this.chkAuto.Dock = System.Windows.Forms.DockStyle.Right;
            this.errProvider.SetIconAlignment(this.chkAuto, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.chkAuto.Location = new System.Drawing.Point(4, 0);
            this.chkAuto.Name = "chkAuto";
            this.chkAuto.Size = new System.Drawing.Size(50, 21);
            this.chkAuto.TabIndex = 0;
            this.chkAuto.Text = "Авто";
            this.chkAuto.UseVisualStyleBackColor = true;
            this.chkAuto.CheckedChanged += new System.EventHandler(this.chkAuto_CheckedChanged);
            this.chkAuto.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chkAuto_KeyDown);
            // 
            // errProvider
            // 
            this.errProvider.ContainerControl = this;
            // 
            // MultiFilterString
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splcMain);
            this.errProvider.SetIconAlignment(this, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.MaximumSize = new System.Drawing.Size(5000, 21);
            this.MinimumSize = new System.Drawing.Size(310, 21);
            this.Name = "MultiFilterString";
            this.Size = new System.Drawing.Size(310, 21);
            this.splcMain.Panel1.ResumeLayout(false);
            this.splcMain.Panel1.PerformLayout();
            this.splcMain.Panel2.ResumeLayout(false);
            this.splcMain.ResumeLayout(false);
            this.pnlType.ResumeLayout(false);
            this.pnlAuto.ResumeLayout(false);
            this.pnlAuto.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splcMain;
        private ralraRexTextEdit teValue;
        private Panel pnlType;
        private Panel pnlAuto;
        private ralraRexComboBoxEdit cbeType;
        private CheckBox chkAuto;
        private ErrorProvider errProvider;
        private ToolTip toolTip;
    }
}
