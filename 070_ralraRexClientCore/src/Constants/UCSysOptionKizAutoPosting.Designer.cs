namespace ralraRex.Client.Core.Constants
{
    partial class UCSysOptionKizAutoPosting
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.checkBoxOn = new System.Windows.Forms.CheckBox();
            this.numericUpDownWait = new System.Windows.Forms.NumericUpDown();
            this.labelWait = new System.Windows.Forms.Label();
            this.groupBoxStoreType = new System.Windows.Forms.GroupBox();
            this.ucStores = new ralraRex.MetaData.Client.UCPluginMultiSelect();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWait)).BeginInit();
            this.groupBoxStoreType.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxOn
            // 
            this.checkBoxOn.AutoSize = true;
            this.checkBoxOn.Location = new System.Drawing.Point(20, 20);
            this.checkBoxOn.Name = "checkBoxOn";
            this.checkBoxOn.Size = new System.Drawing.Size(96, 21);
            this.checkBoxOn.TabIndex = 0;
            this.checkBoxOn.Text = "Включено";
            this.checkBoxOn.UseVisualStyleBackColor = true;
            this.checkBoxOn.CheckedChanged += new System.EventHandler(this.checkBoxOn_CheckedChanged);
            // 
            // numericUpDownWait
            // 
            this.numericUpDownWait.Location = new System.Drawing.Point(20, 60);
            this.numericUpDownWait.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numericUpDownWait.Minimum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.numericUpDownWait.Name = "numericUpDownWait";
            this.numericUpDownWait.Size = new System.Drawing.Size(70, 22);
            this.numericUpDownWait.TabIndex = 1;
            this.numericUpDownWait.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.numericUpDownWait.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            // 
            // labelWait
            // 
            this.labelWait.AutoSize = true;
            this.labelWait.Location = new System.Drawing.Point(94, 62);
            this.labelWait.Name = "labelWait";
            this.labelWait.Size = new System.Drawing.Size(539, 17);
            this.labelWait.TabIndex = 2;
            this.labelWait.Text = "Интервал времени в минутах, через который необходимо отправлять 702 схему";
            // 
            // groupBoxStoreType
            // 
            this.groupBoxStoreType.Controls.Add(this.ucStores);
            this.groupBoxStoreType.Enabled = false;
            this.groupBoxStoreType.Location = new System.Drawing.Point(20, 100);
            this.groupBoxStoreType.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxStoreType.Name = "groupBoxStoreType";
            this.groupBoxStoreType.Padding = new System.Windows.Forms.Padding(10);
            this.groupBoxStoreType.Size = new System.Drawing.Size(610, 200);
            this.groupBoxStoreType.TabIndex = 3;
            this.groupBoxStoreType.TabStop = false;
            this.groupBoxStoreType.Text = "Разрешить только для следующих типов складов (Для всех типов если список пуст)";
            // 
            // ucStores
            // 
            this.ucStores.AllowSaveState = false;
            this.ucStores.Caption = "";
            this.ucStores.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucStores.Location = new System.Drawing.Point(10, 25);
            this.ucStores.Margin = new System.Windows.Forms.Padding(5);
            this.ucStores.Mnemocode = "STORE_TYPES";
            this.ucStores.MultiSelect = true;
            this.ucStores.Name = "ucStores";
            this.ucStores.Pinnable = false;
            this.ucStores.Size = new System.Drawing.Size(590, 165);
            this.ucStores.TabIndex = 2;
            // 
            // UCSysOptionKizAutoPosting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxStoreType);
            this.Controls.Add(this.labelWait);
            this.Controls.Add(this.numericUpDownWait);
            this.Controls.Add(this.checkBoxOn);
            this.Name = "UCSysOptionKizAutoPosting";
            this.Size = new System.Drawing.Size(650, 330);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWait)).EndInit();
            this.groupBoxStoreType.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.CheckBox checkBoxOn;
        private System.Windows.Forms.NumericUpDown numericUpDownWait;
        private System.Windows.Forms.Label labelWait;
        private System.Windows.Forms.GroupBox groupBoxStoreType;
        private ralraRex.MetaData.Client.UCPluginMultiSelect ucStores;
    }
}
