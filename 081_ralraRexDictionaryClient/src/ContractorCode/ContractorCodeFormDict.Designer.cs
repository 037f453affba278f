namespace ralraRex.Dictionary.Client.ContractorCode
{
    partial class ContractorCodeFormDict
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.seContractorOut = new ralraRex.Controls.NewControls.ralraRexSelectEdit(this.components);
            this.teCodeType = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
            this.ralraRexLabel1 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            this.teCode = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
            this.lblCode = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            this.lblContractorOut = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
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
            this.panelButtons.Location = new System.Drawing.Point(0, 122);
            this.panelButtons.Size = new System.Drawing.Size(547, 36);
            this.panelButtons.TabIndex = 8;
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
            this.seContractorOut.ValueId = ((long)(0));
            this.seContractorOut.ValueRequired = true;
            this.seContractorOut.SelectButtonClick += new System.EventHandler(this.seContractorOut_SelectButtonClick);
            this.seContractorOut.CloseButtonClick += new System.EventHandler(this.seContractorOut_CloseButtonClick);
            // 
            // teCodeType
            // 
            this.teCodeType.BackColor = System.Drawing.SystemColors.Window;
            this.teCodeType.DataMember = null;
            this.teCodeType.EnterMoveNextControl = true;
            this.teCodeType.Location = new System.Drawing.Point(97, 84);
            this.teCodeType.Name = "teCodeType";
            this.teCodeType.NumericOnly = false;
            this.teCodeType.Size = new System.Drawing.Size(436, 20);
            this.teCodeType.TabIndex = 7;
            this.toolTipMain.SetToolTip(this.teCodeType, "Тип кода");
            this.teCodeType.Value = "";
            this.teCodeType.Visible = false;
            this.teCodeType.TextChanged += new System.EventHandler(this.teCodeType_TextChanged);
            // 
            // ralraRexLabel1
            // 
            this.ralraRexLabel1.AutoSize = true;
            this.ralraRexLabel1.Location = new System.Drawing.Point(12, 87);
            this.ralraRexLabel1.Name = "ralraRexLabel1";
            this.ralraRexLabel1.Size = new System.Drawing.Size(56, 13);
            this.ralraRexLabel1.TabIndex = 6;
            this.ralraRexLabel1.Text = "Тип кода:";
            this.ralraRexLabel1.Visible = false;
            // 
            // teCode
            // 
            this.teCode.BackColor = System.Drawing.SystemColors.Window;
            this.teCode.DataMember = null;
            this.teCode.EnterMoveNextControl = true;
            this.teCode.Location = new System.Drawing.Point(97, 58);
            this.teCode.MaxLength = 25;
            this.teCode.Name = "teCode";
            this.teCode.NumericOnly = false;
            this.teCode.Size = new System.Drawing.Size(436, 20);
            this.teCode.TabIndex = 5;
            this.toolTipMain.SetToolTip(this.teCode, "Код (обязательно для заполнения)");
            this.teCode.Value = "";
            this.teCode.ValueRequired = true;
            this.teCode.TextChanged += new System.EventHandler(this.teCode_TextChanged);
            // 
            // lblCode
            // 
            this.lblCode.AutoSize = true;
            this.lblCode.Location = new System.Drawing.Point(12, 61);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(29, 13);
            this.lblCode.TabIndex = 4;
            this.lblCode.Text = "Код:";
            // 
            // lblContractorOut
            // 
            this.lblContractorOut.Location = new System.Drawing.Point(12, 28);
            this.lblContractorOut.Name = "lblContractorOut";
            this.lblContractorOut.Size = new System.Drawing.Size(77, 30);
            this.lblContractorOut.TabIndex = 2;
            this.lblContractorOut.Text = "Контрагент (вн. система):";
            // 
            // ContractorCodeFormDict
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(547, 158);
            this.Controls.Add(this.seContractorOut);
            this.Controls.Add(this.teCodeType);
            this.Controls.Add(this.teCode);
            this.Controls.Add(this.ralraRexLabel1);
            this.Controls.Add(this.lblCode);
            this.Controls.Add(this.lblContractorOut);
            this.Name = "ContractorCodeFormDict";
            this.Text = "Код контрагента";
            this.Controls.SetChildIndex(this.lblContractor, 0);
            this.Controls.SetChildIndex(this.lblContractorOut, 0);
            this.Controls.SetChildIndex(this.lblCode, 0);
            this.Controls.SetChildIndex(this.ralraRexLabel1, 0);
            this.Controls.SetChildIndex(this.seContractor, 0);
            this.Controls.SetChildIndex(this.panelButtons, 0);
            this.Controls.SetChildIndex(this.teCode, 0);
            this.Controls.SetChildIndex(this.teCodeType, 0);
            this.Controls.SetChildIndex(this.seContractorOut, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private ralraRex.Controls.NewControls.ralraRexSelectEdit seContractorOut;
        private ralraRex.Controls.NewControls.ralraRexTextEdit teCodeType;
        private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel1;
        private ralraRex.Controls.NewControls.ralraRexTextEdit teCode;
        private ralraRex.Controls.NewControls.ralraRexLabel lblCode;
        private ralraRex.Controls.NewControls.ralraRexLabel lblContractorOut;

    }
}
