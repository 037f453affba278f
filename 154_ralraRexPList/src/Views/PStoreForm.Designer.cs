namespace ralraRex.PList.Views
{
    partial class PStoreForm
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
            this.ucButtonsPanel = new ralraRex.MetaData.Core.UCButtonsPanel();
            this.storeSelector = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.lblStore = new System.Windows.Forms.Label();
            this.edtPriority = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.lblPriority = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ucButtonsPanel
            // 
            this.ucButtonsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ucButtonsPanel.Location = new System.Drawing.Point(12, 106);
            this.ucButtonsPanel.Name = "ucButtonsPanel";
            this.ucButtonsPanel.Size = new System.Drawing.Size(184, 31);
            this.ucButtonsPanel.TabIndex = 4;
            this.ucButtonsPanel.TextButton1 = "&Сохранить";
            this.ucButtonsPanel.TextButton2 = "&Отменить";
            // 
            // storeSelector
            // 
            this.storeSelector.ClearTextOnValidatingIfValueIsEmpty = true;
            this.storeSelector.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.None;
            this.storeSelector.FocusAfterSelectEntity = true;
            this.storeSelector.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.storeSelector.Location = new System.Drawing.Point(12, 25);
            this.storeSelector.Name = "storeSelector";
            this.storeSelector.PluginMnemocode = "STORE";
            this.storeSelector.SelectNextControlAfterSelectEntity = false;
            this.storeSelector.Size = new System.Drawing.Size(394, 20);
            this.storeSelector.TabIndex = 1;
            this.storeSelector.UseEnterToOpenPlugin = true;
            this.storeSelector.UseSpaceToOpenPlugin = true;
            // 
            // lblStore
            // 
            this.lblStore.AutoSize = true;
            this.lblStore.Location = new System.Drawing.Point(9, 9);
            this.lblStore.Name = "lblStore";
            this.lblStore.Size = new System.Drawing.Size(41, 13);
            this.lblStore.TabIndex = 0;
            this.lblStore.Text = "Склад:";
            // 
            // edtPriority
            // 
            this.edtPriority.DecimalPlaces = 0;
            this.edtPriority.DecimalSeparator = '.';
            this.edtPriority.Location = new System.Drawing.Point(12, 64);
            this.edtPriority.MaxLength = 18;
            this.edtPriority.Name = "edtPriority";
            this.edtPriority.Nullable = false;
            this.edtPriority.Positive = true;
            this.edtPriority.Size = new System.Drawing.Size(107, 20);
            this.edtPriority.TabIndex = 3;
            this.edtPriority.Text = "0";
            this.edtPriority.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.edtPriority.ThousandSeparator = ' ';
            this.edtPriority.TypingMode = ralraRex.CommonEx.Controls.TypingMode.None;
            this.edtPriority.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // lblPriority
            // 
            this.lblPriority.AutoSize = true;
            this.lblPriority.Location = new System.Drawing.Point(12, 48);
            this.lblPriority.Name = "lblPriority";
            this.lblPriority.Size = new System.Drawing.Size(64, 13);
            this.lblPriority.TabIndex = 2;
            this.lblPriority.Text = "Приоритет:";
            // 
            // PStoreForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(418, 149);
            this.Controls.Add(this.edtPriority);
            this.Controls.Add(this.storeSelector);
            this.Controls.Add(this.lblPriority);
            this.Controls.Add(this.lblStore);
            this.Controls.Add(this.ucButtonsPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PStoreForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Склад прайс-листа";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private MetaData.Core.UCButtonsPanel ucButtonsPanel;
        private CommonEx.Controls.MetaPluginDictionarySelectControl storeSelector;
        private System.Windows.Forms.Label lblStore;
        private CommonEx.Controls.ralraRexNumericBox edtPriority;
        private System.Windows.Forms.Label lblPriority;
    }
}
