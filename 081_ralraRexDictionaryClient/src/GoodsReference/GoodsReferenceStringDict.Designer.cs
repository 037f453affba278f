using System.Windows.Forms;
using ralraRex.Common.Enumeration;
using ralraRex.Controls.NewControls;

namespace ralraRex.Dictionary.Client.GoodsReference
{
    partial class GoodsReferenceStringDict
    {
        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Код, автоматически созданный конструктором компонентов

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.seContractor = new ralraRex.Controls.NewControls.ralraRexSelectEdit(this.components);
            this.lblInformation = new ralraRexLabel(this.components);
            this.lblContractor = new ralraRexLabel(this.components);
            this.teInformation = new ralraRexTextEdit(this.components);
            this.lblDescriptionName = new ralraRexLabel(this.components);
            this.teDescription = new ralraRexTextEdit(this.components);
            this.chkSynch = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            this.seGoods.Size = new System.Drawing.Size(436, 20);
            this.toolTipMain.SetToolTip(this.seGoods, "Номенклатура (обязательно для заполнения)");
            // 
            // panelButtons
            // 
            this.panelButtons.Location = new System.Drawing.Point(0, 283);
            this.panelButtons.Size = new System.Drawing.Size(552, 36);
            this.panelButtons.TabIndex = 8;
            // 
            // seContractor
            // 
            this.seContractor.BackColor = System.Drawing.SystemColors.Window;
            this.seContractor.CloseButtonShortcut = System.Windows.Forms.Keys.Delete;
            this.seContractor.DataMember = "CONTRACTOR_NAME";
            this.seContractor.DataMemberId = "ID_CONTRACTOR";
            this.seContractor.EnterMoveNextControl = true;
            this.seContractor.Location = new System.Drawing.Point(102, 32);
            this.seContractor.Name = "seContractor";
            this.seContractor.NumericOnly = false;
            this.seContractor.ReadOnly = true;
            this.seContractor.SelectButtonShortcut = System.Windows.Forms.Keys.Space;
            this.seContractor.Size = new System.Drawing.Size(436, 20);
            this.seContractor.TabIndex = 3;
            this.toolTipMain.SetToolTip(this.seContractor, "Поставщик (обязательно для заполнения)");
            this.seContractor.Value = "";
            this.seContractor.ValueId = ((long)(0));
            this.seContractor.ValueRequired = true;
            this.seContractor.SelectButtonClick += new System.EventHandler(this.seContractor_SelectButtonClick);
            this.seContractor.CloseButtonClick += new System.EventHandler(this.seContractor_CloseButtonClick);
            // 
            // lblInformation
            // 
            this.lblInformation.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblInformation.AutoSize = true;
            this.lblInformation.Location = new System.Drawing.Point(12, 88);
            this.lblInformation.Name = "lblInformation";
            this.lblInformation.Size = new System.Drawing.Size(76, 13);
            this.lblInformation.TabIndex = 6;
            this.lblInformation.Text = "Информация:";
            // 
            // lblContractor
            // 
            this.lblContractor.AutoSize = true;
            this.lblContractor.Location = new System.Drawing.Point(12, 35);
            this.lblContractor.Name = "lblContractor";
            this.lblContractor.Size = new System.Drawing.Size(68, 13);
            this.lblContractor.TabIndex = 2;
            this.lblContractor.Text = "Контрагент:";
            // 
            // teInformation
            // 
            this.teInformation.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.teInformation.BackColor = System.Drawing.SystemColors.Window;
            this.teInformation.DataMember = "CODE";
            this.teInformation.EnterMoveNextControl = true;
            this.teInformation.Location = new System.Drawing.Point(102, 85);
            this.teInformation.Multiline = true;
            this.teInformation.Name = "teInformation";
            this.teInformation.NumericOnly = false;
            this.teInformation.Size = new System.Drawing.Size(436, 158);
            this.teInformation.TabIndex = 7;
            this.toolTipMain.SetToolTip(this.teInformation, "Дополнительная информация по товару (обязательно для заполнения)");
            this.teInformation.Value = "";
            this.teInformation.ValueRequired = true;
            this.teInformation.TextChanged += new System.EventHandler(this.teCode_TextChanged);
            // 
            // lblDescriptionName
            // 
            this.lblDescriptionName.AutoSize = true;
            this.lblDescriptionName.Location = new System.Drawing.Point(12, 61);
            this.lblDescriptionName.Name = "lblDescriptionName";
            this.lblDescriptionName.Size = new System.Drawing.Size(60, 13);
            this.lblDescriptionName.TabIndex = 4;
            this.lblDescriptionName.Text = "Описание:";
            // 
            // teDescription
            // 
            this.teDescription.BackColor = System.Drawing.SystemColors.Window;
            this.teDescription.DataMember = "CODE";
            this.teDescription.EnterMoveNextControl = true;
            this.teDescription.Location = new System.Drawing.Point(102, 58);
            this.teDescription.MaxLength = 128;
            this.teDescription.Name = "teDescription";
            this.teDescription.NumericOnly = false;
            this.teDescription.Size = new System.Drawing.Size(436, 20);
            this.teDescription.TabIndex = 5;
            this.toolTipMain.SetToolTip(this.teDescription, "Описание информации (128 символов) (обязательно для заполнения)");
            this.teDescription.Value = "";
            this.teDescription.ValueRequired = true;
            this.teDescription.TextChanged += new System.EventHandler(this.teDescription_TextChanged);
            // 
            // chkSynch
            // 
            this.chkSynch.Location = new System.Drawing.Point(213, 247);
            this.chkSynch.Name = "chkSynch";
            this.chkSynch.Size = new System.Drawing.Size(111, 36);
            this.chkSynch.TabIndex = 9;
            this.chkSynch.Text = "Синхронизовать";
            this.toolTipMain.SetToolTip(this.chkSynch, "Синхронизировать описание и информацию");
            this.chkSynch.UseVisualStyleBackColor = true;
            this.chkSynch.CheckedChanged += new System.EventHandler(this.chkSynch_CheckedChanged);
            // 
            // GoodsReferenceStringDict
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(552, 319);
            this.Controls.Add(this.lblDescriptionName);
            this.Controls.Add(this.teDescription);
            this.Controls.Add(this.seContractor);
            this.Controls.Add(this.lblInformation);
            this.Controls.Add(this.lblContractor);
            this.Controls.Add(this.teInformation);
            this.Controls.Add(this.chkSynch);
            this.Name = "GoodsReferenceStringDict";
            this.Text = "Доп. инф. по номенклатуре";
            this.Load += new System.EventHandler(this.GoodsReferenceStringDict_Load);
            this.Controls.SetChildIndex(this.chkSynch, 0);
            this.Controls.SetChildIndex(this.lblGoods, 0);
            this.Controls.SetChildIndex(this.seGoods, 0);
            this.Controls.SetChildIndex(this.panelButtons, 0);
            this.Controls.SetChildIndex(this.teInformation, 0);
            this.Controls.SetChildIndex(this.lblContractor, 0);
            this.Controls.SetChildIndex(this.lblInformation, 0);
            this.Controls.SetChildIndex(this.seContractor, 0);
            this.Controls.SetChildIndex(this.teDescription, 0);
            this.Controls.SetChildIndex(this.lblDescriptionName, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ralraRexSelectEdit seContractor;
        private ralraRexLabel lblInformation;
        private ralraRexLabel lblContractor;
        private ralraRexTextEdit teInformation;
        private ralraRexLabel lblDescriptionName;
        private ralraRexTextEdit teDescription;
        private CheckBox chkSynch;
    }
}
